<%@ Page Language="c#" Inherits="Altatro.Web.User.MallMail.ViewMail" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="/Altatro/PageCtrl/Title.ascx" %>
<html>
<head><meta charset="utf-8"><title>查看邮件</title></head>
<body>
<uc:Title runat="server" />
<form runat="server">
<div id="giveMeMailDiv" runat="server"></div>
<input type="image" id="delete" runat="server" src="/Altatro/Images/delete.svg" alt="删除" />
<a href='MailEditView.aspx?To=<%= HttpUtility.UrlEncode(FromUser) %>&Title=<%= HttpUtility.UrlEncode(ReTitle) %>'>回复</a>
<a href="ListMail.aspx">我的邮箱</a>
</form>
</body>
</html>

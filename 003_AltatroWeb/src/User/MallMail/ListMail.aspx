<%@ Page Language="c#" Inherits="Altatro.Web.User.MallMail.ListMail" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="/Altatro/PageCtrl/Title.ascx" %>
<html>
<head><meta charset="utf-8"><title>我的邮箱</title></head>
<body>
<uc:Title runat="server" />
<form runat="server">
<a href="MailEditView.aspx">写邮件</a>
<h3>收到的邮件</h3>
<div id="giveMeMailDiv" runat="server"></div>
<h3>发出的邮件</h3>
<div id="myPostedMailDiv" runat="server"></div>
<input type="image" id="delete" runat="server" src="/Altatro/Images/delete.svg" alt="删除" />
</form>
</body>
</html>

<%@ Page Language="c#" Inherits="Altatro.Web.User.MallMail.MailEditView" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="/Altatro/PageCtrl/Title.ascx" %>
<html>
<head><meta charset="utf-8"><title>写邮件</title></head>
<body>
<uc:Title runat="server" />
<form runat="server">
收件人（用 ; 分隔）：<input type="text" id="toUsers" runat="server" size="40" /><br>
标题：<input type="text" id="title" runat="server" size="40" /><br>
<textarea id="content" runat="server" rows="6" cols="60"></textarea><br>
<input type="image" id="post" runat="server" src="/Altatro/Images/post.svg" alt="发送" />
</form>
</body>
</html>

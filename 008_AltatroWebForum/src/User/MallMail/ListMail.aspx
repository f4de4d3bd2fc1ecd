<%@ Page Language="c#" Inherits="Altatro.WebForum.User.MallMail.ListMail" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="../../PageCtrl/Title.ascx" %>
<%@ Register TagPrefix="afr" Namespace="Altatro.Components" Assembly="Altatro.Components" %>
<%@ Register TagPrefix="uc" TagName="MailRowView" Src="../../PageCtrl/MessageView/MailRowView.ascx" %>
<html>
<head><meta charset="utf-8"><title>我的邮箱</title></head>
<body>
<uc:Title runat="server" />
<form runat="server">
<h3>收到和发出的邮件</h3> <a href="MailEditView.aspx">写邮件</a>
<afr:AfrDataList id="mailList" runat="server">
	<ItemTemplate><uc:MailRowView runat="server" ThisMail='<%# Container.DataItem %>' /></ItemTemplate>
</afr:AfrDataList>
<input type="image" id="delete" runat="server" src="~/Images/delete.svg" alt="删除" />
</form>
</body>
</html>

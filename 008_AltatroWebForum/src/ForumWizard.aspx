<%@ Page Language="c#" Inherits="Altatro.WebForum.ForumWizard" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="PageCtrl/Title.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserInfo" Src="PageCtrl/UserInfo.ascx" %>
<html>
<head><meta charset="utf-8"><title>最新注册用户</title></head>
<body>
<uc:Title runat="server" />
<h3>最新注册用户</h3>
<asp:Repeater id="newRegList" runat="server">
	<ItemTemplate><uc:UserInfo runat="server" ThisRegUser='<%# Container.DataItem %>' /></ItemTemplate>
</asp:Repeater>
</body>
</html>

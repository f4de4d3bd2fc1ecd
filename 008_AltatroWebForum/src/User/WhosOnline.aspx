<%@ Page Language="c#" Inherits="Altatro.WebForum.User.WhosOnline" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="../PageCtrl/Title.ascx" %>
<html>
<head><meta charset="utf-8"><title>在线用户</title></head>
<body>
<uc:Title runat="server" />
<h3>在线用户</h3>
<asp:DataList id="userList" runat="server">
	<ItemTemplate><span class="onlineUser"><%# DataBinder.Eval(Container.DataItem, "UserName") %></span></ItemTemplate>
</asp:DataList>
</body>
</html>

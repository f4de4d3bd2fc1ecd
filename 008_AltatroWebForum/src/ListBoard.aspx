<%@ Page Language="c#" Inherits="Altatro.WebForum.ListBoard" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="LocationBar" Src="PageCtrl/LocationBar.ascx" %>
<%@ Register TagPrefix="uc" TagName="BoardView" Src="PageCtrl/BoardView.ascx" %>
<%@ Register TagPrefix="afr" Namespace="Altatro.Components" Assembly="Altatro.Components" %>
<%@ Import Namespace="Altatro.Classes.Collections" %>
<html>
<head><title>论坛版面</title></head>
<body>
<form runat="server">
<uc:LocationBar id="locationBar" runat="server" />
<afr:AfrDataList id="classList" runat="server">
	<ItemTemplate>
		<h3 class="boardClass"><%# ((BoardList)Container.DataItem).ListName %></h3>
		<asp:Repeater runat="server" DataSource='<%# Container.DataItem %>'>
			<ItemTemplate><uc:BoardView runat="server" ThisBoard='<%# Container.DataItem %>' /></ItemTemplate>
		</asp:Repeater>
	</ItemTemplate>
</afr:AfrDataList>
<p>注册用户：<span id="registerNumber"><%= RegisterNumber %></span>，在线：<span id="onlineNumber"><%= OnlineUsersNumber %></span></p>
</form>
</body>
</html>

<%@ Page Language="c#" Inherits="Altatro.WebForum.ListLeaveWord" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="PageCtrl/Title.ascx" %>
<%@ Register TagPrefix="afr" Namespace="Altatro.Components" Assembly="Altatro.Components" %>
<%@ Register TagPrefix="uc" TagName="PagingCtrl" Src="PageCtrl/PagingCtrl.ascx" %>
<html>
<head><meta charset="utf-8"><title>留言簿</title></head>
<body>
<uc:Title runat="server" />
<form runat="server">
<afr:AfrDataList id="afrDataList" runat="server" PageSize="10">
	<ItemTemplate><div class="leaveWord"><b><%# ((Altatro.Classes.Message.LeaveWord)Container.DataItem).FromUser.UserName %></b> <%# ((Altatro.Classes.Message.LeaveWord)Container.DataItem).PostTime %><br><%# ((Altatro.Classes.Message.LeaveWord)Container.DataItem).Content.ToString() %></div></ItemTemplate>
</afr:AfrDataList>
<uc:PagingCtrl id="pagingCtrl" runat="server" />
<p>发表留言：<br><textarea id="content" runat="server" rows="4" cols="60"></textarea><br>
<input type="image" id="post" runat="server" src="~/Images/post.svg" alt="发表" /></p>
</form>
</body>
</html>

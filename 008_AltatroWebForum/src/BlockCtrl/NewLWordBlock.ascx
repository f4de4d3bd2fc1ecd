<%@ Control Language="c#" Inherits="Altatro.WebForum.BlockCtrl.NewLWordBlock" AutoEventWireup="false" %>
<div class="newLWord">
	<b>最新留言</b>
	<asp:DataList id="newLWordDataList" runat="server">
		<ItemTemplate><%# ((Altatro.Classes.Message.LeaveWord)Container.DataItem).FromUser.UserName %>：<%# ((Altatro.Classes.Message.LeaveWord)Container.DataItem).Content.ToString() %></ItemTemplate>
	</asp:DataList>
	<a href='<%= ResolveUrl("~/ListLeaveWord.aspx") %>'>更多留言</a>
</div>

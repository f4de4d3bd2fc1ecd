<%@ Control Language="c#" Inherits="Altatro.Web.PageCtrl.MessageView.FavoriteRowView" AutoEventWireup="false" %>
<div class="favoriteRow">
	<input type="checkbox" id="checkBox" runat="server" />
	[<%# BoardName %>] <a href='/Altatro/ViewTopic.aspx?BoardID=<%# ThisTopic.BoardID %>&TopicID=<%# ThisTopic.UniqueID %>'><%# ThisTopic.Title %></a> <%# ThisTopic.FromUser.UserName %>
</div>

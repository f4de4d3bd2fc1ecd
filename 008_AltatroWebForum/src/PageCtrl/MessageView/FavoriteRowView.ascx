<%@ Control Language="c#" Inherits="Altatro.WebForum.PageCtrl.MessageView.FavoriteRowView" AutoEventWireup="false" %>
<div class="favoriteRow">
	<input type="checkbox" id="isChecked" runat="server" />
	<a href='<%# ResolveUrl("~/Html/ViewTopic.aspx?TopicID=" + ThisTopic.UniqueID) %>'><%# ThisTopic.Title %></a> <%# ThisTopic.FromUser.UserName %>
	收藏级别：<span class="level"><%# Level %></span>
	<select id="selectLevel" runat="server" value='<%# Level.ToString() %>'>
		<option>None</option><option>Common</option><option>Like</option><option>VeryLike</option><option>Love</option><option>TrueLove</option>
	</select>
	<a id="putLevel" runat="server">修改级别</a>
</div>

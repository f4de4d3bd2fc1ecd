<%@ Control Language="c#" Inherits="Altatro.WebForum.PageCtrl.MessageView.FavoriteRowView" AutoEventWireup="false" %>
<div class="favoriteRow">
	<input type="checkbox" id="isChecked" runat="server" />
	<a href='<%# ResolveUrl("~/Html/ViewTopic.aspx?TopicID=" + ThisTopic.UniqueID) %>'><%# ThisTopic.Title %></a> <%# ThisTopic.FromUser.UserName %>
	收藏级别：<span class="level"><%# Level %></span>
	<select id="selectLevel" runat="server" DataSource='<%# Enum.GetNames(typeof(Altatro.Classes.Message.FavoriteLevel)) %>' Value='<%# Level.ToString() %>'></select>
	<a id="putLevel" runat="server">修改级别</a>
</div>

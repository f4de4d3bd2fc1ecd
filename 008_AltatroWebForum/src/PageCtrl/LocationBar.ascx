<%@ Control Language="c#" Inherits="Altatro.WebForum.PageCtrl.LocationBar" AutoEventWireup="false" %>
<div class="locationBar">
	<a href="<%= ResolveUrl("~/Default.aspx") %>">首页</a> &gt;
	<a href="<%= ResolveUrl("~/ListBoard.aspx") %>">论坛</a>
	<%= BoardClassName.Length > 0 ? "&gt; <a href=\"" + ResolveUrl("~/ListBoard.aspx?BoardClassID=" + BoardClassID) + "\">" + BoardClassName + "</a>" : "" %>
	<%= BoardName.Length > 0 ? "&gt; " + BoardName : "" %>
</div>

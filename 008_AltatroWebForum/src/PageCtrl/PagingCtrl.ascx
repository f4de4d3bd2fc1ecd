<%@ Control Language="c#" Inherits="Altatro.WebForum.PageCtrl.PagingCtrl" AutoEventWireup="false" %>
<div class="paging">
	<input type="image" id="prev" runat="server" src="~/Images/prev.svg" alt="上一页" />
	第 <span class="pageNo"><%= PageNo %></span> / <%= PageCount %> 页
	<input type="image" id="next" runat="server" src="~/Images/next.svg" alt="下一页" />
	<input type="text" id="pageNo" runat="server" size="3" />
	<input type="button" id="goTo" runat="server" value="转到" />
</div>

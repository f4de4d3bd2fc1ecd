<%@ Control Language="c#" Inherits="Altatro.Web.PageCtrl.PagingCtrl" AutoEventWireup="false" %>
<div class="paging">
	<input type="image" id="prev" runat="server" src="/Altatro/Images/prev.svg" alt="上一页" />
	第 <span class="pageNo"><%= PageNo %></span> / <%= PageCount %> 页
	<input type="image" id="next" runat="server" src="/Altatro/Images/next.svg" alt="下一页" />
	<input type="text" id="pageNo" runat="server" size="3" />
	<input type="button" id="go" runat="server" value="转到" />
</div>

<%@ Control Language="c#" Inherits="Altatro.Web.PageCtrl.BoardClassView" AutoEventWireup="false" %>
<div class="boardClass">
	<h3><a href='<%# ResolveUrl("~/ListBoard.aspx?BoardClassID=" + ThisBoardClass.UniqueID) %>'><%# ThisBoardClass.ClassName %></a></h3>
	<div id="boardDiv" runat="server"></div>
</div>

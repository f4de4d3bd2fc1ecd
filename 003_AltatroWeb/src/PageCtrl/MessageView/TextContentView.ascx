<%@ Control Language="c#" Inherits="Altatro.Web.PageCtrl.MessageView.TextContentView" AutoEventWireup="false" %>
<div class="content"><%# ThisContent.ToString() %></div>

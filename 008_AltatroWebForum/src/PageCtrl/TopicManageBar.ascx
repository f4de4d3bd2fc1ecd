<%@ Control Language="c#" Inherits="Altatro.WebForum.PageCtrl.TopicManageBar" AutoEventWireup="false" %>
<div class="manageBar"><a href='<%= ResolveUrl("~/Manage/default.aspx") %>'>版面管理</a></div>

<%@ Control Language="c#" Inherits="Altatro.Web.PageCtrl.Title" AutoEventWireup="false" %>
<div class="title"><a href="/Altatro/Welcome.aspx"><b>Altatro 论坛</b></a><%= SourceIsNew ? " [源码已更新]" : "" %><%= DevDocIsNew ? " [开发文档已更新]" : "" %></div>

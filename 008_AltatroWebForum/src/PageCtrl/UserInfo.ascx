<%@ Control Language="c#" Inherits="Altatro.WebForum.PageCtrl.UserInfo" AutoEventWireup="false" %>
<div class="userInfo"><a href='<%# ResolveUrl("~/User/Favorite/ListUserTopic.aspx?UserName=" + HttpUtility.UrlEncode(ThisRegUser.UserName)) %>'><%# ThisRegUser.UserName %></a> <%# ThisRegUser.EMail %> 注册于 <%# ThisRegUser.RegTime %></div>

<%@ Control Language="c#" Inherits="Altatro.WebForum.PageCtrl.MessageView.MailView" AutoEventWireup="false" %>
<div class="mail">
	<h3 class="mailTitle"><%# HttpUtility.HtmlEncode(ThisMail.Title) %></h3>
	发件人：<span class="fromUser"><%# ThisMail.FromUser.UserName %></span> 收件人：<%# ThisMail.ToUsers %> <%# ThisMail.EditTime %>
	<div class="content"><%# ThisMail.Content.ToString() %></div>
</div>

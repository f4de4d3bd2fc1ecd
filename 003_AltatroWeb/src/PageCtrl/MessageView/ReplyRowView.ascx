<%@ Control Language="c#" Inherits="Altatro.Web.PageCtrl.MessageView.ReplyRowView" AutoEventWireup="false" %>
<div class="replyRow"><a href='/Altatro/ViewReply.aspx?ReplyID=<%# ThisReply.UniqueID %>&TopicID=<%# ThisReply.TopicID %>'><%# ThisReply.Title %></a> <%# ThisReply.FromUser.UserName %> <%# ThisReply.PostTime %></div>

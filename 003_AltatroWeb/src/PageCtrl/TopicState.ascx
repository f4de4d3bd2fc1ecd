<%@ Control Language="c#" Inherits="Altatro.Web.PageCtrl.TopicState" AutoEventWireup="false" %>
<span class="topicState"><%# IsNewTopic ? "[新]" : "" %><%# ThisTopic != null && ThisTopic.IsClassic ? "[精华]" : "" %></span>

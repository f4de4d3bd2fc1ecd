<%@ Control Language="c#" Inherits="Altatro.WebForum.PageCtrl.TopicOrder" AutoEventWireup="false" %>
<span class="topicOrder"><%# Level == Altatro.Classes.Message.TopicLevel.Top ? "[置顶]" : Level == Altatro.Classes.Message.TopicLevel.Placard ? "[公告]" : "" %></span>

<%@ Control Language="c#" Inherits="Altatro.WebForum.PageCtrl.MessageView.TopicRowView" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="TopicOrder" Src="../TopicOrder.ascx" %>
<%@ Register TagPrefix="uc" TagName="TopicState" Src="../TopicState.ascx" %>
<div class="topicRow">
	<uc:TopicOrder runat="server" Level='<%# ThisTopic.Level %>' />
	<a id="title" runat="server"><%# ThisTopic.Title %></a>
	<uc:TopicState runat="server" ThisTopic='<%# ThisTopic %>' />
	<%# ThisTopic.FromUser.UserName %> <%# ThisTopic.PostTime %> 点击：<%# ThisTopic.Clicked %> 回复：<%# ThisTopic.ReCount %>
</div>

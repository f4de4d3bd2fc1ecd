<%@ Control Language="c#" Inherits="Altatro.Web.PageCtrl.MessageView.TopicRowView" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="TopicState" Src="/Altatro/PageCtrl/TopicState.ascx" %>
<div class="topicRow">
	<a id="title" runat="server"><%# ThisTopic.Title %></a>
	<uc:TopicState runat="server" ThisTopic='<%# ThisTopic %>' />
	<%# ThisTopic.FromUser.UserName %> <%# ThisTopic.PostTime %> 点击：<%# ThisTopic.Clicked %> 回复：<%# ThisTopic.ReCount %>
</div>

<%@ Control Language="c#" Inherits="Altatro.Web.PageCtrl.BoardView" AutoEventWireup="false" %>
<div class="board">
	<a class="boardName" href='<%# ResolveUrl("~/ListTopic.aspx?BoardID=" + ThisBoard.UniqueID) %>'><%# ThisBoard.BoardName %></a><%# HasTopicToday ? " [今日有新主题]" : HasNewTopic ? " [新]" : "" %>
	<span><%# ThisBoard.BoardDescription %></span>
	主题：<%# ThisBoard.TopicNum %> 回复：<%# ThisBoard.ReplyNum %>
	<span style='<%# ThisBoard.LastTopic == null ? "display:none" : "" %>'>
		最新主题：<input type="image" id="topicImage" runat="server" src="~/Images/topic.svg" alt="查看" />
		<a id="topicAnchor" runat="server"><%# ThisBoard.LastTopic == null ? "" : ThisBoard.LastTopic.Title %></a>
		<%# ThisBoard.LastTopic == null ? "" : ThisBoard.LastTopic.FromUser.UserName + " " + ThisBoard.LastTopic.PostTime %>
	</span>
</div>

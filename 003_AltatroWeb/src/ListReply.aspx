<%@ Page Language="c#" Inherits="Altatro.Web.ListReply" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="/Altatro/PageCtrl/Title.ascx" %>
<html>
<head><meta charset="utf-8"><title>回复列表</title></head>
<body>
<uc:Title runat="server" />
<p><a href="ViewTopic.aspx?BoardID=0&TopicID=<%= TopicID %>">返回主题</a></p>
<h3>今天的回复</h3>
<div id="todayReplysDiv" runat="server"></div>
<h3>最近的回复</h3>
<div id="recentReplysDiv" runat="server"></div>
<h3>以前的回复</h3>
<div id="pastReplysDiv" runat="server"></div>
</body>
</html>

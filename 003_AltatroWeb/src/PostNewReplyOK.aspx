<%@ Page Language="c#" Inherits="Altatro.Web.PostNewReplyOK" AutoEventWireup="false" %>
<html>
<head><meta charset="utf-8"><title>回复已发表</title></head>
<body>
<h3>回复已发表</h3>
<a href="ViewTopic.aspx?BoardID=<%= BoardID %>&TopicID=<%= TopicID %>">返回主题</a> <a href="ListBoard.aspx">论坛</a>
</body>
</html>

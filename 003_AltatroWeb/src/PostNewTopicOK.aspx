<%@ Page Language="c#" Inherits="Altatro.Web.PostNewTopicOK" AutoEventWireup="false" %>
<html>
<head><meta charset="utf-8"><title>主题已发表</title></head>
<body>
<h3>主题已发表</h3>
<a href="ListTopic.aspx?BoardID=<%= BoardID %>">返回版面</a> <a href="ListBoard.aspx">论坛</a>
</body>
</html>

<%@ Page Language="c#" Inherits="Altatro.Web.ViewTopic" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="/Altatro/PageCtrl/Title.ascx" %>
<%@ Register TagPrefix="uc" TagName="LocationBar" Src="/Altatro/PageCtrl/LocationBar.ascx" %>
<html>
<head><meta charset="utf-8"><title>查看主题</title></head>
<body>
<uc:Title runat="server" />
<form runat="server" enctype="multipart/form-data">
<uc:LocationBar id="locationBar" runat="server" />
<div id="topicDiv" runat="server"></div>
<input type="image" id="addFavorite" runat="server" src="/Altatro/Images/favorite.svg" alt="收藏" />
<a href="ListReply.aspx?TopicID=<%= Request["TopicID"] %>">回复列表</a>
<h3>回复</h3>
<div id="replyArrayDiv" runat="server"></div>
<div style='<%= CanPostNewReply ? "" : "display:none" %>'>
	<h3>发表回复</h3>
	标题：<input type="text" id="title" runat="server" size="40" /><br>
	<textarea id="content" runat="server" rows="6" cols="60"></textarea><br>
	附件（不超过 <%= MaxFileSize %> KB：<%= Altatro.InterService.UploadService.GetRegisteredFileExName() %>）：<input type="file" id="upload" runat="server" /><br>
	<input type="image" id="post" runat="server" src="/Altatro/Images/post.svg" alt="发表" />
</div>
<p style='<%= CanPostNewReply ? "display:none" : "" %>'><a href="User/Login.aspx">登录</a>后可以回复。</p>
</form>
</body>
</html>

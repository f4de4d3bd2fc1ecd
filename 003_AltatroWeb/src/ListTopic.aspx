<%@ Page Language="c#" Inherits="Altatro.Web.ListTopic" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="/Altatro/PageCtrl/Title.ascx" %>
<%@ Register TagPrefix="uc" TagName="LocationBar" Src="/Altatro/PageCtrl/LocationBar.ascx" %>
<%@ Register TagPrefix="uc" TagName="PagingCtrl" Src="/Altatro/PageCtrl/PagingCtrl.ascx" %>
<html>
<head><meta charset="utf-8"><title>版面主题</title></head>
<body>
<uc:Title runat="server" />
<form runat="server" enctype="multipart/form-data">
<uc:LocationBar id="locationBar" runat="server" />
<p><a href="ListTopic.aspx?BoardID=<%= BoardID %>">全部主题</a> <a href="ListTopic.aspx?BoardID=<%= BoardID %>&ClassicFlag=true">精华主题</a></p>
<div id="topicDiv" runat="server"></div>
<uc:PagingCtrl id="pagingCtrl" runat="server" PageSize="20" />
<div style='<%= CanPostNewTopic ? "" : "display:none" %>'>
	<h3>发表主题</h3>
	标题：<input type="text" id="title" runat="server" size="40" /><br>
	<textarea id="content" runat="server" rows="6" cols="60"></textarea><br>
	附件（不超过 <%= MaxFileSize %> KB：<%= Altatro.InterService.UploadService.GetRegisteredFileExName() %>）：<input type="file" id="upload" runat="server" /><br>
	<input type="image" id="post" runat="server" src="/Altatro/Images/post.svg" alt="发表" />
</div>
<p style='<%= CanPostNewTopic ? "display:none" : "" %>'><a href="User/Login.aspx">登录</a>后可以发表主题。</p>
</form>
</body>
</html>

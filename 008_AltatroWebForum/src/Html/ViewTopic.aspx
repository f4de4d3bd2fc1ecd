<%@ Page Language="c#" Inherits="Altatro.WebForum.Html.ViewTopic" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="../PageCtrl/Title.ascx" %>
<%@ Register TagPrefix="afr" Namespace="Altatro.Components" Assembly="Altatro.Components" %>
<%@ Register TagPrefix="uc" TagName="LocationBar" Src="../PageCtrl/LocationBar.ascx" %>
<%@ Register TagPrefix="uc" TagName="TopicManageBar" Src="../PageCtrl/TopicManageBar.ascx" %>
<%@ Register TagPrefix="uc" TagName="TopicView" Src="../PageCtrl/MessageView/TopicView.ascx" %>
<%@ Register TagPrefix="uc" TagName="RegUserSimInfoView" Src="../PageCtrl/RegUserSimInfoView.ascx" %>
<%@ Register TagPrefix="uc" TagName="UploadFileRowView" Src="../PageCtrl/UploadFileRowView.ascx" %>
<html>
<head><meta charset="utf-8"><title>查看主题</title></head>
<body>
<uc:Title runat="server" />
<form runat="server" enctype="multipart/form-data">
<uc:LocationBar id="locationBar" runat="server" />
<uc:TopicManageBar runat="server" />
<uc:TopicView id="topicView" runat="server" />
<input type="image" id="addFavorite" runat="server" src="~/Images/favorite.svg" alt="收藏" />
<h3>回复</h3>
<afr:AfrDataList id="replyList" runat="server">
	<ItemTemplate>
		<div class="reply">
			<b class="replyTitle"><%# ((Altatro.Classes.Message.Reply)Container.DataItem).Title %></b>
			<uc:RegUserSimInfoView runat="server" ThisRegUser='<%# ((Altatro.Classes.Message.Reply)Container.DataItem).FromUser %>' />
			<%# ((Altatro.Classes.Message.Reply)Container.DataItem).PostTime %>
			<a href='ViewReply.aspx?ReplyID=<%# ((Altatro.Classes.Message.Reply)Container.DataItem).UniqueID %>&TopicID=<%# ((Altatro.Classes.Message.Reply)Container.DataItem).TopicID %>'>单独查看</a>
			<div class="content"><%# ((Altatro.Classes.Message.Reply)Container.DataItem).Content.ToString() %></div>
			<uc:UploadFileRowView runat="server" ThisUploadFile='<%# ((Altatro.Classes.Message.Reply)Container.DataItem).Accessory %>' />
		</div>
	</ItemTemplate>
</afr:AfrDataList>
<div style='<%= CanPostNewReply ? "" : "display:none" %>'>
	<h3>发表回复</h3>
	标题：<input type="text" id="title" runat="server" size="40" /><br>
	<textarea id="content" runat="server" rows="6" cols="60"></textarea><br>
	附件（不超过 <%= MaxFileSize %> KB：<%= Altatro.InterService.UploadService.GetRegisteredFileExName() %>）：<input type="file" id="upload" runat="server" /><br>
	<input type="image" id="post" runat="server" src="~/Images/post.svg" alt="发表" />
</div>
<p style='<%= CanPostNewReply ? "display:none" : "" %>'><a href="../User/Login.aspx">登录</a>后可以回复。</p>
</form>
</body>
</html>

<%@ Page Language="c#" Inherits="Altatro.WebForum.ViewReply" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="../PageCtrl/Title.ascx" %>
<%@ Register TagPrefix="afr" Namespace="Altatro.Components" Assembly="Altatro.Components" %>
<%@ Register TagPrefix="uc" TagName="PagingCtrl" Src="../PageCtrl/PagingCtrl.ascx" %>
<%@ Register TagPrefix="uc" TagName="RegUserSimInfoView" Src="../PageCtrl/RegUserSimInfoView.ascx" %>
<%@ Register TagPrefix="uc" TagName="UploadFileRowView" Src="../PageCtrl/UploadFileRowView.ascx" %>
<html>
<head><meta charset="utf-8"><title>查看回复</title></head>
<body>
<uc:Title runat="server" />
<form runat="server">
<afr:AfrDataList id="replyList" runat="server" PageSize="1">
	<ItemTemplate>
		<div class="reply">
			<b class="replyTitle"><%# ((Altatro.Classes.Message.Reply)Container.DataItem).Title %></b>
			<uc:RegUserSimInfoView runat="server" ThisRegUser='<%# ((Altatro.Classes.Message.Reply)Container.DataItem).FromUser %>' />
			<%# ((Altatro.Classes.Message.Reply)Container.DataItem).PostTime %>
			<div class="content"><%# ((Altatro.Classes.Message.Reply)Container.DataItem).Content.ToString() %></div>
			<uc:UploadFileRowView runat="server" ThisUploadFile='<%# ((Altatro.Classes.Message.Reply)Container.DataItem).Accessory %>' />
		</div>
	</ItemTemplate>
</afr:AfrDataList>
<uc:PagingCtrl id="pagingCtrl" runat="server" />
<a href='ViewTopic.aspx?TopicID=<%= Request["TopicID"] %>'>返回主题</a>
</form>
</body>
</html>

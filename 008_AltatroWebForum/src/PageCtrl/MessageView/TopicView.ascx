<%@ Control Language="c#" Inherits="Altatro.WebForum.PageCtrl.MessageView.TopicView" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="TopicOrder" Src="../TopicOrder.ascx" %>
<%@ Register TagPrefix="uc" TagName="RegUserSimInfoView" Src="../RegUserSimInfoView.ascx" %>
<%@ Register TagPrefix="uc" TagName="UploadFileView" Src="../UploadFileView.ascx" %>
<div class="topic">
	<h2><uc:TopicOrder runat="server" Level='<%# ThisTopic.Level %>' /><span class="topicTitle"><%# ThisTopic.Title %></span></h2>
	<uc:RegUserSimInfoView runat="server" ThisRegUser='<%# ThisTopic.FromUser %>' /> <%# ThisTopic.PostTime %> 点击：<%# ThisTopic.Clicked %>
	<div id="contentViewSpan" runat="server" class="content"><%# ThisTopic.Content.ToString() %></div>
	<uc:UploadFileView runat="server" ThisUploadFile='<%# ThisTopic.Accessory %>' />
</div>

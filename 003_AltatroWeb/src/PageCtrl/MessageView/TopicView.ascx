<%@ Control Language="c#" Inherits="Altatro.Web.PageCtrl.MessageView.TopicView" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="UploadFileView" Src="/Altatro/PageCtrl/UploadFileView.ascx" %>
<div class="topic">
	<h2 class="topicTitle"><%# ThisTopic.Title %></h2>
	<%# ThisTopic.FromUser.UserName %> <%# ThisTopic.PostTime %> 点击：<%# ThisTopic.Clicked %>
	<a href='/Altatro/User/MallMail/MailEditView.aspx?To=<%# HttpUtility.UrlEncode(ThisTopic.FromUser.UserName) %>'>写信给作者</a>
	<span id="contentViewSpan" runat="server"></span>
	<uc:UploadFileView runat="server" ThisUploadFile='<%# ThisTopic.Accessory %>' />
</div>

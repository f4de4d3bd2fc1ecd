<%@ Control Language="c#" Inherits="Altatro.Web.PageCtrl.MessageView.ReplyView" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="UploadFileView" Src="/Altatro/PageCtrl/UploadFileView.ascx" %>
<div class="reply">
	<b class="replyTitle"><%# ThisReply.Title %></b> <%# ThisReply.FromUser.UserName %> <%# ThisReply.PostTime %>
	<div class="content"><%# ThisReply.Content.ToString() %></div>
	<uc:UploadFileView runat="server" ThisUploadFile='<%# ThisReply.Accessory %>' />
</div>

<%@ Control Language="c#" Inherits="Altatro.WebForum.PageCtrl.UploadFileView" AutoEventWireup="false" %>
<div class="uploadFile" style='<%# ThisUploadFile == null ? "display:none" : "" %>'>
	附件：<a href='<%# ThisUploadFile == null ? "" : ResolveUrl(Altatro.InterService.UploadService.FILE_PATH + ThisUploadFile.AbsoluteFileName) %>'><%# ThisUploadFile == null ? "" : ThisUploadFile.FileName %></a>
	<%# ThisUploadFile == null ? "" : "(" + ThisUploadFile.SizeLen + " 字节)" %>
	<%# IsImage ? "<br><img src=\"" + ResolveUrl(Altatro.InterService.UploadService.FILE_PATH + ThisUploadFile.AbsoluteFileName) + "\" alt=\"\" />" : "" %>
</div>

<%@ Control Language="c#" Inherits="Altatro.Web.PageCtrl.UploadFileView" AutoEventWireup="false" %>
<div class="uploadFile" style='<%# ThisUploadFile == null || ThisUploadFile.AbsoluteFileName.Length == 0 ? "display:none" : "" %>'>
	附件：<a href='<%# ThisUploadFile == null ? "" : VirtualPathUtility.ToAbsolute(Altatro.InterService.UploadService.FILE_PATH + ThisUploadFile.AbsoluteFileName) %>'><%# ThisUploadFile == null ? "" : ThisUploadFile.FileName %></a>
	<%# ThisUploadFile == null ? "" : "(" + ThisUploadFile.SizeLen + " 字节)" %>
	<%# IsImage ? "<br><img src=\"" + VirtualPathUtility.ToAbsolute(Altatro.InterService.UploadService.FILE_PATH + ThisUploadFile.AbsoluteFileName) + "\" alt=\"\" />" : "" %>
</div>

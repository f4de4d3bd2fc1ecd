<%@ Control Language="c#" Inherits="Altatro.WebForum.PageCtrl.UploadFileRowView" AutoEventWireup="false" %>
<span class="uploadFileRow"><%# ThisUploadFile == null ? "" : "附件：<a href=\"" + ResolveUrl(Altatro.InterService.UploadService.FILE_PATH + ThisUploadFile.AbsoluteFileName) + "\">" + ThisUploadFile.FileName + "</a>" %></span>

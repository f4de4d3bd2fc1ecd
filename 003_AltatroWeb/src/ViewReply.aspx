<%@ Page Language="c#" Inherits="Altatro.Web.ViewReply" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="/Altatro/PageCtrl/Title.ascx" %>
<%@ Register TagPrefix="uc" TagName="PagingCtrl" Src="/Altatro/PageCtrl/PagingCtrl.ascx" %>
<html>
<head><meta charset="utf-8"><title>查看回复</title></head>
<body>
<uc:Title runat="server" />
<form runat="server">
<div id="replyDiv" runat="server"></div>
<uc:PagingCtrl id="pagingCtrl" runat="server" PageSize="1" />
</form>
</body>
</html>

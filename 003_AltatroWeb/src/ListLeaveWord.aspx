<%@ Page Language="c#" Inherits="Altatro.Web.ListLeaveWord" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="/Altatro/PageCtrl/Title.ascx" %>
<%@ Register TagPrefix="uc" TagName="PagingCtrl" Src="/Altatro/PageCtrl/PagingCtrl.ascx" %>
<html>
<head><meta charset="utf-8"><title>留言簿</title></head>
<body>
<uc:Title runat="server" />
<form runat="server">
<div id="leaveWordDiv" runat="server"></div>
<uc:PagingCtrl id="pagingCtrl" runat="server" PageSize="10" />
<p>发表留言：<br><textarea id="content" runat="server" rows="4" cols="60"></textarea><br>
<input type="image" id="post" runat="server" src="/Altatro/Images/post.svg" alt="发表" /></p>
</form>
</body>
</html>

<%@ Page Language="c#" Inherits="Altatro.Web.SearchTopic" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="/Altatro/PageCtrl/Title.ascx" %>
<%@ Register TagPrefix="uc" TagName="PagingCtrl" Src="/Altatro/PageCtrl/PagingCtrl.ascx" %>
<html>
<head><meta charset="utf-8"><title>搜索主题</title></head>
<body>
<uc:Title runat="server" />
<form runat="server">
标题或作者：<input type="text" id="key" runat="server" />
<input type="image" id="post" runat="server" src="/Altatro/Images/ok.svg" alt="搜索" />
<div id="topicsDiv" runat="server"></div>
<uc:PagingCtrl id="pagingCtrl" runat="server" PageSize="20" />
</form>
</body>
</html>

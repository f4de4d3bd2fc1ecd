<%@ Page Language="c#" Inherits="Altatro.Web.User.Favorite.ListMyTopic" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="/Altatro/PageCtrl/Title.ascx" %>
<%@ Register TagPrefix="uc" TagName="LocationBar" Src="/Altatro/PageCtrl/LocationBar.ascx" %>
<%@ Register TagPrefix="uc" TagName="PagingCtrl" Src="/Altatro/PageCtrl/PagingCtrl.ascx" %>
<html>
<head><meta charset="utf-8"><title>我的主题</title></head>
<body>
<uc:Title runat="server" />
<form runat="server">
<uc:LocationBar id="locationBar" runat="server" />
<h3>我的主题</h3>
<div id="topicDiv" runat="server"></div>
<uc:PagingCtrl id="pagingCtrl" runat="server" PageSize="20" />
</form>
</body>
</html>

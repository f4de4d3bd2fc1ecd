<%@ Page Language="c#" Inherits="Altatro.Web.User.Favorite.ListMyFavorite" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="/Altatro/PageCtrl/Title.ascx" %>
<html>
<head><meta charset="utf-8"><title>我的收藏夹</title></head>
<body>
<uc:Title runat="server" />
<form runat="server">
<h3>我的收藏夹</h3>
<div id="topicsDiv" runat="server"></div>
<input type="image" id="delete" runat="server" src="/Altatro/Images/delete.svg" alt="删除" />
</form>
</body>
</html>

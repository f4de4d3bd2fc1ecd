<%@ Page Language="c#" Inherits="Altatro.WebForum.User.Favorite.ListMyFavorite" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="../../PageCtrl/Title.ascx" %>
<%@ Register TagPrefix="afr" Namespace="Altatro.Components" Assembly="Altatro.Components" %>
<%@ Register TagPrefix="uc" TagName="FavoriteRowView" Src="../../PageCtrl/MessageView/FavoriteRowView.ascx" %>
<html>
<head><meta charset="utf-8"><title>我的收藏夹</title></head>
<body>
<uc:Title runat="server" />
<form runat="server">
<h3>我的收藏夹</h3>
<afr:AfrDataList id="afrDataList" runat="server">
	<ItemTemplate><uc:FavoriteRowView runat="server" ThisFavorite='<%# Container.DataItem %>' /></ItemTemplate>
</afr:AfrDataList>
<input type="image" id="delete" runat="server" src="~/Images/delete.svg" alt="删除" />
</form>
</body>
</html>

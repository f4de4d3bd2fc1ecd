<%@ Page Language="c#" Inherits="Altatro.WebForum.User.Favorite.ListUserTopic" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="../../PageCtrl/Title.ascx" %>
<%@ Register TagPrefix="afr" Namespace="Altatro.Components" Assembly="Altatro.Components" %>
<%@ Register TagPrefix="uc" TagName="LocationBar" Src="../../PageCtrl/LocationBar.ascx" %>
<%@ Register TagPrefix="uc" TagName="PagingCtrl" Src="../../PageCtrl/PagingCtrl.ascx" %>
<%@ Register TagPrefix="uc" TagName="TopicRowView" Src="../../PageCtrl/MessageView/TopicRowView.ascx" %>
<html>
<head><meta charset="utf-8"><title>用户的主题</title></head>
<body>
<uc:Title runat="server" />
<form runat="server">
<uc:LocationBar id="locationBar" runat="server" />
<h3><%= HttpUtility.HtmlEncode(Request["UserName"]) %> 的主题</h3>
<afr:AfrDataList id="afrDataList" runat="server" PageSize="10">
	<ItemTemplate><uc:TopicRowView runat="server" ThisTopic='<%# Container.DataItem %>' /></ItemTemplate>
</afr:AfrDataList>
<uc:PagingCtrl id="pagingCtrl" runat="server" />
</form>
</body>
</html>

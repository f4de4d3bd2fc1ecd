<%@ Page Language="c#" Inherits="Altatro.Web.MenuList" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="/Altatro/PageCtrl/Title.ascx" %>
<html>
<head><meta charset="utf-8"><title>菜单</title></head>
<body>
<uc:Title runat="server" />
<p>您好，<span id="userName"><%= UserName %></span></p>
<p style='<%= IsGuest ? "display:none" : "" %>'><a href="User/MallMail/ListMail.aspx" target="main">新邮件：<span id="newMail"><%= CountNewMail %></span></a></p>
<ul>
	<li><a href="ListBoard.aspx" target="main">论坛版面</a></li>
	<li><a href="SearchTopic.aspx" target="main">搜索主题</a></li>
	<li><a href="ListLeaveWord.aspx" target="main">留言簿</a></li>
	<li style='<%= IsGuest ? "" : "display:none" %>'><a href="User/Login.aspx" target="main">登录</a> <a href="User/Register/RegNew.aspx" target="main">注册</a></li>
	<li style='<%= IsGuest ? "display:none" : "" %>'><a href="User/Update.aspx" target="main">个人资料</a> <a href="User/Logout.aspx" target="_top">退出</a></li>
	<li style='<%= IsGuest ? "display:none" : "" %>'><a href="User/MallMail/ListMail.aspx" target="main">我的邮箱</a> <a href="User/MallMail/MailEditView.aspx" target="main">写邮件</a></li>
	<li style='<%= IsGuest ? "display:none" : "" %>'><a href="User/Favorite/ListMyFavorite.aspx" target="main">我的收藏夹</a> <a href="User/Favorite/ListMyTopic.aspx" target="main">我的主题</a></li>
</ul>
</body>
</html>

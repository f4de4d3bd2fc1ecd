<%@ Page Language="c#" Inherits="Altatro.WebForum.Default" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="PageCtrl/Title.ascx" %>
<%@ Register TagPrefix="uc" TagName="NewLWordBlock" Src="BlockCtrl/NewLWordBlock.ascx" %>
<html>
<head><meta charset="utf-8"><title>Altatro 论坛</title></head>
<body>
<uc:Title runat="server" />
<ul>
	<li><a href="ListBoard.aspx">论坛版面</a></li>
	<li><a href="ListLeaveWord.aspx">留言簿</a></li>
	<li><a href="ForumWizard.aspx">最新注册用户</a></li>
	<li><a href="User/Register/RegNew.aspx">注册</a> <a href="User/Login.aspx">登录</a> <a href="User/Logout.aspx">退出</a> <a href="User/Update.aspx">个人资料</a></li>
	<li><a href="User/WhosOnline.aspx">在线用户</a></li>
	<li><a href="User/Favorite/ListMyFavorite.aspx">我的收藏夹</a> <a href="User/MallMail/ListMail.aspx">我的邮箱</a> <a href="User/MallMail/MailEditView.aspx">写邮件</a></li>
	<li><a href="Manage/default.aspx">版面管理</a></li>
</ul>
<uc:NewLWordBlock runat="server" />
</body>
</html>

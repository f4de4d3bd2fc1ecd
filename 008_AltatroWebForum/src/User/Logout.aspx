<%@ Page Language="c#" Inherits="Altatro.WebForum.User.Logout" AutoEventWireup="false" %>
<html>
<head><meta charset="utf-8"><title>退出</title></head>
<body>
<h3>您已经退出登录</h3>
<a href="../Default.aspx">首页</a> <a href="Login.aspx">登录</a>
</body>
</html>

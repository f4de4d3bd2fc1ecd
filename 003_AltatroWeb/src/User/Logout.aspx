<%@ Page Language="c#" Inherits="Altatro.Web.User.Logout" AutoEventWireup="false" %>
<html>
<head><meta charset="utf-8"><title>退出</title></head>
<body>
<h3>您已经退出登录</h3>
<a href="/Altatro/Default.aspx">首页</a>
</body>
</html>

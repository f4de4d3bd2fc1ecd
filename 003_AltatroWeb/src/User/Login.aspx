<%@ Page Language="c#" Inherits="Altatro.Web.User.Login" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="/Altatro/PageCtrl/Title.ascx" %>
<html>
<head><meta charset="utf-8"><title>登录</title></head>
<body>
<uc:Title runat="server" />
<form runat="server">
用户名：<input type="text" id="userName" runat="server" /><br>
密码：<input type="password" id="userPwd" runat="server" /><br>
验证码：<input type="text" id="validateCode" runat="server" /> <img src="/Altatro/PageCtrl/Security/ValidateCode.aspx" alt="验证码" /><br>
<input type="checkbox" id="saveCookie" runat="server" />记住我<br>
<input type="image" id="login" runat="server" src="/Altatro/Images/login.svg" alt="登录" />
<a href="Register/RegNew.aspx">注册</a>
</form>
</body>
</html>

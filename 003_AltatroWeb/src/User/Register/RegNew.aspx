<%@ Page Language="c#" Inherits="Altatro.Web.User.Register.RegNew" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="/Altatro/PageCtrl/Title.ascx" %>
<html>
<head><meta charset="utf-8"><title>注册</title></head>
<body>
<uc:Title runat="server" />
<form runat="server">
用户名：<input type="text" id="userName" runat="server" /> <input type="button" id="query" runat="server" value="查询" /> <span id="queryResult" runat="server"></span><br>
密码：<input type="password" id="userPwd" runat="server" />（6到16个字符）<br>
确认密码：<input type="password" id="confirm" runat="server" /><br>
EMail：<input type="text" id="eMail" runat="server" /><br>
验证码：<input type="text" id="validate" runat="server" /> <img src="/Altatro/PageCtrl/Security/ValidateCode.aspx" alt="验证码" /><br>
<input type="image" id="register" runat="server" src="/Altatro/Images/register.svg" alt="注册" />
</form>
</body>
</html>

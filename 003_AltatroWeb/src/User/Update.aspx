<%@ Page Language="c#" Inherits="Altatro.Web.User.Update" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="/Altatro/PageCtrl/Title.ascx" %>
<html>
<head><meta charset="utf-8"><title>个人资料</title></head>
<body>
<uc:Title runat="server" />
<form runat="server">
用户：<%= UserName %><br>
原密码：<input type="password" id="oldUserPwd" runat="server" /><br>
新密码：<input type="password" id="newUserPwd" runat="server" /><br>
确认新密码：<input type="password" id="confirm" runat="server" /><br>
EMail：<input type="text" id="eMail" runat="server" /><br>
验证码：<input type="text" id="validateCode" runat="server" /> <img src="/Altatro/PageCtrl/Security/ValidateCode.aspx" alt="验证码" /><br>
<input type="image" id="post" runat="server" src="/Altatro/Images/ok.svg" alt="确定" />
</form>
</body>
</html>

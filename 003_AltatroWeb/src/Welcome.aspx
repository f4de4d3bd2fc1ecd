<%@ Page Language="c#" Inherits="Altatro.Web.Welcome" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="/Altatro/PageCtrl/Title.ascx" %>
<html>
<head><meta charset="utf-8"><title>欢迎</title></head>
<body>
<uc:Title runat="server" />
<h3>欢迎来到 Altatro 论坛</h3>
<p>已有 <span id="countRegUser"><%= CountRegUser %></span> 位注册用户。<a href="ListBoard.aspx">进入论坛</a></p>
</body>
</html>

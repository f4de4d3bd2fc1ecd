<%@ Page Language="c#" Inherits="Altatro.Web.ListBoard" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="LocationBar" Src="PageCtrl/LocationBar.ascx" %>
<html>
<head><title>论坛版面</title></head>
<body>
<form runat="server">
<uc:LocationBar id="locationBar" runat="server" />
<div id="boardClassDiv" runat="server"></div>
<p>注册用户：<span id="registerNumber"><%= RegisterNumber %></span>，在线：<span id="onlineNumber"><%= OnlineUsersNumber %></span></p>
<div id="onlineUsersDiv" runat="server"></div>
</form>
</body>
</html>

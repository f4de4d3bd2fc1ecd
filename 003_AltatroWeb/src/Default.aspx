<%@ Page Language="c#" Inherits="Altatro.Web.Default" AutoEventWireup="false" %>
<html>
<head><meta charset="utf-8"><title>Altatro 论坛</title></head>
<frameset cols="180,*">
	<frame name="menu" src="MenuList.aspx">
	<frame name="main" src="Welcome.aspx">
</frameset>
</html>

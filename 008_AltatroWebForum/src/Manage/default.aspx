<%@ Page Language="c#" Inherits="Altatro.WebForum.Manage.Default" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Title" Src="../PageCtrl/Title.ascx" %>
<html>
<head><meta charset="utf-8"><title>版面管理</title></head>
<body>
<uc:Title runat="server" />
<form runat="server">
主题ID：<input type="text" id="topicID" runat="server" /><br>
级别：<select id="topicLevels" runat="server"><option>Common</option><option>Top</option><option>Placard</option></select>
<input type="image" id="putTopicLevel" runat="server" src="~/Images/ok.svg" alt="修改级别" /><br>
<input type="checkbox" id="isClassic" runat="server" />精华
<input type="image" id="putClassic" runat="server" src="~/Images/ok.svg" alt="修改精华" /><br>
从 <select id="fromBoard" runat="server"></select> 移动到 <select id="toBoard" runat="server"></select>
<input type="image" id="moveTopic" runat="server" src="~/Images/ok.svg" alt="移动" />
</form>
</body>
</html>

<%@ Control Language="c#" Inherits="Altatro.Web.PageCtrl.MessageView.LeaveWordView" AutoEventWireup="false" %>
<div class="leaveWord"><b><%# ThisLeaveWord.FromUser.UserName %></b> <%# ThisLeaveWord.PostTime %><br><%# ThisLeaveWord.Content.ToString() %></div>

<%@ Control Language="c#" Inherits="Altatro.Web.PageCtrl.MessageView.MailRowView" AutoEventWireup="false" %>
<div class="mailRow">
	<input type="checkbox" id="checkBox" runat="server" />
	<%# ThisMail.IsRead ? "" : "[新]" %>
	<a href='ViewMail.aspx?Mail_ContentID=<%# ThisMail.UniqueID %>'><%# HttpUtility.HtmlEncode(ThisMail.Title) %></a>
	发件人：<%# ThisMail.FromUser.UserName %> 收件人：<%# ThisMail.ToUsers %> <%# ThisMail.EditTime %>
</div>

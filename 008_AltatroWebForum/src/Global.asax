<%@ Application Inherits="Altatro.WebForum.Global" %>

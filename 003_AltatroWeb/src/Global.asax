<%@ Application Inherits="Altatro.Web.Global" %>

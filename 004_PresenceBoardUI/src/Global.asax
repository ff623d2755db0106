<%@ Application Inherits="PresenceBoard.UI.Global" %>

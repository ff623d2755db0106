<%@ WebService Language="c#" Class="PresenceBoard.UI.WebService.ApplicationService" %>

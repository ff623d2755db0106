<%@ Control Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.UserCtrl.CtrlTreeViewOrg" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<iewc:TreeView id="tvOrgs" runat="server"></iewc:TreeView>

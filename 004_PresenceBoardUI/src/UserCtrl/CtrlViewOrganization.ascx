<%@ Control Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.UserCtrl.CtrlViewOrganization" %>
<table class="OrgPath" cellspacing="0" cellpadding="2" width="100%">
	<tr>
		<td><asp:Label id="lblOrgPath" runat="server" CssClass="OrgName"></asp:Label></td>
		<td align="right" nowrap>TEL <asp:Label id="lblTel" runat="server"></asp:Label>
			<asp:HyperLink id="hlMail" runat="server"></asp:HyperLink></td>
	</tr>
</table>

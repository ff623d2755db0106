<%@ Control Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.UserCtrl.CtrlMenu" %>
<asp:Panel id="pnlMenu" runat="server" CssClass="Menu">
	<asp:Table id="tblMenu" runat="server" CellSpacing="0" CellPadding="3" Width="100%">
		<asp:TableRow><asp:TableCell ID="Condition0" CssClass="MenuItem" Text="予定なし"></asp:TableCell></asp:TableRow>
		<asp:TableRow><asp:TableCell ID="Condition1" CssClass="MenuItem" Text="予定あり"></asp:TableCell></asp:TableRow>
		<asp:TableRow><asp:TableCell ID="Condition2" CssClass="MenuItem" Text="仮の予定"></asp:TableCell></asp:TableRow>
		<asp:TableRow><asp:TableCell ID="Condition3" CssClass="MenuItem" Text="外出中"></asp:TableCell></asp:TableRow>
		<asp:TableRow><asp:TableCell ID="EditCondition" CssClass="MenuItem" Text="詳細設定..."></asp:TableCell></asp:TableRow>
		<asp:TableRow><asp:TableCell ID="ShowDetail" CssClass="MenuItem" Text="社員情報"></asp:TableCell></asp:TableRow>
		<asp:TableRow><asp:TableCell ID="ShowSchedule" CssClass="MenuItem" Text="予定表示"></asp:TableCell></asp:TableRow>
	</asp:Table>
</asp:Panel>
<%= WriteClientScript() %>

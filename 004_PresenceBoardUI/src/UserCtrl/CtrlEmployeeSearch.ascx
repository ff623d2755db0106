<%@ Control Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.UserCtrl.CtrlEmployeeSearch" %>
<table class="Search">
	<tr>
		<td class="title">姓</td><td><asp:TextBox id="txtFamilyNameKNJ" runat="server" MaxLength="38"></asp:TextBox></td>
		<td class="title">名</td><td><asp:TextBox id="txtGivenNameKNJ" runat="server" MaxLength="38"></asp:TextBox></td>
		<td><asp:Button id="btnSearch" runat="server" Text="検索"></asp:Button>
			<asp:Button id="btnExpand" runat="server" Text="詳細検索"></asp:Button></td>
	</tr>
</table>
<asp:Panel id="pnlDetail" runat="server">
<table class="Search">
	<tr>
		<td class="title">姓（カナ）</td><td><asp:TextBox id="txtFamilyNameKANA" runat="server" MaxLength="38"></asp:TextBox></td>
		<td class="title">名（カナ）</td><td><asp:TextBox id="txtGivenNameKANA" runat="server" MaxLength="38"></asp:TextBox></td>
	</tr>
	<tr>
		<td class="title">所属</td><td><asp:TextBox id="txtOrgName" runat="server" MaxLength="38"></asp:TextBox></td>
		<td class="title">役職</td><td><asp:TextBox id="txtTitleName" runat="server" MaxLength="28"></asp:TextBox></td>
	</tr>
	<tr>
		<td class="title">職種</td><td><asp:TextBox id="txtJobDesc" runat="server" MaxLength="253"></asp:TextBox></td>
		<td class="title">電話</td><td><asp:TextBox id="txtTelephone" runat="server" MaxLength="28"></asp:TextBox></td>
	</tr>
	<tr>
		<td class="title">メール</td><td colspan="3"><asp:TextBox id="txtMail" runat="server" MaxLength="253" Width="300px"></asp:TextBox></td>
	</tr>
</table>
</asp:Panel>

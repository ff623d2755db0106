<%@ Control Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.UserCtrl.CtrlScheduleEdit" %>
<table class="ScheduleEdit" cellspacing="0" cellpadding="3">
	<tr>
		<td class="title">氏名</td>
		<td><asp:Label id="lblName" runat="server"></asp:Label>　<asp:Label id="lblPhoneNbr" runat="server"></asp:Label></td>
	</tr>
	<tr>
		<td class="title">状況</td>
		<td><asp:RadioButtonList id="radioCondition" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
				<asp:ListItem Value="予定なし" Selected="True">予定なし</asp:ListItem>
				<asp:ListItem Value="予定あり">予定あり</asp:ListItem>
				<asp:ListItem Value="仮の予定">仮の予定</asp:ListItem>
				<asp:ListItem Value="外出中">外出中</asp:ListItem>
				<asp:ListItem Value="4">その他</asp:ListItem>
			</asp:RadioButtonList>
			<asp:TextBox id="txtOtherCondition" runat="server" MaxLength="20"></asp:TextBox></td>
	</tr>
	<tr>
		<td class="title">戻り時間</td>
		<td><asp:DropDownList id="ddlReturnTime" runat="server">
				<asp:ListItem>00:00</asp:ListItem>
				<asp:ListItem>00:30</asp:ListItem>
				<asp:ListItem>01:00</asp:ListItem>
				<asp:ListItem>01:30</asp:ListItem>
				<asp:ListItem>02:00</asp:ListItem>
				<asp:ListItem>02:30</asp:ListItem>
				<asp:ListItem>03:00</asp:ListItem>
				<asp:ListItem>03:30</asp:ListItem>
				<asp:ListItem>04:00</asp:ListItem>
				<asp:ListItem>04:30</asp:ListItem>
				<asp:ListItem>05:00</asp:ListItem>
				<asp:ListItem>05:30</asp:ListItem>
				<asp:ListItem>06:00</asp:ListItem>
				<asp:ListItem>06:30</asp:ListItem>
				<asp:ListItem>07:00</asp:ListItem>
				<asp:ListItem>07:30</asp:ListItem>
				<asp:ListItem>08:00</asp:ListItem>
				<asp:ListItem>08:30</asp:ListItem>
				<asp:ListItem>09:00</asp:ListItem>
				<asp:ListItem>09:30</asp:ListItem>
				<asp:ListItem>10:00</asp:ListItem>
				<asp:ListItem>10:30</asp:ListItem>
				<asp:ListItem>11:00</asp:ListItem>
				<asp:ListItem>11:30</asp:ListItem>
				<asp:ListItem>12:00</asp:ListItem>
				<asp:ListItem>12:30</asp:ListItem>
				<asp:ListItem>13:00</asp:ListItem>
				<asp:ListItem>13:30</asp:ListItem>
				<asp:ListItem>14:00</asp:ListItem>
				<asp:ListItem>14:30</asp:ListItem>
				<asp:ListItem>15:00</asp:ListItem>
				<asp:ListItem>15:30</asp:ListItem>
				<asp:ListItem>16:00</asp:ListItem>
				<asp:ListItem>16:30</asp:ListItem>
				<asp:ListItem>17:00</asp:ListItem>
				<asp:ListItem>17:30</asp:ListItem>
				<asp:ListItem>18:00</asp:ListItem>
				<asp:ListItem>18:30</asp:ListItem>
				<asp:ListItem>19:00</asp:ListItem>
				<asp:ListItem>19:30</asp:ListItem>
				<asp:ListItem>20:00</asp:ListItem>
				<asp:ListItem>20:30</asp:ListItem>
				<asp:ListItem>21:00</asp:ListItem>
				<asp:ListItem>21:30</asp:ListItem>
				<asp:ListItem>22:00</asp:ListItem>
				<asp:ListItem>22:30</asp:ListItem>
				<asp:ListItem>23:00</asp:ListItem>
				<asp:ListItem>23:30</asp:ListItem>
				<asp:ListItem>NR</asp:ListItem>
			</asp:DropDownList></td>
	</tr>
	<tr>
		<td class="title">メモ</td>
		<td><asp:TextBox id="txtMemo" runat="server" MaxLength="255" Width="400px"></asp:TextBox></td>
	</tr>
	<tr>
		<td></td>
		<td><asp:Button id="btnUpdate" runat="server" Text="登録"></asp:Button>
			<asp:Button id="btnCancel" runat="server" Text="キャンセル"></asp:Button></td>
	</tr>
</table>

<%@ Page Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.AdminForm" %>
<%@ Register TagPrefix="uc" TagName="CtrlDdlSelectedSerach" Src="UserCtrl/CtrlDdlSelectedSerach.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
<head>
	<title>管理者の保守</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link href="css/PresenceBoard.css" type="text/css" rel="stylesheet">
	<script language="javascript" src="ClientScript/common.js"></script>
</head>
<body class="Main">
	<form id="AdminForm" method="post" runat="server">
		<div class="PageTitle">管理者の保守</div>
		<asp:DataGrid id="dgAdmins" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="2" CssClass="List">
			<HeaderStyle CssClass="ListHeader"></HeaderStyle>
			<SelectedItemStyle CssClass="ListSelected"></SelectedItemStyle>
			<Columns>
				<asp:ButtonColumn CommandName="Select" Text="選択"></asp:ButtonColumn>
				<asp:ButtonColumn CommandName="Delete" Text="削除"></asp:ButtonColumn>
				<asp:BoundColumn DataField="EmployeeID" HeaderText="社員ID"></asp:BoundColumn>
				<asp:BoundColumn DataField="EmployeeName" HeaderText="氏名"></asp:BoundColumn>
				<asp:BoundColumn DataField="OrgName" HeaderText="所属"></asp:BoundColumn>
				<asp:BoundColumn DataField="TitleName" HeaderText="役職"></asp:BoundColumn>
				<asp:BoundColumn DataField="AdminLevel" HeaderText="権限"></asp:BoundColumn>
			</Columns>
		</asp:DataGrid>
		<table class="Edit">
			<tr><td class="title">社員</td><td><uc:CtrlDdlSelectedSerach id="ctrlDdlSelSerach" runat="server"></uc:CtrlDdlSelectedSerach></td></tr>
			<tr><td class="title">権限</td>
				<td><asp:RadioButtonList id="rdoAdminLevel" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
						<asp:ListItem Value="5">最高管理者</asp:ListItem>
						<asp:ListItem Value="4">上級管理者</asp:ListItem>
						<asp:ListItem Value="3" Selected="True">一般管理者</asp:ListItem>
					</asp:RadioButtonList></td></tr>
		</table>
		<p><asp:Button id="btnNew" runat="server" Text="追加"></asp:Button>
			<asp:Button id="btnUpdate" runat="server" Text="修正"></asp:Button>
			<asp:Button id="btnCancel" runat="server" Text="取消"></asp:Button>
			<asp:Label id="lblMessage" runat="server" ForeColor="Red"></asp:Label></p>
		<p><asp:Button id="btnUpdateDB" runat="server" Text="データベースに登録"></asp:Button>
			<asp:Button id="btnCancelDB" runat="server" Text="元に戻す"></asp:Button></p>
	</form>
</body>
</html>

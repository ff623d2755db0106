<%@ Page Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.EmployeeInfoEditForm" %>
<%@ Register TagPrefix="uc" TagName="CtrlDdlSelectedSerach" Src="UserCtrl/CtrlDdlSelectedSerach.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
<head>
	<title>社員情報の編集</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link href="css/PresenceBoard.css" type="text/css" rel="stylesheet">
	<script language="javascript" src="ClientScript/common.js"></script>
	<script language="javascript"><%= ValidateScriptes() %></script>
</head>
<body class="Main">
	<form id="EmployeeInfoEditForm" method="post" runat="server">
		<table id="tblEmpDetail" runat="server" style="position:absolute">
			<tr>
				<td>
					<div class="PageTitle"><asp:Label id="lblTitle" runat="server"></asp:Label></div>
					<asp:Label id="lblErrorMsg" runat="server" ForeColor="Red"></asp:Label>
					<asp:Table id="tblMain" runat="server" CellSpacing="0" CellPadding="2" EnableViewState="False"></asp:Table>
				</td>
			</tr>
		</table>
		<table id="tblEmpSelSerach" runat="server">
			<tr>
				<td><uc:CtrlDdlSelectedSerach id="ctrlDdlSelSerach" runat="server"></uc:CtrlDdlSelectedSerach>
					<asp:Button id="btnUseTemp" runat="server" Text="テンプレート使用" CausesValidation="False"></asp:Button></td>
			</tr>
		</table>
		<table id="tblButtons" runat="server">
			<tr>
				<td><asp:Button id="btnEdit" runat="server" Text="登録"></asp:Button>
					<asp:Button id="btnBack" runat="server" Text="戻る" CausesValidation="False"></asp:Button>
					<asp:Button id="btnClose" runat="server" Text="閉じる" CausesValidation="False"></asp:Button></td>
			</tr>
		</table>
	</form>
	<script language="javascript"><%= WriteClientScript() %></script>
</body>
</html>

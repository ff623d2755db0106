<%@ Page Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.EmployeeInfoForm" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
<head>
	<title>社員情報</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link href="css/PresenceBoard.css" type="text/css" rel="stylesheet">
	<script language="javascript" src="ClientScript/common.js"></script>
</head>
<body class="Main">
	<form id="EmployeeInfoForm" method="post" runat="server">
		<div class="PageTitle"><asp:Label id="lblTitle" runat="server"></asp:Label></div>
		<table cellspacing="0" cellpadding="4">
			<tr>
				<td valign="top"><asp:Image id="imgPict" runat="server" CssClass="Photo"></asp:Image></td>
				<td valign="top"><asp:Table id="tblMain" runat="server" CellSpacing="0" CellPadding="2"></asp:Table></td>
			</tr>
		</table>
		<asp:Button id="btnEdit" runat="server" Text="編集"></asp:Button>
		<asp:Button id="btnFollower" runat="server" Text="部下一覧"></asp:Button>
		<asp:Button id="btnBack" runat="server" Text="閉じる"></asp:Button>
	</form>
	<script language="javascript"><%= WriteClientScript() %></script>
</body>
</html>

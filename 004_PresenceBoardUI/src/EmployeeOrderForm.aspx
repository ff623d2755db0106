<%@ Page Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.EmployeeOrderForm" %>
<%@ Register TagPrefix="uc" TagName="CtrlViewOrganization" Src="UserCtrl/CtrlViewOrganization.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
<head>
	<title>社員の表示順</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link href="css/PresenceBoard.css" type="text/css" rel="stylesheet">
	<script language="javascript" src="ClientScript/common.js"></script>
</head>
<body class="Main">
	<form id="EmployeeOrderForm" method="post" runat="server">
		<uc:CtrlViewOrganization id="ctrlViewOrgPath" runat="server"></uc:CtrlViewOrganization>
		<p>役職 <asp:DropDownList id="ddlTitles" runat="server" AutoPostBack="True"></asp:DropDownList></p>
		<asp:DataGrid id="dgOrderNbrList" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="2" CssClass="List">
			<HeaderStyle CssClass="ListHeader"></HeaderStyle>
			<SelectedItemStyle CssClass="ListSelected"></SelectedItemStyle>
			<Columns>
				<asp:ButtonColumn CommandName="Select" Text="選択"></asp:ButtonColumn>
				<asp:ButtonColumn CommandName="UP" Text="▲"></asp:ButtonColumn>
				<asp:ButtonColumn CommandName="DOWN" Text="▼"></asp:ButtonColumn>
				<asp:BoundColumn DataField="EmployeeName" HeaderText="氏名"></asp:BoundColumn>
				<asp:BoundColumn DataField="EmployeeNameKANA" HeaderText="カナ"></asp:BoundColumn>
				<asp:BoundColumn DataField="EmployeeID" HeaderText="社員ID"></asp:BoundColumn>
			</Columns>
		</asp:DataGrid>
		<p><asp:Button id="btnUpdate" runat="server" Text="更新"></asp:Button>
			<asp:Button id="btnCancel" runat="server" Text="元に戻す"></asp:Button>
			<asp:Button id="btnDefault" runat="server" Text="カナ順にする"></asp:Button></p>
	</form>
</body>
</html>

<%@ Page Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.ScheduleList" %>
<%@ Register TagPrefix="uc" TagName="CtrlMenu" Src="UserCtrl/CtrlMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="CtrlScheduleEdit" Src="UserCtrl/CtrlScheduleEdit.ascx" %>
<%@ Register TagPrefix="uc" TagName="CtrlViewOrganization" Src="UserCtrl/CtrlViewOrganization.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
<head>
	<title>ScheduleList</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link href="css/PresenceBoard.css" type="text/css" rel="stylesheet">
	<script language="javascript" src="ClientScript/common.js"></script>
</head>
<body class="Main">
	<form id="ScheduleList" method="post" runat="server">
		<input type="hidden" name="selEmpID" id="selEmpID" value="<%= WriteClientEmpID() %>">
		<uc:CtrlViewOrganization id="ctrlViewOrganization" runat="server"></uc:CtrlViewOrganization>
		<uc:CtrlScheduleEdit id="ctrlScheduleEdit" runat="server" Visible="False"></uc:CtrlScheduleEdit>
		<asp:DataGrid id="dgScheduleList" runat="server" AutoGenerateColumns="False" AllowSorting="True"
			EnableViewState="False" Width="100%" CellPadding="2" CssClass="List">
			<HeaderStyle CssClass="ListHeader"></HeaderStyle>
			<SelectedItemStyle CssClass="ListSelected"></SelectedItemStyle>
			<Columns>
				<asp:BoundColumn DataField="EmployeeName" HeaderText="氏名" SortExpression="EmployeeNameKANA"></asp:BoundColumn>
				<asp:BoundColumn DataField="Condition" HeaderText="状況" SortExpression="Condition"></asp:BoundColumn>
				<asp:BoundColumn DataField="ReturnTime" HeaderText="戻り" SortExpression="ReturnTime"></asp:BoundColumn>
				<asp:BoundColumn DataField="Memo" HeaderText="メモ" SortExpression="Memo"></asp:BoundColumn>
				<asp:BoundColumn DataField="Telephone1" HeaderText="電話" SortExpression="Telephone1"></asp:BoundColumn>
				<asp:BoundColumn DataField="TimeStamp" HeaderText="更新" SortExpression="TimeStamp" DataFormatString="{0:MM/dd HH:mm}"></asp:BoundColumn>
			</Columns>
		</asp:DataGrid>
		<uc:CtrlMenu id="ctrlMenu" runat="server"></uc:CtrlMenu>
	</form>
</body>
</html>

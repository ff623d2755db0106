<%@ Page Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.EmployeeMoveForm" %>
<%@ Register TagPrefix="uc" TagName="CtrlViewOrganization" Src="UserCtrl/CtrlViewOrganization.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
<head>
	<title>社員の保守</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link href="css/PresenceBoard.css" type="text/css" rel="stylesheet">
	<script language="javascript" src="ClientScript/common.js"></script>
</head>
<body class="Main">
	<form id="DataMaintenance" method="post" runat="server">
		<uc:CtrlViewOrganization id="ctrlViewOrgPath" runat="server"></uc:CtrlViewOrganization>
		<asp:Label id="lblErrMsg" runat="server" ForeColor="Red"></asp:Label>
		<asp:DataGrid id="dgUserList" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="2" CssClass="List">
			<HeaderStyle CssClass="ListHeader"></HeaderStyle>
			<SelectedItemStyle CssClass="ListSelected"></SelectedItemStyle>
			<Columns>
				<asp:ButtonColumn CommandName="Select" Text="選択"></asp:ButtonColumn>
				<asp:BoundColumn DataField="EmployeeName" HeaderText="氏名"></asp:BoundColumn>
				<asp:BoundColumn DataField="TitleName" HeaderText="役職"></asp:BoundColumn>
				<asp:BoundColumn DataField="EmployeeID" HeaderText="社員ID"></asp:BoundColumn>
				<asp:TemplateColumn>
					<ItemTemplate><asp:HyperLink id="hlEdit" runat="server" Text="編集"></asp:HyperLink></ItemTemplate>
				</asp:TemplateColumn>
			</Columns>
		</asp:DataGrid>
		<p><asp:Button id="btnNewUser" runat="server" Text="新規社員"></asp:Button></p>
		<div class="PageTitle">選択した社員</div>
		<asp:DataGrid id="dgSelectUserList" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="2" CssClass="List">
			<HeaderStyle CssClass="ListHeader"></HeaderStyle>
			<Columns>
				<asp:BoundColumn DataField="EmployeeName" HeaderText="氏名"></asp:BoundColumn>
				<asp:BoundColumn DataField="OrgName" HeaderText="所属"></asp:BoundColumn>
				<asp:BoundColumn DataField="TitleName" HeaderText="役職"></asp:BoundColumn>
				<asp:BoundColumn DataField="EmployeeID" HeaderText="社員ID"></asp:BoundColumn>
			</Columns>
		</asp:DataGrid>
		<p><asp:Button id="btnMoveGroup" runat="server" Text="この組織へ移動"></asp:Button>
			<asp:Button id="btnDelEmps" runat="server" Text="削除"></asp:Button>
			<asp:Button id="btnCanselSelect" runat="server" Text="選択の解除"></asp:Button></p>
	</form>
</body>
</html>

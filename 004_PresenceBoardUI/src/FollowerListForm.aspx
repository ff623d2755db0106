<%@ Page Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.FollowerListForm" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
<head>
	<title>部下一覧</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link href="css/PresenceBoard.css" type="text/css" rel="stylesheet">
	<script language="javascript" src="ClientScript/common.js"></script>
</head>
<body class="Main">
	<form id="FollowerListForm" method="post" runat="server">
		<div class="PageTitle">部下一覧</div>
		<p><asp:Label id="lblTitle" runat="server"></asp:Label></p>
		<asp:DataGrid id="dgFollower" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="2" CssClass="List">
			<HeaderStyle CssClass="ListHeader"></HeaderStyle>
			<Columns>
				<asp:BoundColumn DataField="EmployeeName" HeaderText="氏名"></asp:BoundColumn>
				<asp:BoundColumn DataField="OrgName" HeaderText="所属"></asp:BoundColumn>
				<asp:BoundColumn DataField="TitleName" HeaderText="役職"></asp:BoundColumn>
				<asp:BoundColumn DataField="Telephone1" HeaderText="電話"></asp:BoundColumn>
				<asp:BoundColumn DataField="Mail1" HeaderText="メール"></asp:BoundColumn>
			</Columns>
		</asp:DataGrid>
		<p><asp:Button id="btnBack" runat="server" Text="戻る"></asp:Button></p>
	</form>
</body>
</html>

<%@ Page Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.SearchResultForm" %>
<%@ Register TagPrefix="uc" TagName="CtrlEmployeeSearch" Src="UserCtrl/CtrlEmployeeSearch.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
<head>
	<title>検索結果</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link href="css/PresenceBoard.css" type="text/css" rel="stylesheet">
	<script language="javascript" src="ClientScript/common.js"></script>
</head>
<body class="Main">
	<form id="SearchResultForm" method="post" runat="server">
		<input type="hidden" name="selEmpID" id="selEmpID" value="">
		<uc:CtrlEmployeeSearch id="ctrlEmployeeSearch" runat="server"></uc:CtrlEmployeeSearch>
		<asp:DataGrid id="dgSearchResult" runat="server" AutoGenerateColumns="False" AllowSorting="True"
			Width="100%" CellPadding="2" CssClass="List">
			<HeaderStyle CssClass="ListHeader"></HeaderStyle>
			<Columns>
				<asp:BoundColumn DataField="EmployeeName" HeaderText="氏名" SortExpression="EmployeeNameKANA" FooterText="▽"></asp:BoundColumn>
				<asp:BoundColumn DataField="OrgName" HeaderText="所属" SortExpression="OrgName" FooterText="▽"></asp:BoundColumn>
				<asp:BoundColumn DataField="TitleName" HeaderText="役職" SortExpression="TitleName" FooterText="▽"></asp:BoundColumn>
				<asp:BoundColumn DataField="Telephone1" HeaderText="電話" SortExpression="Telephone1" FooterText="▽"></asp:BoundColumn>
				<asp:BoundColumn DataField="Mail1" HeaderText="メール" SortExpression="Mail1" FooterText="▽"></asp:BoundColumn>
				<asp:BoundColumn DataField="JobDesc" HeaderText="職種" SortExpression="JobDesc" FooterText="▽"></asp:BoundColumn>
			</Columns>
		</asp:DataGrid>
	</form>
	<script language="javascript">document.getElementById("selEmpID").value = "<%= WriteClientEmpID() %>";</script>
</body>
</html>

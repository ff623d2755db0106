<%@ Page Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.PortalSearchForm" %>
<%@ Register TagPrefix="uc" TagName="CtrlEmployeeSearch" Src="UserCtrl/CtrlEmployeeSearch.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
<head>
	<title>社員検索</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link href="css/PresenceBoard.css" type="text/css" rel="stylesheet">
</head>
<body class="Main">
	<form id="PortalSearchForm" method="post" runat="server">
		<div class="PageTitle">社員検索</div>
		<uc:CtrlEmployeeSearch id="ctrlEmployeeSearch" runat="server"></uc:CtrlEmployeeSearch>
	</form>
</body>
</html>

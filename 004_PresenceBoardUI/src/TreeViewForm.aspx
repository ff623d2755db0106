<%@ Page Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.TreeViewForm" %>
<%@ Register TagPrefix="uc" TagName="CtrlTreeViewOrg" Src="UserCtrl/CtrlTreeViewOrg.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
<head>
	<title>TreeViewForm</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link href="css/PresenceBoard.css" type="text/css" rel="stylesheet">
</head>
<body class="Tree">
	<form id="TreeViewForm" method="post" runat="server">
		<uc:CtrlTreeViewOrg id="ctrlTvOrgs" runat="server"></uc:CtrlTreeViewOrg>
	</form>
</body>
</html>

<%@ Page Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.ToolbarForm" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
<head>
	<title>ToolbarForm</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link href="css/PresenceBoard.css" type="text/css" rel="stylesheet">
	<script language="javascript" src="ClientScript/common.js"></script>
	<script language="javascript"><%= WriteClientScript() %></script>
</head>
<body class="Toolbar" onload="onLoadInnerText()">
	<form id="Toolbar" method="post" runat="server">
		<span class="Logo">PresenceBoard</span>
		<asp:HyperLink id="hlMyBackImg" runat="server" ImageUrl="images/myback_off.gif" Text="わが部署"></asp:HyperLink>
		<asp:HyperLink id="hlSearchImg" runat="server" ImageUrl="images/search_off.gif" Text="検索" Target="main"></asp:HyperLink>
		<asp:HyperLink id="hlReloadImg" runat="server" ImageUrl="images/reload_off.gif" Text="最新情報" NavigateUrl="javascript:parent.main.location.reload();"></asp:HyperLink>
		<asp:HyperLink id="hlIntraImg" runat="server" ImageUrl="images/intra_off.gif" Text="イントラネット" Target="_blank"></asp:HyperLink>
		<asp:HyperLink id="hlInternetImg" runat="server" ImageUrl="images/internet_off.gif" Text="インターネット" Target="_blank"></asp:HyperLink>
		<asp:Image id="imgSeparatorL" runat="server" ImageUrl="images/separator.gif" CssClass="Separator"></asp:Image>
		<asp:HyperLink id="hlMaintenanceImg" runat="server" ImageUrl="images/maintenance_off.gif" Text="管理モード"></asp:HyperLink>
		<asp:HyperLink id="hlEditEmpInfoImg" runat="server" ImageUrl="images/editempinfo_off.gif" Text="社員"></asp:HyperLink>
		<asp:HyperLink id="hlEditEmpOrderImg" runat="server" ImageUrl="images/editemporder_off.gif" Text="表示順"></asp:HyperLink>
		<asp:HyperLink id="hlEditOrgImg" runat="server" ImageUrl="images/editorg_off.gif" Text="組織"></asp:HyperLink>
		<asp:HyperLink id="hlEditTitleImg" runat="server" ImageUrl="images/edittitle_off.gif" Text="役職"></asp:HyperLink>
		<asp:HyperLink id="hlEditAdminImg" runat="server" ImageUrl="images/editadmin_off.gif" Text="管理者"></asp:HyperLink>
		<asp:HyperLink id="hlNormalImg" runat="server" ImageUrl="images/normal_off.gif" Text="通常モード"></asp:HyperLink>
		<asp:Image id="imgSeparatorR" runat="server" ImageUrl="images/separator.gif" CssClass="Separator"></asp:Image>
		<asp:HyperLink id="hlHelp" runat="server" ImageUrl="images/help_off.gif" Text="ヘルプ"></asp:HyperLink>
	</form>
</body>
</html>

<%@ Page Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.OrganizationEditForm" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
<head>
	<title>組織の保守</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link href="css/PresenceBoard.css" type="text/css" rel="stylesheet">
	<script language="javascript" src="ClientScript/common.js"></script>
</head>
<body class="Main">
	<form id="WebForm1" method="post" runat="server">
		<div class="PageTitle">組織の保守</div>
		<asp:CheckBox id="chkShowRoot" runat="server" AutoPostBack="True" Text="ルート組織を表示"></asp:CheckBox>
		<asp:DataGrid id="dgOrgs" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="2" CssClass="List">
			<HeaderStyle CssClass="ListHeader"></HeaderStyle>
			<SelectedItemStyle CssClass="ListSelected"></SelectedItemStyle>
			<Columns>
				<asp:ButtonColumn CommandName="Select" Text="選択"></asp:ButtonColumn>
				<asp:ButtonColumn CommandName="UP" Text="▲"></asp:ButtonColumn>
				<asp:ButtonColumn CommandName="DOWN" Text="▼"></asp:ButtonColumn>
				<asp:ButtonColumn CommandName="Delete" Text="削除"></asp:ButtonColumn>
				<asp:BoundColumn DataField="OrgID" HeaderText="組織ID"></asp:BoundColumn>
				<asp:BoundColumn DataField="OrgName" HeaderText="組織名"></asp:BoundColumn>
				<asp:BoundColumn DataField="OrgNameKANA" HeaderText="カナ"></asp:BoundColumn>
				<asp:BoundColumn DataField="OrgShortName" HeaderText="省略名"></asp:BoundColumn>
				<asp:BoundColumn DataField="OrgTel" HeaderText="電話"></asp:BoundColumn>
				<asp:BoundColumn DataField="OrgMail" HeaderText="メール"></asp:BoundColumn>
			</Columns>
		</asp:DataGrid>
		<table class="Edit">
			<tr><td class="title">組織ID</td><td><asp:TextBox id="txtOrgID" runat="server" MaxLength="10"></asp:TextBox></td></tr>
			<tr><td class="title">組織名(漢字)</td><td><asp:TextBox id="txtOrgName" runat="server" MaxLength="40"></asp:TextBox></td></tr>
			<tr><td class="title">組織名(カナ)</td><td><asp:TextBox id="txtOrgNameKANA" runat="server" MaxLength="40"></asp:TextBox></td></tr>
			<tr><td class="title">組織名(英語)</td><td><asp:TextBox id="txtOrgNameENG" runat="server" MaxLength="40"></asp:TextBox></td></tr>
			<tr><td class="title">組織省略名(漢字)</td><td><asp:TextBox id="txtOrgShortName" runat="server" MaxLength="40"></asp:TextBox></td></tr>
			<tr><td class="title">組織省略名(カナ)</td><td><asp:TextBox id="txtOrgShortNameKANA" runat="server" MaxLength="40"></asp:TextBox></td></tr>
			<tr><td class="title">組織省略名(英語)</td><td><asp:TextBox id="txtOrgShortNameENG" runat="server" MaxLength="40"></asp:TextBox></td></tr>
			<tr><td class="title">電話番号</td><td><asp:TextBox id="txtOrgTel" runat="server" MaxLength="30"></asp:TextBox></td></tr>
			<tr><td class="title">電子メール</td><td><asp:TextBox id="txtOrgMail" runat="server" MaxLength="255" Width="300px"></asp:TextBox></td></tr>
		</table>
		<p><asp:Button id="btnNew" runat="server" Text="追加"></asp:Button>
			<asp:Button id="btnUpdate" runat="server" Text="修正"></asp:Button>
			<asp:Button id="btnCancel" runat="server" Text="取消"></asp:Button>
			<asp:Label id="lblMessage" runat="server" ForeColor="Red"></asp:Label></p>
		<p><asp:Button id="btnUpdateDB" runat="server" Text="データベースに登録"></asp:Button>
			<asp:Button id="btnCancelDB" runat="server" Text="元に戻す"></asp:Button></p>
	</form>
	<script language="javascript"><%= WriteClientScript() %></script>
</body>
</html>

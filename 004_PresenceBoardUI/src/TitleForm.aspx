<%@ Page Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.TitleForm" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
<head>
	<title>役職の保守</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link href="css/PresenceBoard.css" type="text/css" rel="stylesheet">
	<script language="javascript" src="ClientScript/common.js"></script>
</head>
<body class="Main">
	<form id="TitleForm" method="post" runat="server">
		<div class="PageTitle">役職の保守</div>
		<asp:DataGrid id="dgTitles" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="2" CssClass="List">
			<HeaderStyle CssClass="ListHeader"></HeaderStyle>
			<SelectedItemStyle CssClass="ListSelected"></SelectedItemStyle>
			<Columns>
				<asp:ButtonColumn CommandName="Select" Text="選択"></asp:ButtonColumn>
				<asp:ButtonColumn CommandName="UP" Text="▲"></asp:ButtonColumn>
				<asp:ButtonColumn CommandName="DOWN" Text="▼"></asp:ButtonColumn>
				<asp:ButtonColumn CommandName="Delete" Text="削除"></asp:ButtonColumn>
				<asp:BoundColumn DataField="TitleName" HeaderText="役職名"></asp:BoundColumn>
				<asp:BoundColumn DataField="TitleNameKANA" HeaderText="カナ"></asp:BoundColumn>
				<asp:BoundColumn DataField="TitleNameE" HeaderText="英語"></asp:BoundColumn>
				<asp:BoundColumn DataField="TitleShortName" HeaderText="省略名"></asp:BoundColumn>
				<asp:BoundColumn DataField="TitleShortNameKANA" HeaderText="省略名(カナ)"></asp:BoundColumn>
				<asp:BoundColumn DataField="TitleShortNameE" HeaderText="省略名(英語)"></asp:BoundColumn>
			</Columns>
		</asp:DataGrid>
		<table class="Edit">
			<tr><td class="title">役職名(漢字)</td><td><asp:TextBox id="txtTitleName" runat="server" MaxLength="30"></asp:TextBox></td></tr>
			<tr><td class="title">役職名(カナ)</td><td><asp:TextBox id="txtTitleNameKANA" runat="server" MaxLength="30"></asp:TextBox></td></tr>
			<tr><td class="title">役職名(英語)</td><td><asp:TextBox id="txtTitleNameENG" runat="server" MaxLength="30"></asp:TextBox></td></tr>
			<tr><td class="title">省略名(漢字)</td><td><asp:TextBox id="txtTitleShortName" runat="server" MaxLength="30"></asp:TextBox></td></tr>
			<tr><td class="title">省略名(カナ)</td><td><asp:TextBox id="txtTitleShortNameKANA" runat="server" MaxLength="30"></asp:TextBox></td></tr>
			<tr><td class="title">省略名(英語)</td><td><asp:TextBox id="txtTitleShortNameENG" runat="server" MaxLength="30"></asp:TextBox></td></tr>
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

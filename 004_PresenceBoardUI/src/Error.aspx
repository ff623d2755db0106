<%@ Page Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.Error" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
<head>
	<title>PresenceBoard - エラー</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<link href="css/PresenceBoard.css" type="text/css" rel="stylesheet">
</head>
<body>
	<form id="Error" method="post" runat="server">
		<h3>エラーが発生しました</h3>
		<asp:Label id="lblErrorType" runat="server" CssClass="ErrorType"></asp:Label>
		<p><asp:Label id="lblMessage" runat="server"></asp:Label></p>
		<asp:Table id="tblErrorInfo" runat="server" CssClass="tblData"></asp:Table>
		<p><asp:Button id="btnBack" runat="server" Text="戻る"></asp:Button></p>
	</form>
</body>
</html>

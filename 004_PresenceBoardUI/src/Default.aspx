<%@ Page Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.Default" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Frameset//EN">
<html>
<head>
	<title>PresenceBoard</title>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
</head>
<frameset rows="78,*" border="0" frameborder="0">
	<frame name="toolbar" src="<%= HttpUtility.HtmlAttributeEncode(TopFrameUrl) %>" scrolling="no" noresize>
	<frameset cols="220,*">
		<frame name="contents" src="<%= HttpUtility.HtmlAttributeEncode(LeftFrameUrl) %>">
		<frame name="main" src="<%= HttpUtility.HtmlAttributeEncode(MainFrameUrl) %>">
	</frameset>
</frameset>
</html>

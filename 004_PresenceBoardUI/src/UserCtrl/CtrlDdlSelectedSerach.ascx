<%@ Control Language="c#" AutoEventWireup="false" Inherits="PresenceBoard.UI.UserCtrl.CtrlDdlSelectedSerach" %>
<asp:DropDownList id="ddlSelect" runat="server" AutoPostBack="True"></asp:DropDownList><br>
エイリアス <asp:TextBox id="txtAlias" runat="server" MaxLength="15" Width="120px"></asp:TextBox>
<asp:Button id="btnSerach" runat="server" Text="指定した社員を設定する" CausesValidation="False"></asp:Button>

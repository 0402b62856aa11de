<%@ Page Language="C#" AutoEventWireup="true" CodeFile="clearOrder.aspx.cs" Inherits="manage_playgame_clearOrder" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>清理订单</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>清理订单</h3>
        <asp:RadioButtonList ID="radio" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="radio_SelectedIndexChanged">
            <asp:ListItem Value="0">一周前</asp:ListItem>
            <asp:ListItem Value="1">两周前</asp:ListItem>
            <asp:ListItem Value="2" Selected="True">一个月前</asp:ListItem>
        </asp:RadioButtonList>
        <p>删除此时间之前的订单：<asp:TextBox ID="dateTime" runat="server" /></p>
        <p><asp:Button ID="deleteBT" runat="server" Text="删除" OnClick="deleteBT_Click" OnClientClick="return confirm('确定删除？');" /></p>
    </form>
</body>
</html>

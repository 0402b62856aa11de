<%@ Page Language="C#" AutoEventWireup="true" CodeFile="GameConfig.aspx.cs" Inherits="manage_playgame_GameConfig" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>掉单规则</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="Label1" runat="server" /></h3>
        <p>是否开启：<asp:RadioButtonList ID="isopen" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="open">开启</asp:ListItem>
            <asp:ListItem Value="close">关闭</asp:ListItem>
        </asp:RadioButtonList></p>
        <p>掉单比例：<asp:TextBox ID="ratio" runat="server" /> %</p>
        <p>每次掉单数：<asp:TextBox ID="doff" runat="server" /></p>
        <p>统计周期：<asp:TextBox ID="distance" runat="server" /><asp:DropDownList ID="unit" runat="server">
            <asp:ListItem Value="minute">分钟</asp:ListItem>
            <asp:ListItem Value="hour">小时</asp:ListItem>
            <asp:ListItem Value="day">天</asp:ListItem>
        </asp:DropDownList></p>
        <p>条件类型：<asp:DropDownList ID="type" runat="server">
            <asp:ListItem Value="0">按充值次数</asp:ListItem>
            <asp:ListItem Value="1">按充值金额</asp:ListItem>
        </asp:DropDownList></p>
        <p>充值次数：<asp:TextBox ID="degree" runat="server" /></p>
        <p>充值金额：<asp:TextBox ID="money" runat="server" /></p>
        <p><asp:Button ID="submit" runat="server" Text="保存" OnClick="submit_Click" /></p>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AddPayPlat.aspx.cs" Inherits="EvreTix.WebSite.Manage.AddOn.AddPayPlat" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>支付平台</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>支付平台</h3>
        <p>名称：<asp:TextBox ID="txtName" runat="server" /></p>
        <p>接口类型：<asp:DropDownList ID="DDLPayClass" runat="server">
            <asp:ListItem Value="1">支付宝支付接口</asp:ListItem>
            <asp:ListItem Value="2">快钱支付接口</asp:ListItem>
            <asp:ListItem Value="3">网银在线支付接口</asp:ListItem>
            <asp:ListItem Value="4">财富通支付接口</asp:ListItem>
            <asp:ListItem Value="5">易宝网银支付接口</asp:ListItem>
            <asp:ListItem Value="6">51卡支付接口</asp:ListItem>
            <asp:ListItem Value="7">易宝--支付卡支付接口</asp:ListItem>
            <asp:ListItem Value="8">15173支付接口</asp:ListItem>
        </asp:DropDownList></p>
        <p>手续费：<asp:TextBox ID="txtRate" runat="server" /> %</p>
        <p>会员组：<asp:CheckBoxList ID="cblGroup" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" /></p>
        <p>禁用：<asp:CheckBox ID="chkDisabled" runat="server" /></p>
        <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /> <a href="PayPlatManage.aspx">返回</a></p>
    </form>
</body>
</html>

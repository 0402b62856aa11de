<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Login.aspx.cs" Inherits="manage_Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>EvreTix 后台登录</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>EvreTix 后台登录</h2>
        <p>用户名：<asp:TextBox ID="txtName" runat="server" /></p>
        <p>密　码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
        <p><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" /></p>
    </form>
</body>
</html>

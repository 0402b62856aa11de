<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AddGame.aspx.cs" Inherits="playgame_AddGame" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>添加游戏</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>添加游戏</h3>
        <p>游戏名称：<asp:TextBox ID="gameName" runat="server" /></p>
        <p>游戏公司：<asp:TextBox ID="gameCom" runat="server" /></p>
        <p>充值表名：<asp:TextBox ID="gTabName" runat="server" /></p>
        <p>点数字段名：<asp:TextBox ID="PointPart" runat="server" /></p>
        <p>写入字段名：<asp:TextBox ID="Infiled" runat="server" /></p>
        <p><asp:Label ID="Label1" runat="server" Text="帐号或角色字段名：" /><asp:TextBox ID="namefiled" runat="server" /></p>
        <p>帐号在其他表：<asp:CheckBox ID="InOther" runat="server" AutoPostBack="true" OnCheckedChanged="InOther_CheckedChanged" /></p>
        <div id="s1" runat="server">查询表名：<asp:TextBox ID="searchTable" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="searchTable" Enabled="false" ErrorMessage="请输入查询表名" /></div>
        <div id="s2" runat="server">查询字段名：<asp:TextBox ID="search" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="search" Enabled="false" ErrorMessage="请输入查询字段名" /></div>
        <div id="s3" runat="server">关联字段名：<asp:TextBox ID="ChargeIndex" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="ChargeIndex" Enabled="false" ErrorMessage="请输入关联字段名" /></div>
        <div id="s4" runat="server">查询数据库名：<asp:TextBox ID="DataBase1" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" ControlToValidate="DataBase1" Enabled="false" ErrorMessage="请输入查询数据库名" /></div>
        <p>数据库连接：<asp:TextBox ID="DataBasetxt" runat="server" /></p>
        <p>充值SQL：<asp:TextBox ID="Sqlstr" runat="server" /></p>
        <p>状态：<asp:RadioButton ID="open" runat="server" GroupName="status" Text="开" Checked="true" /><asp:RadioButton ID="close" runat="server" GroupName="status" Text="关" /></p>
        <p>掉单：<asp:DropDownList ID="Doff" runat="server">
            <asp:ListItem Value="0">关闭</asp:ListItem>
            <asp:ListItem Value="1">开启</asp:ListItem>
        </asp:DropDownList></p>
        <p><asp:Button ID="addBT" runat="server" Text="添加" OnClick="addBT_Click" /></p>
    </form>
</body>
</html>

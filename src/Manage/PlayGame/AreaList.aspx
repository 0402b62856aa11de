<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AreaList.aspx.cs" Inherits="manage_playgame_AreaList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>区服管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="gameName" runat="server" /> 区服管理</h3>
        <a href="GameManage.aspx">返回游戏管理</a> <a href="GameConfig.aspx">全局掉单规则</a>
        <asp:GridView ID="gvArea" runat="server" AutoGenerateColumns="false" EmptyDataText="暂无区服">
            <Columns>
                <asp:BoundField DataField="ID" HeaderText="ID" />
                <asp:BoundField DataField="AreaName" HeaderText="区服名称" />
                <asp:BoundField DataField="ServerIP" HeaderText="服务器IP" />
                <asp:BoundField DataField="coinName" HeaderText="货币名称" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href='updateGM.aspx?ID=<%# Eval("ID") %>'>修改</a>
                        <a href='GameConfig.aspx?areaid=<%# Eval("ID") %>'>掉单规则</a>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>

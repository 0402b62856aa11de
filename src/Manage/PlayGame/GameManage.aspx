<%@ Page Language="C#" AutoEventWireup="true" CodeFile="GameManage.aspx.cs" Inherits="manage_playgame_GameManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>游戏管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>游戏管理</h3>
        <asp:Button ID="AddGame" runat="server" Text="添加游戏" OnClick="AddGame_Click" />
        <asp:GridView ID="gvCard" runat="server" AutoGenerateColumns="false" EmptyDataText="暂无游戏">
            <Columns>
                <asp:BoundField DataField="ID" HeaderText="ID" />
                <asp:BoundField DataField="gameName" HeaderText="游戏名称" />
                <asp:BoundField DataField="gameComy" HeaderText="游戏公司" />
                <asp:BoundField DataField="status" HeaderText="状态" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href='AreaList.aspx?gID=<%# Eval("ID") %>'>区服</a>
                        <a href='GameManage.aspx?ID=<%# Eval("ID") %>&delete=yes' onclick="return confirm('确定删除该游戏？');">删除</a>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            共 <asp:Label ID="Allnum" runat="server" /> 条
            <asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" />
            <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
            第 <asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageSize" runat="server" /> 页
            转到 <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" /> 页
        </div>
    </form>
</body>
</html>

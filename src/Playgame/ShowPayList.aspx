<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ShowPayList.aspx.cs" Inherits="manage_playgame_ShowPayList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>GM结算记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>GM结算记录</h3>
        <p>GM：<asp:TextBox ID="txtName" runat="server" /> 日期：<asp:TextBox ID="txtStartTime" runat="server" /> 至 <asp:TextBox ID="txtEndTime" runat="server" />
            <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
        <asp:GridView ID="gvPayList" runat="server" AutoGenerateColumns="false" EmptyDataText="暂无记录">
            <Columns>
                <asp:BoundField DataField="UserName" HeaderText="GM" />
                <asp:BoundField DataField="BalMoney" HeaderText="结算金额" />
                <asp:BoundField DataField="BalTime" HeaderText="结算时间" />
            </Columns>
        </asp:GridView>
        <div>
            共 <asp:Label ID="Allnum" runat="server" /> 条
            <asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" />
            <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
            第 <asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageSize" runat="server" /> 页，每页 <asp:Label ID="pagess" runat="server" /> 条
            转到 <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" /> 页
        </div>
    </form>
</body>
</html>

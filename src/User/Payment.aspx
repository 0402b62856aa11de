<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Payment.aspx.cs" Inherits="EvreTix.WebSite.User.Payment" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>充值订单</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>充值订单</h3>
        <p>订单号：<asp:TextBox ID="paymentNum" runat="server" /> 游戏帐号：<asp:TextBox ID="GameNum" runat="server" /> 卡号：<asp:TextBox ID="cardNum" runat="server" /></p>
        <p>时间：<asp:TextBox ID="startDate" runat="server" /> 至 <asp:TextBox ID="endDate" runat="server" />
            <asp:Button ID="search" runat="server" Text="查询" OnClick="search_Click" /> <asp:Button ID="searchDate" runat="server" Text="按时间查询" OnClick="searchDate_Click" /></p>
        <asp:GridView ID="gvCard" runat="server" AutoGenerateColumns="false" EmptyDataText="暂无订单">
            <Columns>
                <asp:BoundField DataField="PaymentNum" HeaderText="订单号" />
                <asp:BoundField DataField="GameUser" HeaderText="游戏帐号" />
                <asp:TemplateField HeaderText="卡号"><ItemTemplate><%# GetCardNum(Eval("CardNum").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="PayMoney" HeaderText="金额" />
                <asp:BoundField DataField="PayTime" HeaderText="时间" />
                <asp:TemplateField HeaderText="结果"><ItemTemplate><%# GetResult(Eval("Status").ToString(), Eval("IsSend").ToString(), Eval("IsChange").ToString()) %></ItemTemplate></asp:TemplateField>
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

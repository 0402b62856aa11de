<%@ Page Language="C#" AutoEventWireup="true" CodeFile="DoffManage.aspx.cs" Inherits="manage_playgame_DoffManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>掉单管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>掉单管理</h3>
        <p>时间：<asp:TextBox ID="startDate" runat="server" /> 至 <asp:TextBox ID="endDate" runat="server" />
            <asp:Button ID="searchDate" runat="server" Text="查询" OnClick="searchDate_Click" /></p>
        <asp:GridView ID="gvCard" runat="server" AutoGenerateColumns="false" EmptyDataText="暂无掉单">
            <Columns>
                <asp:BoundField DataField="PaymentNum" HeaderText="订单号" />
                <asp:TemplateField HeaderText="游戏"><ItemTemplate><%# GetGameName(Eval("gID").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="GM"><ItemTemplate><%# GetGMName(Convert.ToInt32(Eval("GMID"))) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="支付平台"><ItemTemplate><%# GetPlatName(Convert.ToInt32(Eval("PlatID"))) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="卡号"><ItemTemplate><%# GetCardNum(Eval("CardNum").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="PayMoney" HeaderText="金额" />
                <asp:BoundField DataField="PayTime" HeaderText="时间" />
                <asp:TemplateField HeaderText="规则"><ItemTemplate><a href='GameConfig.aspx?areaid=<%# Eval("AreaID") %>'><%# Returnrule(Eval("AreaID").ToString()) %></a></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作"><ItemTemplate><a href='DoffManage.aspx?menu=del&Payid=<%# Eval("ID") %>'>恢复</a></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            共 <asp:Label ID="Allnum" runat="server" /> 条
            <asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" />
            <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
            第 <asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageSize" runat="server" /> 页，每页 <asp:Label ID="pagess" runat="server" /> 条
            转到 <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" /> 页
        </div>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AllPay.aspx.cs" Inherits="manage_playgame_AllPay" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>GM支付记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>GM支付记录</h3>
        <p>GM：<asp:TextBox ID="txtName" runat="server" /> 日期：<asp:TextBox ID="txtStartTime" runat="server" /> 至 <asp:TextBox ID="txtEndTime" runat="server" />
            <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
        <asp:GridView ID="gvPayList" runat="server" AutoGenerateColumns="false" EmptyDataText="暂无记录">
            <Columns>
                <asp:BoundField DataField="userName" HeaderText="GM" />
                <asp:BoundField DataField="payMoney" HeaderText="支付金额" />
                <asp:BoundField DataField="payTime" HeaderText="支付时间" />
                <asp:BoundField DataField="payRemark" HeaderText="备注" />
                <asp:TemplateField HeaderText="开户人"><ItemTemplate><%# GetBank(Convert.ToInt32(Eval("userID")), 1) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="银行"><ItemTemplate><%# GetBank(Convert.ToInt32(Eval("userID")), 2) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="帐号"><ItemTemplate><%# GetBank(Convert.ToInt32(Eval("userID")), 3) %></ItemTemplate></asp:TemplateField>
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

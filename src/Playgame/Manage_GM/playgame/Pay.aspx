<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Pay.aspx.cs" Inherits="manage_playgame_Pay" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>GM结算支付</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>GM结算支付</h3>
        <asp:GridView ID="gvPay" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="暂无记录">
            <Columns>
                <asp:TemplateField HeaderText="GM"><ItemTemplate><%# GetUname(Eval("userID").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="nonemoney" HeaderText="未支付" />
                <asp:BoundField DataField="almoney" HeaderText="已支付" />
                <asp:BoundField DataField="payTime" HeaderText="最后支付时间" />
                <asp:TemplateField HeaderText="本次支付"><ItemTemplate><asp:TextBox ID="TextBox1" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p><asp:Button ID="Button1" runat="server" Text="支付" OnClick="Button1_Click" /></p>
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

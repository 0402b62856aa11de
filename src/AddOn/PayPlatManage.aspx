<%@ Page Language="C#" AutoEventWireup="true" CodeFile="PayPlatManage.aspx.cs" Inherits="EvreTix.WebSite.Manage.AddOn.PayPlatManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>支付平台管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>支付平台管理</h3>
        <p><a href="AddPayPlat.aspx">添加支付平台</a> 接口类型：<asp:DropDownList ID="DDLPayPlat" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDLPayPlat_SelectedIndexChanged" /></p>
        <asp:GridView ID="Egv" runat="server" AutoGenerateColumns="false" OnRowCommand="Lnk_Click" OnRowDataBound="Egv_RowCreated" EmptyDataText="暂无支付平台">
            <Columns>
                <asp:BoundField DataField="PayPlatID" HeaderText="ID" />
                <asp:BoundField DataField="PayPlatName" HeaderText="名称" />
                <asp:TemplateField HeaderText="手续费"><ItemTemplate><%# GetRate(Eval("Rate").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="默认"><ItemTemplate><%# GetDefault(Eval("IsDefault").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="启用"><ItemTemplate><%# GetDisabled(Eval("IsDisabled").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="会员组"><ItemTemplate><%# GetGroupName(Eval("PayGroup").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:LinkButton ID="LinkButton1" runat="server" CommandName="Disabled" CommandArgument='<%# Eval("PayPlatID") %>' Text="禁用" />
                        <asp:LinkButton ID="LinkButton2" runat="server" CommandName="Edit" CommandArgument='<%# Eval("PayPlatID") %>' Text="修改" />
                        <asp:LinkButton ID="LinkButton6" runat="server" CommandName="MovePre" CommandArgument='<%# Eval("PayPlatID") %>' Text="上移" />
                        <asp:LinkButton ID="LinkButton3" runat="server" CommandName="MoveNext" CommandArgument='<%# Eval("PayPlatID") %>' Text="下移" />
                        <asp:LinkButton ID="LinkButton4" runat="server" CommandName="SetDef" CommandArgument='<%# Eval("PayPlatID") %>' Text="设为默认" />
                        <asp:LinkButton ID="LinkButton5" runat="server" CommandName="Delete" CommandArgument='<%# Eval("PayPlatID") %>' Text="删除" OnClientClick="return confirm('确定删除该支付平台？');" />
                    </ItemTemplate>
                </asp:TemplateField>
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

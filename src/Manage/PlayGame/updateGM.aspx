<%@ Page Language="C#" AutoEventWireup="true" CodeFile="updateGM.aspx.cs" Inherits="manage_playgame_updateGM" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>修改区服</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>修改区服</h3>
        <p>区服名称：<asp:TextBox ID="areaName" runat="server" /></p>
        <p>服务器IP：<asp:TextBox ID="serverIP" runat="server" /></p>
        <p>通讯端口：<asp:TextBox ID="commPort" runat="server" /></p>
        <p>通讯密码：<asp:TextBox ID="commPwd" runat="server" /></p>
        <p>兑换比例：<asp:TextBox ID="exchangeScale" runat="server" /></p>
        <p>货币名称：<asp:TextBox ID="coinName" runat="server" /></p>
        <p>充值条件：<asp:TextBox ID="Condition" runat="server" /></p>
        <p>点数上限：<asp:DropDownList ID="PointMax" runat="server">
            <asp:ListItem Value="0">不限</asp:ListItem>
            <asp:ListItem>1000</asp:ListItem>
            <asp:ListItem>5000</asp:ListItem>
            <asp:ListItem>10000</asp:ListItem>
            <asp:ListItem>50000</asp:ListItem>
            <asp:ListItem>100000</asp:ListItem>
        </asp:DropDownList></p>
        <h4>各卡种奖励</h4>
        <p>网银：<asp:TextBox ID="payOnline" runat="server" /> 神州行：<asp:TextBox ID="payMove" runat="server" /> 盛大卡：<asp:TextBox ID="shengda" runat="server" /></p>
        <p>征途卡：<asp:TextBox ID="zhengtu" runat="server" /> 骏网卡：<asp:TextBox ID="junwang" runat="server" /> Q币卡：<asp:TextBox ID="tencent" runat="server" /></p>
        <p>久游卡：<asp:TextBox ID="jiuyou" runat="server" /> 完美卡：<asp:TextBox ID="wanmei" runat="server" /> 搜狐卡：<asp:TextBox ID="sohu" runat="server" /></p>
        <p>魔兽卡：<asp:TextBox ID="moshou" runat="server" /> 纵游卡：<asp:TextBox ID="zfk" runat="server" /> 51一卡通：<asp:TextBox ID="wyqk" runat="server" /></p>
        <p>光宇卡：<asp:TextBox ID="rxk" runat="server" /> 联通卡：<asp:TextBox ID="ltk" runat="server" /> 全国神州行：<asp:TextBox ID="qgsk" runat="server" /></p>
        <p>网易卡：<asp:TextBox ID="wyk" runat="server" /> 电信卡：<asp:TextBox ID="y" runat="server" /> 易宝一卡通：<asp:TextBox ID="YPCARD" runat="server" /></p>
        <p>充值SQL：<asp:TextBox ID="sqlTxt" runat="server" /></p>
        <p><asp:Button ID="updateBT" runat="server" Text="修改" OnClick="updateBT_Click" /> <asp:Button ID="back" runat="server" Text="返回" OnClick="back_Click" /></p>
    </form>
</body>
</html>

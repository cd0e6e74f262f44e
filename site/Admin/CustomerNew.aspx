<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_CustomerNew" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>客户信息</title>
    <script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="labOperType" runat="server" Text="新增" />客户</h3>
        <table>
            <tr><td>客户名：</td><td><asp:TextBox ID="txtCustName" runat="server" MaxLength="100" /></td></tr>
            <tr><td>联系人：</td><td><asp:TextBox ID="txtLinkMan" runat="server" MaxLength="50" /></td></tr>
            <tr><td>联系人电话：</td><td><asp:TextBox ID="txtLinkManPhone" runat="server" MaxLength="50" /></td></tr>
            <tr><td>电话：</td><td><asp:TextBox ID="txtCustPhone" runat="server" MaxLength="50" /></td></tr>
            <tr><td>QQ：</td><td><asp:TextBox ID="txtCustQQ" runat="server" MaxLength="50" /></td></tr>
            <tr><td>旺旺：</td><td><asp:TextBox ID="txtww" runat="server" MaxLength="50" /></td></tr>
            <tr><td>EMAIL：</td><td><asp:TextBox ID="txtCustEMAIL" runat="server" MaxLength="100" /></td></tr>
            <tr><td>网址：</td><td><asp:TextBox ID="txtCustUrl" runat="server" MaxLength="200" Text="WWW." /></td></tr>
            <tr><td>城市：</td><td><asp:TextBox ID="txtCity" runat="server" MaxLength="50" /></td></tr>
            <tr><td>地址：</td><td><asp:TextBox ID="txtCustAddress" runat="server" MaxLength="200" /></td></tr>
            <tr><td>来源：</td><td><asp:DropDownList ID="ddlCustSourse" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">选择</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>评级：</td><td><asp:DropDownList ID="ddlCustGrade" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">选择</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>类型：</td><td><asp:DropDownList ID="ddlCustClass" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">选择</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>行业：</td><td><asp:DropDownList ID="ddlCustIndustry" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">选择</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>销售人员：</td><td><asp:DropDownList ID="ddlSales" runat="server" /></td></tr>
            <tr><td>录入日期：</td><td><asp:TextBox ID="txtIDate" runat="server" CssClass="date" /></td></tr>
            <tr><td>备注：</td><td><asp:TextBox ID="txtBZ" runat="server" TextMode="MultiLine" Rows="4" /></td></tr>
        </table>
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
        <asp:Button ID="btnUpdate" runat="server" Text="修改上一条" OnClick="btnUpdate_Click" />
        <asp:Button ID="btnback" runat="server" Text="返回" OnClick="btnback_Click" Visible="false" />
    </form>
</body>
</html>

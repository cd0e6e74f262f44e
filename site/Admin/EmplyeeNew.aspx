<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_EmplyeeNew" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>人员信息</title>
    <script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="labOperType" runat="server" Text="新增" />人员</h3>
        <table>
            <tr><td>姓名：</td><td><asp:TextBox ID="txtName" runat="server" MaxLength="50" /></td></tr>
            <tr><td>性别：</td><td><asp:DropDownList ID="ddlSex" runat="server">
                <asp:ListItem Value="男">男</asp:ListItem>
                <asp:ListItem Value="女">女</asp:ListItem>
                <asp:ListItem Value="0">未知</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr><td>状态：</td><td><asp:DropDownList ID="ddlState" runat="server">
                <asp:ListItem Value="1">销售人员</asp:ListItem>
                <asp:ListItem Value="2">开发人员</asp:ListItem>
                <asp:ListItem Value="0">无</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr><td>部门：</td><td><asp:DropDownList ID="ddlDeprtement" runat="server" /></td></tr>
            <tr><td>学历：</td><td><asp:DropDownList ID="ddlEdu" runat="server" /></td></tr>
            <tr><td>职位：</td><td><asp:DropDownList ID="ddlJob" runat="server" /></td></tr>
            <tr><td>角色：</td><td><asp:DropDownList ID="ddlRole" runat="server" /></td></tr>
            <tr><td>出生日期：</td><td><asp:TextBox ID="txtBDate" runat="server" CssClass="date" /></td></tr>
            <tr><td>身份证号：</td><td><asp:TextBox ID="txtIDNumber" runat="server" MaxLength="50" /></td></tr>
            <tr><td>家庭电话：</td><td><asp:TextBox ID="txtHomePhone" runat="server" MaxLength="50" /></td></tr>
            <tr><td>手机：</td><td><asp:TextBox ID="txtMPhones" runat="server" MaxLength="50" /></td></tr>
            <tr><td>地址：</td><td><asp:TextBox ID="txtAddress" runat="server" MaxLength="200" /></td></tr>
            <tr><td>备注：</td><td><asp:TextBox ID="txtBeizhu" runat="server" TextMode="MultiLine" Rows="4" /></td></tr>
        </table>
        <p>新人员的初始登录口令为 123456，登录名为姓名。</p>
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
        <asp:Button ID="btnback" runat="server" Text="返回" OnClick="btnback_Click" Visible="false" />
    </form>
</body>
</html>

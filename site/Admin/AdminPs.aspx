<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_AdminPs" %>
<!DOCTYPE html>
<html>
<head id="Head2" runat="server">
    <meta charset="utf-8" />
    <title>管理员口令</title>
</head>
<body>
    <form id="form2" runat="server">
    <h3>管理员口令</h3>
    <table>
        <tr><td>用户名：</td><td><asp:TextBox ID="txtUsername" runat="server" MaxLength="50" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtUsername" ErrorMessage="请输入用户名" Display="Dynamic" /></td></tr>
        <tr><td>原密码：</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" MaxLength="50" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtPassword" ErrorMessage="请输入原密码" Display="Dynamic" /></td></tr>
        <tr><td>新密码：</td><td><asp:TextBox ID="txtNewPassword" runat="server" TextMode="Password" MaxLength="20" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtNewPassword" ErrorMessage="请输入新密码" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtNewPassword" ValidationExpression="\S{5,20}" ErrorMessage="密码为5到20个非空白字符" Display="Dynamic" /></td></tr>
        <tr><td>重复新密码：</td><td><asp:TextBox ID="txtNewPasswordTow" runat="server" TextMode="Password" MaxLength="20" />
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtNewPasswordTow" ControlToCompare="txtNewPassword" ErrorMessage="两次密码输入不一致" Display="Dynamic" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnUpdate" runat="server" Text="修改口令" OnClick="btnSubmit_Click" /></td></tr>
    </table>
    </form>
</body>
</html>

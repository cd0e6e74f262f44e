<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>客户与项目管理 - 登录</title>
</head>
<body>
    <form id="form1" runat="server">
    <h2>客户与项目管理</h2>
    <p>用户名：<asp:TextBox ID="txtUsername" runat="server" /></p>
    <p>密　码：<asp:TextBox ID="txtpassword" runat="server" TextMode="Password" /></p>
    <p>
        <asp:RadioButton ID="rbUser" runat="server" GroupName="UserType" Text="员工" Checked="true" />
        <asp:RadioButton ID="rbSuperAdmin" runat="server" GroupName="UserType" Text="管理员" />
    </p>
    <asp:Button ID="btn_sumbit" runat="server" Text="登录" OnClick="btn_sumbit_Click" />
    </form>
</body>
</html>

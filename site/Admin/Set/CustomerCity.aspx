<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Set_CustomerCity" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>地区城市</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>地区城市</h3>
    <asp:HiddenField ID="Insert" runat="server" Value="0" />
    <asp:HiddenField ID="Update" runat="server" Value="0" />
    <asp:HiddenField ID="Delete" runat="server" Value="0" />
    <p>地区城市的录入、修改与删除权限已按角色设置。</p>
    </form>
</body>
</html>

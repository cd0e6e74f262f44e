<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_ProjectIntentionhfts" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>回访提醒</title></head>
<body>
<form id="form1" runat="server">
    <table>
        <tr><td>项目名称</td><td><asp:TextBox ID="txtPName" runat="server" ReadOnly="true" /></td></tr>
        <tr><td>回访日期</td><td><asp:TextBox ID="txtServerIDate" runat="server" ReadOnly="true" /></td></tr>
        <tr><td>备注</td><td><asp:TextBox ID="txtBeizhu" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
    </table>
    <input type="button" value="返回" onclick="history.back()" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_IndentionProjectHFInsert" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>录入回访</title>
    <script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
<form id="form1" runat="server">
    <table>
        <tr><td>回访日期</td><td><asp:TextBox ID="txtHFDate" runat="server" CssClass="date" /></td></tr>
        <tr><td>备注</td><td><asp:TextBox ID="txtBeizhu" runat="server" TextMode="MultiLine" /></td></tr>
    </table>
    <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    <asp:Button ID="btnSaveBack" runat="server" Text="保存并返回" OnClick="btnSaveBack_Click" />
    <asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnback_Click" />
</form>
</body>
</html>

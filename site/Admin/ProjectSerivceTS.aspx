<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_ProjectSerivceTS" %>
<%@ Register Src="~/PagePath.ascx" TagName="PagePath" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>售后服务提醒</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:PagePath ID="PagePath1" runat="server" />
    <table>
        <tr><td>项目名称</td><td><asp:TextBox ID="txtPName" runat="server" ReadOnly="true" /></td></tr>
        <tr><td>服务日期</td><td><asp:TextBox ID="txtServerIDate" runat="server" ReadOnly="true" /></td></tr>
        <tr><td>服务说明</td><td><asp:TextBox ID="txtBeizhu" runat="server" ReadOnly="true" TextMode="MultiLine" /></td></tr>
    </table>
    <input type="button" value="返回" onclick="history.back()" />
</form>
</body>
</html>

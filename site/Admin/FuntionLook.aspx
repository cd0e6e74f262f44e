<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_FuntionLook" %>
<%@ Register Src="~/PagePath.ascx" TagName="PagePath" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>查看功能需求</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:PagePath ID="PagePath1" runat="server" />
    <table>
        <tr><td>需求说明</td><td><asp:TextBox ID="txtBeizhu" runat="server" ReadOnly="true" /></td></tr>
        <tr><td>需求文档</td><td><div><asp:Literal ID="litContnt" runat="server" /></div></td></tr>
        <tr><td>附件</td><td>
            <asp:Repeater ID="rptAccessory" runat="server">
                <ItemTemplate><div><a href="<%# ResolveUrl("~/ProjectAccessory/" + Eval("SaveFileName")) %>"><%# Eval("FileName") %></a></div></ItemTemplate>
            </asp:Repeater>
        </td></tr>
    </table>
    <asp:Button ID="btnback" runat="server" Text="返回" OnClick="btnback_Click" Visible="false" />
</form>
</body>
</html>

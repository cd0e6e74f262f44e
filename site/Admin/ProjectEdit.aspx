<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_ProjectEdit" %>
<%@ Register Src="~/PagePath.ascx" TagName="PagePath" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>编辑项目</title>
    <script type="text/javascript" src="../js/common.js"></script>
    <script type="text/javascript" src="../js/project.js"></script>
</head>
<body>
<form id="form1" runat="server">
    <uc:PagePath ID="PagePath1" runat="server" />
    <table>
        <tr><td>客户</td><td><asp:DropDownList ID="ddlSelectCust" runat="server" /></td></tr>
        <tr><td>项目名称</td><td><asp:TextBox ID="txtPName" runat="server" /></td></tr>
        <tr><td>项目金额</td><td><asp:TextBox ID="txtAmount" runat="server" /></td></tr>
        <tr><td>产品类别</td><td><asp:DropDownList ID="ddlPClass" runat="server" /></td></tr>
        <tr><td>开始日期</td><td><asp:TextBox ID="txtbeginDate" runat="server" CssClass="date" /></td></tr>
        <tr><td>结束日期</td><td><asp:TextBox ID="txtendDate" runat="server" CssClass="date" /></td></tr>
        <tr><td>联系人</td><td><asp:TextBox ID="txtLinkMan" runat="server" /> 职位 <asp:TextBox ID="txtLinkManPost" runat="server" /></td></tr>
        <tr><td>配套设备</td><td><asp:TextBox ID="txtOthers" runat="server" /></td></tr>
        <tr><td>返点预算</td><td><asp:TextBox ID="txtRebateBudget" runat="server" /></td></tr>
        <tr><td>备注</td><td><asp:TextBox ID="txtBeizhu" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><td>销售人员</td><td>
            <asp:ListBox ID="listSales" runat="server" SelectionMode="Multiple" Rows="5" style="min-width:8em" />
            <input type="button" value="&gt;&gt;" onclick="moveItems('listSales', 'listSelectSalas', 'listSelectSalas', 'hfSelectSales')" />
            <input type="button" value="&lt;&lt;" onclick="moveItems('listSelectSalas', 'listSales', 'listSelectSalas', 'hfSelectSales')" />
            <asp:ListBox ID="listSelectSalas" runat="server" SelectionMode="Multiple" Rows="5" style="min-width:8em" />
            <asp:HiddenField ID="hfSelectSales" runat="server" Value="0" />
        </td></tr>
        <tr><td>开发人员</td><td>
            <asp:ListBox ID="listProgrmmer" runat="server" SelectionMode="Multiple" Rows="5" style="min-width:8em" />
            <input type="button" value="&gt;&gt;" onclick="moveItems('listProgrmmer', 'listSelectProgrmmes', 'listSelectProgrmmes', 'hfSelectProgrammes')" />
            <input type="button" value="&lt;&lt;" onclick="moveItems('listSelectProgrmmes', 'listProgrmmer', 'listSelectProgrmmes', 'hfSelectProgrammes')" />
            <asp:ListBox ID="listSelectProgrmmes" runat="server" SelectionMode="Multiple" Rows="5" style="min-width:8em" />
            <asp:HiddenField ID="hfSelectProgrammes" runat="server" Value="0" />
        </td></tr>
    </table>
    <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" OnClientClick="return clearLists();" />
    <asp:Button ID="btnback" runat="server" Text="返回" OnClick="btnback_Click" Visible="false" />
</form>
</body>
</html>

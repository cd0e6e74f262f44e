<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_IntentionsProject" %>
<%@ Register Src="~/PagePath.ascx" TagName="PagePath" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>新增意向项目</title>
    <script type="text/javascript" src="../js/jquery.js"></script>
    <script type="text/javascript" src="../js/common.js"></script>
    <script type="text/javascript" src="../js/intention.js"></script>
</head>
<body>
<form id="form1" runat="server">
    <uc:PagePath ID="PagePath1" runat="server" />
    <asp:HiddenField ID="hfIsInsetCust" runat="server" Value="0" />
    <table>
        <tr><td>客户</td><td>
            <label><input type="radio" name="custMode" checked="checked" onclick="setCustMode(false)" />选择客户</label>
            <asp:DropDownList ID="ddlSelectCust" runat="server" />
            <label><input type="radio" name="custMode" onclick="setCustMode(true)" />新客户</label>
        </td></tr>
        <tbody id="NewCustPanel" style="display:none">
        <tr><td>客户名称</td><td><asp:TextBox ID="txtCustName" runat="server" /></td></tr>
        <tr><td>电话</td><td><asp:TextBox ID="txtCustPhone" runat="server" /></td></tr>
        <tr><td>网址</td><td><asp:TextBox ID="txtCustUrl" runat="server" /></td></tr>
        <tr><td>地址</td><td><asp:TextBox ID="txtCustAddress" runat="server" /></td></tr>
        <tr><td>EMAIL</td><td><asp:TextBox ID="txtCustEMAIL" runat="server" /></td></tr>
        <tr><td>QQ</td><td><asp:TextBox ID="txtCustQQ" runat="server" /></td></tr>
        </tbody>
        <tr><td>项目名称</td><td><asp:TextBox ID="txtPName" runat="server" /></td></tr>
        <tr><td>预算金额</td><td><asp:TextBox ID="txtAmount" runat="server" /></td></tr>
        <tr><td>产品类别</td><td><asp:DropDownList ID="ddlPClass" runat="server" /></td></tr>
        <tr><td>销售线索</td><td><asp:DropDownList ID="ddlSaleLeads" runat="server" /></td></tr>
        <tr><td>联系人</td><td><asp:TextBox ID="txtLinkMan" runat="server" /></td></tr>
        <tr><td>联系人职务</td><td><asp:TextBox ID="txtLinkManPost" runat="server" /></td></tr>
        <tr><td>其他</td><td><asp:TextBox ID="txtOthers" runat="server" /></td></tr>
        <tr><td>备注</td><td><asp:TextBox ID="txtBeizhu" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><td>跟单人</td><td><asp:TextBox ID="txtOrderSupervisor" runat="server" />
            <input type="button" value="填写" onclick="pickSupervisor()" /></td></tr>
        <tr><td>跟单说明</td><td><asp:TextBox ID="txtOSbz" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    <asp:Button ID="btnBack" runat="server" Text="返回" Visible="false" OnClick="btnback_Click" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_ProjectNew" %>
<%@ Register Assembly="FredCK.FCKeditorV2" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<%@ Register Src="~/PagePath.ascx" TagName="PagePath" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>新增项目</title>
    <script type="text/javascript" src="../js/common.js"></script>
    <script type="text/javascript" src="../js/project.js"></script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
    <uc:PagePath ID="PagePath1" runat="server" />
    <table>
        <tr><td>客户</td><td>
            <label><input type="radio" name="custMode" checked="checked" onclick="setCustMode(false)" />已有客户</label>
            <label><input type="radio" name="custMode" onclick="setCustMode(true)" />新客户</label>
            <asp:HiddenField ID="hfIsInsetCust" runat="server" Value="0" />
            <asp:DropDownList ID="ddlSelectCust" runat="server" />
            <div id="NewCustPanel" style="display:none">
                名称 <asp:TextBox ID="txtCustName" runat="server" />
                电话 <asp:TextBox ID="txtCustPhone" runat="server" />
                QQ <asp:TextBox ID="txtCustQQ" runat="server" /><br />
                网址 <asp:TextBox ID="txtCustUrl" runat="server" />
                地址 <asp:TextBox ID="txtCustAddress" runat="server" />
                EMAIL <asp:TextBox ID="txtCustEMAIL" runat="server" />
            </div>
        </td></tr>
        <tr><td>项目名称</td><td><asp:TextBox ID="txtPName" runat="server" /></td></tr>
        <tr><td>项目金额</td><td><asp:TextBox ID="txtAmount" runat="server" /></td></tr>
        <tr><td>产品类别</td><td><asp:DropDownList ID="ddlPClass" runat="server" /></td></tr>
        <tr><td>开始日期</td><td><asp:TextBox ID="txtbeginDate" runat="server" CssClass="date" /></td></tr>
        <tr><td>结束日期</td><td><asp:TextBox ID="txtendDate" runat="server" CssClass="date" /></td></tr>
        <tr><td>联系人</td><td><asp:TextBox ID="txtLinkMan" runat="server" /> 职位 <asp:TextBox ID="txtLinkManPost" runat="server" /></td></tr>
        <tr><td>配套设备</td><td><asp:TextBox ID="txtOthers" runat="server" /></td></tr>
        <tr><td>返点预算</td><td><asp:TextBox ID="txtRebateBudget" runat="server" Text="0" /></td></tr>
        <tr><td>备注</td><td><asp:TextBox ID="txtBeizhu" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><td>维护日期</td><td><asp:TextBox ID="txtServiceDate" runat="server" CssClass="date" />
            维护说明 <asp:TextBox ID="txtServiseBz" runat="server" /></td></tr>
        <tr><td>定金</td><td><asp:TextBox ID="txtPayment" runat="server" /></td></tr>
        <tr><td>销售人员</td><td>
            <asp:ListBox ID="listSales" runat="server" SelectionMode="Multiple" Rows="5" style="min-width:8em" />
            <input type="button" value="&gt;&gt;" onclick="moveItems('listSales', 'listSelectSales', 'listSelectSales', 'hfSelectSales')" />
            <input type="button" value="&lt;&lt;" onclick="moveItems('listSelectSales', 'listSales', 'listSelectSales', 'hfSelectSales')" />
            <select id="listSelectSales" multiple="multiple" size="5" style="min-width:8em"></select>
            <asp:HiddenField ID="hfSelectSales" runat="server" />
        </td></tr>
        <tr><td>开发人员</td><td>
            <asp:ListBox ID="listProgrmmer" runat="server" SelectionMode="Multiple" Rows="5" style="min-width:8em" />
            <input type="button" value="&gt;&gt;" onclick="moveItems('listProgrmmer', 'listSelectProgrammes', 'listSelectProgrammes', 'hfSelectProgrammes')" />
            <input type="button" value="&lt;&lt;" onclick="moveItems('listSelectProgrammes', 'listProgrmmer', 'listSelectProgrammes', 'hfSelectProgrammes')" />
            <select id="listSelectProgrammes" multiple="multiple" size="5" style="min-width:8em"></select>
            <asp:HiddenField ID="hfSelectProgrammes" runat="server" />
        </td></tr>
        <tr><td>需求文档</td><td><FCKeditorV2:FCKeditor ID="fckEidter" runat="server" /></td></tr>
        <tr><td>附件</td><td><div id="files"><input type="file" name="file1" /></div>
            <input type="button" value="再加一个附件" onclick="addFile('files')" /></td></tr>
    </table>
    <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" OnClientClick="return checkProject();" />
</form>
</body>
</html>

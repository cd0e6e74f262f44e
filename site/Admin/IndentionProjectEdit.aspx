<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_IndentionProjectEdit" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>编辑意向项目</title>
    <script type="text/javascript" src="../js/jquery.js"></script>
    <script type="text/javascript" src="../js/intention.js"></script>
</head>
<body>
<form id="form1" runat="server">
    <asp:HiddenField ID="hfIsInsetCust" runat="server" Value="0" />
    <table>
        <tr><td>客户</td><td><asp:DropDownList ID="ddlSelectCust" runat="server" /></td></tr>
        <tr><td>项目名称</td><td><asp:TextBox ID="txtPName" runat="server" /></td></tr>
        <tr><td>预算金额</td><td><asp:TextBox ID="txtAmount" runat="server" /></td></tr>
        <tr><td>产品类别</td><td><asp:DropDownList ID="ddlPClass" runat="server" /></td></tr>
        <tr><td>销售线索</td><td><asp:DropDownList ID="ddlSaleLeads" runat="server" /></td></tr>
        <tr><td>联系人</td><td><asp:TextBox ID="txtLinkMan" runat="server" /></td></tr>
        <tr><td>联系人职务</td><td><asp:TextBox ID="txtLinkManPost" runat="server" /></td></tr>
        <tr><td>其他</td><td><asp:TextBox ID="txtOthers" runat="server" /></td></tr>
        <tr><td>备注</td><td><asp:TextBox ID="txtBeizhu" runat="server" TextMode="MultiLine" /></td></tr>
    </table>
    <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    <asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnback_Click" />
    <h4>跟单人</h4>
    <asp:GridView ID="OrderSuperView" runat="server" AutoGenerateColumns="false" DataKeyNames="CID">
        <Columns>
            <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CBSelect" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="OrderSupervisor" HeaderText="跟单人" />
            <asp:BoundField DataField="Beizhu" HeaderText="说明" />
            <asp:TemplateField><ItemTemplate><a href="#" data-cid='<%# Eval("CID") %>' onclick="return editRow(this, 'hfCurrentEditID', ['txtOrderSupervisor', 'txtOSbz'])">编辑</a></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnDeleteSBAll" runat="server" Text="删除所选" OnClick="btnDeleteSBAll_Click" />
    <webdiyer:AspNetPager ID="PagerButtom" runat="server" OnPageChanged="Pager_PageChanged" />
    <asp:HiddenField ID="hfCurrentEditID" runat="server" Value="-1" />
    跟单人 <asp:TextBox ID="txtOrderSupervisor" runat="server" /> <input type="button" value="填写" onclick="pickSupervisor()" />
    说明 <asp:TextBox ID="txtOSbz" runat="server" />
    <asp:Button ID="btnOSSave" runat="server" Text="保存跟单人" OnClick="btnOSSave_Click" />
    <input type="button" value="新跟单人" onclick="$('#hfCurrentEditID').val('-1'); $('#txtOrderSupervisor,#txtOSbz').val('');" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Set_SalesLeads" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>销售机会</title>
    <script src="../../js/jquery.js"></script>
    <script src="../../js/set.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <h3>销售机会</h3>
    <p>
        名称：<asp:TextBox ID="txtType" runat="server" MaxLength="50" />
        规模：<asp:TextBox ID="txtScale" runat="server" MaxLength="50" />
        <asp:Button ID="btnSubmit" runat="server" Text="添加" OnClick="btnSubmit_Click" OnClientClick="return notEmpty('txtType');" />
    </p>
    <asp:GridView ID="tableView" runat="server" AutoGenerateColumns="false" DataKeyNames="CID"
        OnRowDataBound="tableView_RowDataBound" EmptyDataText="没有记录">
        <Columns>
            <asp:TemplateField HeaderText="选择"><ItemTemplate><asp:CheckBox ID="CBSelect" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="CID" HeaderText="编号" />
            <asp:BoundField DataField="Type" HeaderText="名称" />
                <asp:BoundField DataField="Scale" HeaderText="规模" />
            <asp:TemplateField HeaderText="编辑"><ItemTemplate><asp:Literal ID="litEdit" runat="server" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="PagerButtom" runat="server" OnPageChanged="Pager_PageChanged" />
    <p><asp:Button ID="btnDSelect" runat="server" Text="删除所选" OnClick="btnDeleteSelectAll_Click" OnClientClick="return confirm('确定删除所选的记录吗？');" /></p>
    <div id="EditPanel" style="display:none">
        名称：<asp:TextBox ID="txtEditType" runat="server" MaxLength="50" />
        规模：<asp:TextBox ID="txtEditSales" runat="server" MaxLength="50" />
        <asp:HiddenField ID="hfCurrentID" runat="server" />
        <asp:Button ID="btnEditSubmit" runat="server" Text="保存" OnClick="btnEditSubmit_Click" OnClientClick="return notEmpty('txtEditType') &amp;&amp; notEmpty('txtEditSales', '请输入规模！');" />
        <input type="button" value="取消" onclick="hidePanel($('#EditPanel'))" />
    </div>
    </form>
</body>
</html>

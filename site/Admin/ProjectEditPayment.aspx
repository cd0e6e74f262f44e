<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_ProjectEditPayment" %>
<%@ Register Src="~/PagePath.ascx" TagName="PagePath" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>项目付款记录</title>
    <script type="text/javascript" src="../js/project.js"></script>
</head>
<body>
<form id="form1" runat="server">
    <uc:PagePath ID="PagePath1" runat="server" />
    <asp:GridView ID="TableView" runat="server" AutoGenerateColumns="false" DataKeyNames="CID" ShowFooter="true" OnRowDataBound="TableView_RowDataBound" EmptyDataText="没有付款记录">
        <Columns>
            <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CBSelect" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="IDate" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="Payment" HeaderText="金额" />
            <asp:BoundField DataField="Beizhu" HeaderText="备注" />
            <asp:TemplateField HeaderText="编辑">
                <ItemTemplate><a href="#" data-bz="<%# HttpUtility.HtmlAttributeEncode(Convert.ToString(Eval("Beizhu"))) %>" onclick="setEditPayment(this, <%# Eval("CID") %>, '<%# Eval("Payment") %>');return false;">编辑</a></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnDeleteAll" runat="server" Text="删除所选" OnClick="btnDeleteAll_Click" OnClientClick="return confirm('删除所选付款？');" />
    <asp:Button ID="btnback" runat="server" Text="返回" OnClick="btnback_Click" />
    <div id="EditPanel" style="display:none">
        <asp:HiddenField ID="hfEditID" runat="server" />
        金额 <asp:TextBox ID="txtAmount" runat="server" />
        备注 <asp:TextBox ID="txtBeizhu" runat="server" />
        <asp:Button ID="btnQuery" runat="server" Text="保存" OnClick="btnQuery_Click" />
    </div>
</form>
</body>
</html>

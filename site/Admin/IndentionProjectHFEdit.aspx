<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_IndentionProjectHFEdit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>回访记录</title>
    <script type="text/javascript" src="../js/jquery.js"></script>
    <script type="text/javascript" src="../js/common.js"></script>
    <script type="text/javascript" src="../js/intention.js"></script>
</head>
<body>
<form id="Myform" runat="server">
    <asp:GridView ID="TableView" runat="server" AutoGenerateColumns="false" DataKeyNames="CID">
        <Columns>
            <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CBSelect" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="IDate" HeaderText="回访日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="Beizhu" HeaderText="备注" />
            <asp:TemplateField><ItemTemplate><a href="#" data-cid='<%# Eval("CID") %>' onclick="return editRow(this, 'hfEditID', ['txtIDate', 'txtBeizhu'])">编辑</a></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnPTestAll" runat="server" Text="删除所选" OnClick="btnDeleteAll_Click" />
    <asp:HiddenField ID="hfEditID" runat="server" />
    <table>
        <tr><td>回访日期</td><td><asp:TextBox ID="txtIDate" runat="server" CssClass="date" /></td></tr>
        <tr><td>备注</td><td><asp:TextBox ID="txtBeizhu" runat="server" TextMode="MultiLine" /></td></tr>
    </table>
    <asp:Button ID="btnSubmit" runat="server" Text="保存修改" OnClick="btnQuery_Click" />
    <asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnback_Click" />
</form>
</body>
</html>

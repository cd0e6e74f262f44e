<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_FunctionCodeList" %>
<%@ Register Src="~/PagePath.ascx" TagName="PagePath" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>需求代码包</title>
    <script type="text/javascript" src="../js/project.js"></script>
</head>
<body>
<form id="Myform" runat="server">
    <uc:PagePath ID="PagePath1" runat="server" />
    <asp:GridView ID="TableView" runat="server" AutoGenerateColumns="false" DataKeyNames="CID" EmptyDataText="还没有上传代码">
        <Columns>
            <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CBSelect" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="代码包">
                <ItemTemplate><a href="<%# ResolveUrl("~/ProjectCode/" + Eval("FileName")) %>"><%# Eval("FileName") %></a></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Beizhu" HeaderText="备注" />
            <asp:BoundField DataField="IDate" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:TemplateField HeaderText="替换">
                <ItemTemplate><a href="#" onclick="setRep(<%# Eval("CID") %>);return false;">替换</a></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnPTestAll" runat="server" Text="删除所选" OnClick="btnDeleteAll_Click" OnClientClick="return confirm('删除所选代码包？');" />
    <asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnback_Click" />
    <div id="RepPanel" style="display:none">
        <asp:HiddenField ID="hfEditID" runat="server" />
        新的代码包(.zip/.rar) <asp:FileUpload ID="FileUpload" runat="server" />
        <asp:Button ID="btnRep" runat="server" Text="替换" OnClick="btnRep_Click" />
    </div>
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_IntentionsProjectList" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<%@ Register Src="~/PagePath.ascx" TagName="PagePath" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>意向项目</title>
    <script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
<form id="form1" runat="server">
    <uc:PagePath ID="PagePath1" runat="server" />
    <script type="text/javascript">listWhere = '<%= HttpUtility.JavaScriptStringEncode(Convert.ToString(ViewState["PName"])) %>'; listPage = <%= PagerButtom.CurrentPageIndex %>;</script>
    项目名称 <asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" />
    <asp:Button ID="btnShowAll" runat="server" Text="显示全部" OnClick="btnShowAll_Click" />
    <asp:Literal ID="litNew" runat="server" />
    <asp:GridView ID="TableView" runat="server" AutoGenerateColumns="false" DataKeyNames="CID" OnRowDataBound="TableView_RowDataBound">
        <Columns>
            <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CBSelect" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="PName" HeaderText="项目名称" />
            <asp:BoundField DataField="ICustID" HeaderText="客户" />
            <asp:BoundField DataField="PClass" HeaderText="产品类别" />
            <asp:BoundField DataField="budgetAmount" HeaderText="预算金额" />
            <asp:BoundField DataField="LinkMan" HeaderText="联系人" />
            <asp:BoundField DataField="SalesLeads" HeaderText="销售线索" />
            <asp:BoundField DataField="HFCount" HeaderText="回访次数" />
            <asp:BoundField DataField="LastHFDate" HeaderText="最近回访" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:TemplateField HeaderText="编辑"><ItemTemplate><asp:Literal ID="litEdit" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="回访录入"><ItemTemplate><asp:Literal ID="litHF" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="回访记录"><ItemTemplate><asp:Literal ID="litHFEdit" runat="server" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnPTestAll" runat="server" Text="删除所选" OnClick="btnPTestAll_Click" />
    <webdiyer:AspNetPager ID="PagerButtom" runat="server" OnPageChanged="Pager_PageChanged" />
</form>
</body>
</html>

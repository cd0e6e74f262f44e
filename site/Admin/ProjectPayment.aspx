<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_ProjectPayment" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<%@ Register Src="~/PagePath.ascx" TagName="PagePath" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>未付全款的项目</title>
    <script type="text/javascript" src="../js/common.js"></script>
    <script type="text/javascript" src="../js/project.js"></script>
</head>
<body>
<form id="form1" runat="server">
    <uc:PagePath ID="PagePath1" runat="server" />
    <asp:Button ID="btnShowAll" runat="server" Text="显示全部" OnClick="btnShowAll_Click" />
    <asp:GridView ID="TableView" runat="server" AutoGenerateColumns="false" DataKeyNames="CID" EmptyDataText="没有未付全款的项目">
        <Columns>
            <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CBSelect" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="PName" HeaderText="项目名称" />
            <asp:BoundField DataField="CustID" HeaderText="客户" />
            <asp:BoundField DataField="PClass" HeaderText="产品类别" />
            <asp:BoundField DataField="beginDate" HeaderText="开始日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="endDate" HeaderText="结束日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="Amount" HeaderText="金额" />
            <asp:BoundField DataField="SumPayment" HeaderText="已付款" />
            <asp:TemplateField HeaderText="付款">
                <ItemTemplate>
                    <a href="#" data-name="<%# HttpUtility.HtmlAttributeEncode(Convert.ToString(Eval("PName"))) %>" onclick="setPayment(this, <%# Eval("CID") %>);return false;">录入</a>
                    <a href="ProjectEditPayment.aspx?cid=<%# Eval("CID") %>&amp;where=&amp;pageindex=<%# PagerButtom.CurrentPageIndex %>&amp;s=payment">编辑</a>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnPTestAll" runat="server" Text="删除所选" OnClick="btnPTestAll_Click" OnClientClick="return confirm('删除所选项目？');" />
    <webdiyer:AspNetPager ID="PagerButtom" runat="server" OnPageChanged="Pager_PageChanged" />
    <div id="PaymentPanel" style="display:none">
        项目 <b id="litPName"></b><asp:HiddenField ID="hfPaymentID" runat="server" /><br />
        金额 <asp:TextBox ID="txtPayment" runat="server" />
        日期 <asp:TextBox ID="txtIDate" runat="server" CssClass="date" />
        备注 <asp:TextBox ID="txtBeizhu" runat="server" />
        <asp:Button ID="btnSubPayment" runat="server" Text="录入付款" OnClick="btnSubPayment_Click" />
    </div>
</form>
</body>
</html>

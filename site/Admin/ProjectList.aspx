<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_ProjectList" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<%@ Register Src="~/PagePath.ascx" TagName="PagePath" TagPrefix="uc" %>
<script runat="server">
    // A requirement's page, with the way back to this list.
    protected string FunUrl(string page, object fid)
    {
        return page + "?cid=" + fid + "&where=" + Server.UrlEncode(Convert.ToString(ViewState["PName"])) + "&pageindex=" + PagerButtom.CurrentPageIndex + "&s=l";
    }
</script>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>项目列表</title>
    <script type="text/javascript" src="../js/common.js"></script>
    <script type="text/javascript" src="../js/project.js"></script>
</head>
<body>
<form id="form1" runat="server">
    <uc:PagePath ID="PagePath1" runat="server" />
    <script type="text/javascript">listWhere = '<%= HttpUtility.JavaScriptStringEncode(Convert.ToString(ViewState["PName"])) %>'; listPage = <%= PagerButtom.CurrentPageIndex %>;</script>
    项目名称 <asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" />
    <asp:Button ID="btnShowAll" runat="server" Text="显示全部" OnClick="btnShowAll_Click" />
    <asp:CheckBox ID="cbComplete" runat="server" Text="已审核确认的项目" AutoPostBack="true" OnCheckedChanged="cbComplete_CheckedChanged" />
    <asp:Literal ID="litNew" runat="server" />
    <asp:GridView ID="TableView" runat="server" AutoGenerateColumns="false" DataKeyNames="CID" ShowFooter="true" OnRowDataBound="TableView_RowDataBound" EmptyDataText="没有项目">
        <Columns>
            <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CBSelect" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="PName" HeaderText="项目名称" />
            <asp:BoundField DataField="CustID" HeaderText="客户" />
            <asp:BoundField DataField="PClass" HeaderText="产品类别" />
            <asp:BoundField DataField="beginDate" HeaderText="开始日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="endDate" HeaderText="结束日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="Amount" HeaderText="金额" />
            <asp:BoundField DataField="SumPayment" HeaderText="已付款" />
            <asp:TemplateField HeaderText="状态"><ItemTemplate><%# SetState(Eval("VerifyComplete")) %></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="LinkMan" HeaderText="联系人" />
            <asp:BoundField DataField="LinkManPost" HeaderText="职位" />
            <asp:BoundField DataField="RebateBudget" HeaderText="返点预算" />
            <asp:TemplateField HeaderText="编辑"><ItemTemplate><asp:Literal ID="litEdit" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="新需求"><ItemTemplate><asp:Literal ID="litNewFunction" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="需求">
                <ItemTemplate>
                    <asp:Literal ID="litFunList" runat="server" />
                    <div id="fun<%# Eval("CID") %>" style="display:none">
                    <asp:Repeater ID="rptFunction" runat="server" DataSource='<%# new DataOper.FunctionDemand().SelectProjectFunction(Eval("CID")) %>'>
                        <ItemTemplate>
                        <div><%# Eval("Beizhu") %> (<%# Eval("Progress") %>%)
                            <a href="<%# FunUrl("FuntionLook.aspx", Eval("CID")) %>">查看</a>
                            <a href="<%# FunUrl("FunctionEdit.aspx", Eval("CID")) %>">编辑</a>
                            <a href="<%# FunUrl("FunctionCodeList.aspx", Eval("CID")) %>">代码</a>
                            <a href="<%# FunUrl("FunctionProgress.aspx", Eval("CID")) %>">进度</a></div>
                        </ItemTemplate>
                    </asp:Repeater>
                    </div>
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="付款"><ItemTemplate><asp:Literal ID="litPaymentEdit" runat="server" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnPTestAll" runat="server" Text="删除所选" OnClick="btnPTestAll_Click" OnClientClick="return confirm('删除所选项目？');" />
    <webdiyer:AspNetPager ID="PagerButtom" runat="server" OnPageChanged="Pager_PageChanged" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_ProjectNotComplete" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<%@ Register Src="~/PagePath.ascx" TagName="PagePath" TagPrefix="uc" %>
<script runat="server">
    // A requirement's page, with the way back to this list.
    protected string FunUrl(string page, object fid)
    {
        return page + "?cid=" + fid + "&where=&pageindex=" + PagerButtom.CurrentPageIndex + "&s=nc";
    }
</script>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>未完成的项目</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:PagePath ID="PagePath1" runat="server" />
    <asp:GridView ID="TableView" runat="server" AutoGenerateColumns="false" DataKeyNames="CID" EmptyDataText="没有项目">
        <Columns>
            <asp:BoundField DataField="PName" HeaderText="项目名称" />
            <asp:BoundField DataField="CustID" HeaderText="客户" />
            <asp:BoundField DataField="PClass" HeaderText="产品类别" />
            <asp:BoundField DataField="beginDate" HeaderText="开始日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="endDate" HeaderText="结束日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="Amount" HeaderText="金额" />
            <asp:BoundField DataField="SumPayment" HeaderText="已付款" />
            <asp:TemplateField HeaderText="需求">
                <ItemTemplate>
                    <asp:Repeater ID="rptFunction" runat="server" DataSource='<%# new DataOper.FunctionDemand().SelectProjectFunction(Eval("CID")) %>'>
                        <ItemTemplate>
                        <div><%# Eval("Beizhu") %> (<%# Eval("Progress") %>%)
                            <a href="<%# FunUrl("FuntionLook.aspx", Eval("CID")) %>">查看</a>
                            <a href="<%# FunUrl("FunctionEdit.aspx", Eval("CID")) %>">编辑</a>
                            <a href="<%# FunUrl("FunctionCodeList.aspx", Eval("CID")) %>">代码</a>
                            <a href="<%# FunUrl("FunctionProgress.aspx", Eval("CID")) %>">进度</a></div>
                        </ItemTemplate>
                    </asp:Repeater>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="PagerButtom" runat="server" OnPageChanged="Pager_PageChanged" />
</form>
</body>
</html>

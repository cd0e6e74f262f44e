<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_CustomerList" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>客户列表</title>
    <script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:DropDownList ID="ddlQueryClass" runat="server">
                <asp:ListItem Value="1">QQ</asp:ListItem>
                <asp:ListItem Value="2">旺旺</asp:ListItem>
                <asp:ListItem Value="3" Selected="True">客户名</asp:ListItem>
            </asp:DropDownList>
            <asp:TextBox ID="txtQuery" runat="server" />
            <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" />
            <asp:Button ID="btnShowAll" runat="server" Text="显示全部" OnClick="btnShowAll_Click" />
            <asp:Literal ID="litNew" runat="server" />
        </div>
        <asp:GridView ID="TableView" runat="server" AutoGenerateColumns="false" DataKeyNames="CID"
            OnRowDataBound="TableView_RowDataBound" EmptyDataText="没有客户信息">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="CBSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CustName" HeaderText="客户名" />
                <asp:BoundField DataField="LinkMan" HeaderText="联系人" />
                <asp:BoundField DataField="LinkManPhone" HeaderText="联系人电话" />
                <asp:BoundField DataField="CustPhone" HeaderText="电话" />
                <asp:BoundField DataField="CustQQ" HeaderText="QQ" />
                <asp:BoundField DataField="CustWW" HeaderText="旺旺" />
                <asp:TemplateField HeaderText="联系">
                    <ItemTemplate><asp:Literal ID="litQQ" runat="server" /><asp:Literal ID="litWW" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="网址">
                    <ItemTemplate><asp:Literal ID="litUrl" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="邮件">
                    <ItemTemplate><asp:Literal ID="litEmail" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CustClass" HeaderText="类型" />
                <asp:BoundField DataField="CustGrade" HeaderText="评级" />
                <asp:BoundField DataField="CustIndustry" HeaderText="行业" />
                <asp:BoundField DataField="CustSourse" HeaderText="来源" />
                <asp:BoundField DataField="Sales" HeaderText="销售" />
                <asp:BoundField DataField="City" HeaderText="城市" />
                <asp:BoundField DataField="IDate" HeaderText="录入日期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:Literal ID="litCustEdit" runat="server" />
                        <asp:Literal ID="litProjectNew" runat="server" />
                        <asp:Literal ID="ListIntenProjectNew" runat="server" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            <asp:Button ID="btnPTestAll" runat="server" Text="删除所选" OnClick="btnPTestAll_Click"
                OnClientClick="return confirm('确定删除所选客户？');" />
            <webdiyer:AspNetPager ID="PagerButtom" runat="server" PageSize="15" OnPageChanged="Pager_PageChanged" />
        </div>
        <script type="text/javascript">
            var where = '<%= HttpUtility.JavaScriptStringEncode(Convert.ToString(ViewState["where"])) %>';
            listWhere = where; listPage = <%= PagerButtom.CurrentPageIndex %>;
        </script>
    </form>
</body>
</html>

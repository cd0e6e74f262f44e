<%@ Page Language="C#" AutoEventWireup="true" Inherits="Emp_NotCompleteProject" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<%@ Register Src="~/PagePath.ascx" TagName="PagePath" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>未完成的项目</title>
    <script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
<form id="Myform" runat="server">
    <uc:PagePath ID="PagePath1" runat="server" />
    <script type="text/javascript">listWhere = '<%= HttpUtility.JavaScriptStringEncode(Convert.ToString(ViewState["PName"])) %>'; listPage = <%= PagerButtom.CurrentPageIndex %>;</script>
    项目名称 <asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" />
    <asp:Button ID="btnShowAll" runat="server" Text="显示全部" OnClick="btnShowAll_Click" />
    <asp:GridView ID="TableView" runat="server" AutoGenerateColumns="false" DataKeyNames="CID">
        <Columns>
            <asp:BoundField DataField="PName" HeaderText="项目名称" />
            <asp:BoundField DataField="PClass" HeaderText="产品类别" />
            <asp:BoundField DataField="beginDate" HeaderText="开始日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="endDate" HeaderText="结束日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="beizhu" HeaderText="备注" />
            <asp:TemplateField HeaderText="功能需求">
                <ItemTemplate>
                    <table>
                    <asp:Repeater ID="rptFunction" runat="server" DataSource='<%# new DataOper.FunctionDemand().SelectProjectFunction(Eval("CID")) %>'>
                        <ItemTemplate>
                        <tr><td><%# Eval("Beizhu") %></td><td><%# Eval("Progress") %>%</td>
                            <td><a href="#" onclick="return locationUrl('../Admin/FuntionLook.aspx', <%# Eval("CID") %>, 's=p')">查看</a></td>
                            <td><a href="#" onclick="return locationUrl('CodeUp.aspx', <%# Eval("CID") %>)">上传代码</a></td>
                            <td><a href="#" onclick="return locationUrl('ProgressNew.aspx', <%# Eval("CID") %>)">进度</a></td></tr>
                        </ItemTemplate>
                    </asp:Repeater>
                    </table>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="PagerButtom" runat="server" OnPageChanged="Pager_PageChanged" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_EmplyeeList" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>人员列表</title>
</head>
<body>
    <form id="Myform" runat="server">
        <div>
            姓名：<asp:TextBox ID="txtQuery" runat="server" />
            <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" />
            <asp:Button ID="btnShowAll" runat="server" Text="显示全部" OnClick="btnShowAll_Click" />
            <asp:Literal ID="litNew" runat="server" />
        </div>
        <asp:GridView ID="TableView" runat="server" AutoGenerateColumns="false" DataKeyNames="EID"
            OnRowDataBound="TableView_RowDataBound" EmptyDataText="没有人员信息">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="CBSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Name" HeaderText="姓名" />
                <asp:BoundField DataField="Sex" HeaderText="性别" />
                <asp:TemplateField HeaderText="状态">
                    <ItemTemplate><%# bingState(Eval("State").ToString()) %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Dmt" HeaderText="部门" />
                <asp:BoundField DataField="Job" HeaderText="职位" />
                <asp:BoundField DataField="Ps" HeaderText="角色" />
                <asp:BoundField DataField="MPhones" HeaderText="手机" />
                <asp:TemplateField HeaderText="编辑">
                    <ItemTemplate><asp:Literal ID="litEdit" runat="server" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            <asp:Button ID="btnPTestAll" runat="server" Text="删除所选" OnClick="btnPTestAll_Click"
                OnClientClick="return confirm('确定删除所选人员？');" />
            <webdiyer:AspNetPager ID="PagerButtom" runat="server" PageSize="15" OnPageChanged="Pager_PageChanged" />
        </div>
    </form>
</body>
</html>

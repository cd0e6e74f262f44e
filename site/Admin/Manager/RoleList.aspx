<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Manager_RoleList" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>角色列表</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>角色列表</h3>
    <p><a href="AdminPurview.aspx">新增角色</a></p>
    <asp:GridView ID="TableView" runat="server" AutoGenerateColumns="false" DataKeyNames="CID" EmptyDataText="没有记录">
        <Columns>
            <asp:TemplateField HeaderText="选择"><ItemTemplate><asp:CheckBox ID="CBSelect" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="CID" HeaderText="编号" />
            <asp:BoundField DataField="RoleName" HeaderText="角色名称" />
            <asp:BoundField DataField="Beizhu" HeaderText="备注" />
            <asp:TemplateField HeaderText="编辑">
                <ItemTemplate><a href='AdminPurview.aspx?cid=<%# Eval("CID") %>&amp;pageindex=<%# PagerButtom.CurrentPageIndex %>'>编辑</a></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="PagerButtom" runat="server" OnPageChanged="Pager_PageChanged" />
    <p><asp:Button ID="btnPTestAll" runat="server" Text="删除所选" OnClick="btnPTestAll_Click" OnClientClick="return confirm('确定删除所选的角色吗？');" /></p>
    </form>
</body>
</html>

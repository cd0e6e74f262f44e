<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Adminlog" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>日志管理</title>
</head>
<body>
    <form id="Myform" runat="server">
    <h3>日志管理</h3>
    <p>
        登录IP：<asp:DropDownList ID="ddlIPNumber" runat="server" />
        管理员：<asp:DropDownList ID="ddlUserName" runat="server" />
        <asp:Button ID="btnLook" runat="server" Text="查询" OnClick="btnLook_Click" />
    </p>
    <p>
        删除 <asp:DropDownList ID="ddlIDate" runat="server" /> 以前的日志
        <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除所选时间以前的日志吗？');" />
        <asp:Button ID="btnDeleteAll" runat="server" Text="全部删除" OnClick="DeleteAll_Click" OnClientClick="return confirm('确定删除全部日志吗？');" />
    </p>
    <asp:GridView ID="view_log" runat="server" AutoGenerateColumns="false" DataKeyNames="CID" EmptyDataText="没有记录">
        <Columns>
            <asp:BoundField DataField="CID" HeaderText="编号" />
            <asp:BoundField DataField="UserName" HeaderText="操作人" />
            <asp:BoundField DataField="IDate" HeaderText="时间" DataFormatString="{0:yyyy-MM-dd HH:mm:ss}" />
            <asp:BoundField DataField="IPNumber" HeaderText="IP" />
            <asp:BoundField DataField="OperLog" HeaderText="操作" />
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="PagerButtom" runat="server" OnPageChanged="Pager_PageChanged" />
    </form>
</body>
</html>

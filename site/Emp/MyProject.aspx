<%@ Page Language="C#" AutoEventWireup="true" Inherits="Programmer_MyProject" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<%@ Register Src="~/PagePath.ascx" TagName="PagePath" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>我完成的项目</title>
</head>
<body>
<form id="Myform" runat="server">
    <uc:PagePath ID="PagePath1" runat="server" />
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
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="PagerButtom" runat="server" OnPageChanged="Pager_PageChanged" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_FunctionProgress" %>
<%@ Register Src="~/PagePath.ascx" TagName="PagePath" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>需求开发进度</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:PagePath ID="PagePath1" runat="server" />
    <asp:GridView ID="TableView" runat="server" AutoGenerateColumns="false" DataKeyNames="CID" EmptyDataText="还没有进度记录">
        <Columns>
            <asp:BoundField DataField="IDate" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="Progress" HeaderText="进度(%)" />
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnback" runat="server" Text="返回" OnClick="btnback_Click" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Programmer_ProgressNew" %>
<%@ Register Src="~/PagePath.ascx" TagName="PagePath" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>开发进度</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:PagePath ID="PagePath1" runat="server" />
    进度 (0–100) <asp:TextBox ID="txtProgress" runat="server" />%
    <asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" />
    <asp:Button ID="btnback" runat="server" Text="返回" OnClick="btnback_Click" />
    <asp:GridView ID="TableView" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="IDate" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="Progress" HeaderText="进度(%)" />
        </Columns>
    </asp:GridView>
</form>
</body>
</html>

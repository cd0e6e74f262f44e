<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_FunctionNew" %>
<%@ Register Assembly="FredCK.FCKeditorV2" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<%@ Register Src="~/PagePath.ascx" TagName="PagePath" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>新增功能需求</title>
    <script type="text/javascript" src="../js/common.js"></script>
    <script type="text/javascript" src="../js/project.js"></script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
    <uc:PagePath ID="PagePath1" runat="server" />
    <table>
        <tr><td>需求说明</td><td><asp:TextBox ID="txtBeizhu" runat="server" /></td></tr>
        <tr><td>日期</td><td><asp:TextBox ID="txtIDate" runat="server" CssClass="date" /></td></tr>
        <tr><td>需求文档</td><td><FCKeditorV2:FCKeditor ID="fckEidter" runat="server" /></td></tr>
        <tr><td>附件</td><td><div id="files"><asp:FileUpload ID="FileUpload" runat="server" /></div>
            <input type="button" value="再加一个附件" onclick="addFile('files')" /></td></tr>
    </table>
    <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    <asp:Button ID="btnSubmitBack" runat="server" Text="保存并返回" OnClick="btnSubmitBack_Click" />
    <asp:Button ID="btnback" runat="server" Text="返回" OnClick="btnback_Click" Visible="false" />
</form>
</body>
</html>

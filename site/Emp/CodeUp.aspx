<%@ Page Language="C#" AutoEventWireup="true" Inherits="Programmer_CodeUp" %>
<%@ Register Src="~/Loading.ascx" TagName="Loading" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>上传代码</title>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
    <uc:Loading ID="Loading1" runat="server" />
    <table>
        <tr><td>代码包 (.zip / .rar)</td><td><asp:FileUpload ID="FileUpload" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="FileUpload" ErrorMessage="请选择文件" EnableClientScript="false" /></td></tr>
        <tr><td>说明</td><td><asp:TextBox ID="txtBeizhu" runat="server" TextMode="MultiLine" /></td></tr>
    </table>
    <asp:Button ID="btnSubmit" runat="server" Text="上传" OnClick="btnSubmit_Click" OnClientClick="document.getElementById('loading').style.display='block';" />
    <asp:Button ID="btnback" runat="server" Text="返回" OnClick="btnback_Click" CausesValidation="false" />
</form>
</body>
</html>

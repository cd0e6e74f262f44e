<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_NewCustomerList" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>客户列表</title>
    <script type="text/javascript" src="../js/jquery.js"></script>
    <script type="text/javascript" src="../js/customer.js"></script>
</head>
<body>
    <div>
        <select id="qColumn"></select> <select id="qTerm"></select> <input id="qValue" type="text" />
        <input id="btnQuery" type="button" value="查询" /> <input id="btnAll" type="button" value="显示全部" />
        <input id="btnNew" type="button" value="新增客户" /> <input id="btnDelete" type="button" value="删除所选" />
    </div>
    <div id="editPanel" style="display: none; border: 1px solid #999; padding: 5px; margin: 5px 0;">
        <div class="fields"></div>
        <input id="btnSave" type="button" value="保存" /> <input id="btnCancel" type="button" value="取消" />
    </div>
    <div id="grid"></div>
    <div style="display: none;">
        <select id="opt_CustClass"><%= sbCustClass %></select>
        <select id="opt_CustGrade"><%= sbCustGrade %></select>
        <select id="opt_CustIndustry"><%= sbCustIndust %></select>
        <select id="opt_CustSourse"><%= sbCustSourse %></select>
        <select id="opt_Sales"><%= sbSales %></select>
    </div>
    <script type="text/javascript">
        $(function () { custGrid(<%= json %>); });
    </script>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="DH_PopupPanel" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>提醒</title>
    <script type="text/javascript" src="../js/jquery.js"></script>
    <script type="text/javascript" src="../js/intention.js"></script>
</head>
<body>
<form id="form1" runat="server">
    <ul id="tabs"><asp:Literal ID="litUl" runat="server" /></ul>
    <div id="TrueOfFalse" class="tab">
        <table><tr><th></th><th>未审核的项目</th><th>开始日期</th><th>结束日期</th></tr>
        <asp:Repeater ID="rptNotVerifyProject" runat="server"><ItemTemplate>
            <tr><td><input type="checkbox" id="CBSelect" runat="server" value='<%# Eval("CID") %>' /></td>
            <td><a href="../Admin/ProjectVerify.aspx"><%# Eval("PName") %></a></td>
            <td><%# FormatDate(Eval("beginDate").ToString()) %></td><td><%# FormatDate(Eval("endDate").ToString()) %></td></tr>
        </ItemTemplate></asp:Repeater></table>
    </div>
    <div id="SF_TS" class="tab">
        <table><tr><th></th><th>服务提示</th><th>服务日期</th><th>备注</th></tr>
        <asp:Repeater ID="rptServiceTx" runat="server"><ItemTemplate>
            <tr><td><input type="checkbox" id="CBSelect" runat="server" value='<%# Eval("CID") %>' /></td>
            <td><a href='../Admin/ProjectSerivceTS.aspx?cid=<%# Eval("CID") %>'><%# Eval("PName") %></a></td>
            <td><%# FormatDate(Eval("IDate").ToString()) %></td><td><%# Eval("Beizhu") %></td></tr>
        </ItemTemplate></asp:Repeater></table>
    </div>
    <div id="Single_Choice" class="tab">
        <table><tr><th></th><th>未完成项目</th><th>开始日期</th><th>结束日期</th></tr>
        <asp:Repeater ID="rptNotCompleteProject" runat="server"><ItemTemplate>
            <tr><td><input type="checkbox" id="CBSelect" runat="server" value='<%# Eval("CID") %>' /></td>
            <td><a href='<%= url %>'><%# Eval("PName") %></a></td>
            <td><%# FormatDate(Eval("beginDate").ToString()) %></td><td><%# FormatDate(Eval("endDate").ToString()) %></td></tr>
        </ItemTemplate></asp:Repeater></table>
    </div>
    <div id="Multiple_Choice" class="tab">
        <table><tr><th></th><th>意向项目回访提醒</th><th>回访日期</th><th>备注</th></tr>
        <asp:Repeater ID="rptIProjectHF" runat="server"><ItemTemplate>
            <tr><td><input type="checkbox" id="CBSelect" runat="server" value='<%# Eval("CID") %>' /></td>
            <td><a href='../Admin/ProjectIntentionhfts.aspx?cid=<%# Eval("CID") %>'><%# Eval("PName") %></a></td>
            <td><%# FormatDate(Eval("IDate").ToString()) %></td><td><%# Eval("Beizhu") %></td></tr>
        </ItemTemplate></asp:Repeater></table>
    </div>
    <div id="Fill" class="tab">
        <table><tr><th></th><th>未全额付款项目</th><th>金额</th><th>已付</th></tr>
        <asp:Repeater ID="rptNotPayment" runat="server"><ItemTemplate>
            <tr><td><input type="checkbox" id="CBSelect" runat="server" value='<%# Eval("CID") %>' /></td>
            <td><a href="../Admin/ProjectPayment.aspx"><%# Eval("PName") %></a></td>
            <td><%# Eval("Amount") %></td><td><%# Eval("SumPayment") %></td></tr>
        </ItemTemplate></asp:Repeater></table>
    </div>
    <p>所选提醒在
    <asp:RadioButtonList ID="rblSetDay" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">1天</asp:ListItem>
        <asp:ListItem Value="3">3天</asp:ListItem>
        <asp:ListItem Value="7">7天</asp:ListItem>
        <asp:ListItem Value="30">30天</asp:ListItem>
    </asp:RadioButtonList>
    内不再提醒 <asp:Button ID="btnSubmit" runat="server" Text="确定" OnClick="btnSubmit_Click" /></p>
</form>
</body>
</html>

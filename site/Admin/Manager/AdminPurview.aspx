<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Manager_AdminPurview" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>角色权限</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>角色权限</h3>
    <p>角色名称：<asp:TextBox ID="txtRoleName" runat="server" MaxLength="50" /></p>
    <p>备注：<asp:TextBox ID="txtBeizhu" runat="server" TextMode="MultiLine" Rows="2" Columns="50" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><td>部门设置</td><td><asp:CheckBoxList ID="CBDepart" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="1">部门查看</asp:ListItem>
            <asp:ListItem Value="2">部门添加</asp:ListItem>
            <asp:ListItem Value="3">部门删除</asp:ListItem>
            <asp:ListItem Value="4">部门修改</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>员工职务</td><td><asp:CheckBoxList ID="CBJob" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="5">员工职位查看</asp:ListItem>
            <asp:ListItem Value="6">员工职位添加</asp:ListItem>
            <asp:ListItem Value="7">员工职位删除</asp:ListItem>
            <asp:ListItem Value="8">员工职位修改</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>员工学历</td><td><asp:CheckBoxList ID="CBEdu" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="9">员工学历查看</asp:ListItem>
            <asp:ListItem Value="10">员工学历添加</asp:ListItem>
            <asp:ListItem Value="11">员工学历删除</asp:ListItem>
            <asp:ListItem Value="12">员工学历修改</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>客户来源</td><td><asp:CheckBoxList ID="CBSourse" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="13">客户来源查看</asp:ListItem>
            <asp:ListItem Value="14">客户来源添加</asp:ListItem>
            <asp:ListItem Value="15">客户来源删除</asp:ListItem>
            <asp:ListItem Value="16">客户来源修改</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>客户类型</td><td><asp:CheckBoxList ID="CBCClass" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="17">客户类型查看</asp:ListItem>
            <asp:ListItem Value="18">客户类型添加</asp:ListItem>
            <asp:ListItem Value="19">客户类型删除</asp:ListItem>
            <asp:ListItem Value="20">客户类型修改</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>行业类型</td><td><asp:CheckBoxList ID="CBIndustry" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="60">客户行业查看</asp:ListItem>
            <asp:ListItem Value="61">客户行业添加</asp:ListItem>
            <asp:ListItem Value="62">客户行业删除</asp:ListItem>
            <asp:ListItem Value="63">客户行业修改</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>客户阶段</td><td><asp:CheckBoxList ID="CBJD" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="21">客户阶段查看</asp:ListItem>
            <asp:ListItem Value="22">客户阶段添加</asp:ListItem>
            <asp:ListItem Value="23">客户阶段删除</asp:ListItem>
            <asp:ListItem Value="24">客户阶段修改</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>客户级别</td><td><asp:CheckBoxList ID="CBGrade" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="25">客户评级查看</asp:ListItem>
            <asp:ListItem Value="26">客户评级添加</asp:ListItem>
            <asp:ListItem Value="27">客户评级删除</asp:ListItem>
            <asp:ListItem Value="28">客户评级修改</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>商品类型</td><td><asp:CheckBoxList ID="CBPruductClass" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="64">产品查看</asp:ListItem>
            <asp:ListItem Value="65">产品添加</asp:ListItem>
            <asp:ListItem Value="66">产品删除</asp:ListItem>
            <asp:ListItem Value="67">产品修改</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>地区城市</td><td><asp:CheckBoxList ID="CBArea" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="56">地区查看</asp:ListItem>
            <asp:ListItem Value="57">地区添加</asp:ListItem>
            <asp:ListItem Value="58">地区删除</asp:ListItem>
            <asp:ListItem Value="59">地区修改</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>销售机会</td><td><asp:CheckBoxList ID="CBSalesLeades" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="29">销售线索查看</asp:ListItem>
            <asp:ListItem Value="30">销售线索添加</asp:ListItem>
            <asp:ListItem Value="31">销售线索删除</asp:ListItem>
            <asp:ListItem Value="32">销售线索修改</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>客户事件</td><td><asp:CheckBoxList ID="CBCustEvent" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="33">客户事件查看</asp:ListItem>
            <asp:ListItem Value="34">客户事件添加</asp:ListItem>
            <asp:ListItem Value="35">客户事件删除</asp:ListItem>
            <asp:ListItem Value="36">客户事件修改</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>人员列表</td><td><asp:CheckBoxList ID="CBEmpList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="37">员工列表查看</asp:ListItem>
            <asp:ListItem Value="39">员工列表删除</asp:ListItem>
            <asp:ListItem Value="40">员工列表修改</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>录入人员信息</td><td><asp:CheckBoxList ID="CBListAdd" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="38">员工列表添加</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>客户列表</td><td><asp:CheckBoxList ID="CBCustList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="41">客户列表查看</asp:ListItem>
            <asp:ListItem Value="43">客户列表删除</asp:ListItem>
            <asp:ListItem Value="44">客户列表修改</asp:ListItem>
            <asp:ListItem Value="71">我的客户</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>录入客户信息</td><td><asp:CheckBoxList ID="CBCustInsert" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="42">客户列表添加</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>录入项目信息</td><td><asp:CheckBoxList ID="CBProjectAdd" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="45">项目添加</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>项目付款</td><td><asp:CheckBoxList ID="CBProjectPaymentAdd" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="46">收款情况添加</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>未完成项目</td><td><asp:CheckBoxList ID="CBNotCompleteLook" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="47">未完成项目</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>审核完成项目</td><td><asp:CheckBoxList ID="CBVerify" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="48">项目确认</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>项目列表</td><td><asp:CheckBoxList ID="CBProjectList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="49">项目列表查看</asp:ListItem>
            <asp:ListItem Value="50">项目列表修改</asp:ListItem>
            <asp:ListItem Value="51">项目列表删除</asp:ListItem>
            <asp:ListItem Value="68">新建项目</asp:ListItem>
            <asp:ListItem Value="69">项目列表</asp:ListItem>
            <asp:ListItem Value="70">收款录入</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>意向项目录入</td><td><asp:CheckBoxList ID="CBIntentionsProject" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="52">意向项目添加</asp:ListItem>
        </asp:CheckBoxList></td></tr>
        <tr><td>意向项目列表</td><td><asp:CheckBoxList ID="CBIntentionProjectList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="53">意向项目查看</asp:ListItem>
            <asp:ListItem Value="54">意向项目删除</asp:ListItem>
            <asp:ListItem Value="55">意向项目修改</asp:ListItem>
            <asp:ListItem Value="72">意向客户回访添加</asp:ListItem>
            <asp:ListItem Value="73">意向客户回访编辑</asp:ListItem>
        </asp:CheckBoxList></td></tr>
    </table>
    <p>
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" OnClientClick="if(document.getElementById('txtRoleName').value.replace(/\s/g,'')==''){alert('请输入角色名称！');return false;}" />
        <asp:Button ID="btnback" runat="server" Text="返回" Visible="false" OnClick="btnback_Click" />
    </p>
    </form>
</body>
</html>

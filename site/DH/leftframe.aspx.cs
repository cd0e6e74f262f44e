/*
 * Builds the left navigation menu as JavaScript text for an outlook menu object, according to who
 * is signed in. Page_Load runs on every request and sorts the visitor into one of three cases: a
 * user, whose cookie name goes into ViewState and whose comma-separated purview codes from
 * Role.UserPurview fill list; an administrator, who sets isAdmin; or anyone else, who is sent back
 * through isLogin.back. builderPurview then reads list, isAdmin and the ViewState name, so it has
 * to run after Page_Load. It emits either the fixed full admin menu or only the groups and items
 * the user's codes allow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using DataOper;
using System.Collections;

public partial class DH_leftframe : System.Web.UI.Page
{

    /// <summary>
    /// Purview codes split from the user's purview string; null for administrators and when no
    /// purview string was found.
    /// </summary>
    private ArrayList list;
    /// <summary>
    /// Set only for administrators; builderPurview then ignores list and returns the full menu.
    /// </summary>
    private bool isAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        // isUser is tested before isAdmin, so a visitor satisfying both is treated as a user.
        if (isLogin.isUser(this))
        {
            // The cookie value is kept in ViewState so builderPurview can later check whether this
            // user is a programmer.
            HttpCookie aCookie = Request.Cookies["@UserName"];
            this.ViewState["@UserName"] = aCookie.Value;
            Role oRole = new Role();
            object o = oRole.UserPurview(aCookie.Value);
            if (o != null && o.ToString() != "")
            {
                // Split does not trim, so codes are stored exactly as written between commas: "1,
                // 5" yields "1" and " 5", and " 5" does not match the later Contains check for
                // "5".
                string[] purviews = o.ToString().Split(',');
                list = new ArrayList(purviews);
            }
            else
            {
                // A user with no purview string is redirected to NotPs.aspx; passing true ends the
                // response, so the menu is not built for them.
                Response.Redirect("~/NotPs.aspx",true);
            }
        }
        else if (isLogin.isAdmin(this))
        {
            isAdmin = true;
        }
        else
        {
            isLogin.back(this.Page);
        }
    }

    /// <summary>
    /// 动态生成，功能列表
    /// </summary>
    /// <returns></returns>
    public string builderPurview()
    {        
        // Administrators get every group with no purview checks; this menu also holds the log,
        // role list and new role items, which the user branch never offers.
        if (isAdmin)
        {
            StringBuilder sbr = new StringBuilder();

            // The emitted script declares the menu object and a variable t; each addtitle call
            // stores its group in t and the following additem calls attach to that group, so a
            // title must come before its items.
            sbr.Append("var outlookbar=new outlook();\n");
            sbr.Append("var t;\n");
            sbr.Append("t=outlookbar.addtitle('管理员口令','基本设置',1);\n");
            sbr.Append("outlookbar.additem('设置口令',t,'../Admin/AdminPs.aspx');\n");
            #region 基本信息设置
            sbr.Append("t=outlookbar.addtitle('信息设置','基本设置',1);\n");
            sbr.Append("outlookbar.additem('部门设置',t,'../Admin/Set/Department.aspx');\n");
            sbr.Append("outlookbar.additem('员工职务',t,'../Admin/Set/EmplyeeJob.aspx');\n");
            sbr.Append("outlookbar.additem('学历设置',t,'../Admin/Set/Edu.aspx');\n");
            #endregion

            #region 基本设置
            sbr.Append("t=outlookbar.addtitle('基本设置','基本设置',1);\n");
            sbr.Append("outlookbar.additem('客户来源',t,'../Admin/Set/CustomerSourse.aspx');\n");
            sbr.Append("outlookbar.additem('客户类型',t,'../Admin/Set/CustomerClass.aspx');\n");
            sbr.Append("outlookbar.additem('行业类型',t,'../Admin/Set/CustomerIndustry.aspx');\n");
            sbr.Append("outlookbar.additem('客户阶段',t,'../Admin/Set/CustomerStage.aspx');\n");
            sbr.Append("outlookbar.additem('客户级别',t,'../Admin/Set/CustomerGrade.aspx');\n");
            sbr.Append("outlookbar.additem('商品类型',t,'../Admin/Set/ProductClass.aspx');\n");
            sbr.Append("outlookbar.additem('地区城市',t,'../Admin/Set/CustomerCity.aspx');\n");
            sbr.Append("outlookbar.additem('销售机会',t,'../Admin/Set/SalesLeads.aspx');\n");
            sbr.Append("outlookbar.additem('客户事件',t,'../Admin/Set/CustomerEvent.aspx');\n");
            sbr.Append("outlookbar.additem('日志管理',t,'../Admin/Adminlog.aspx');\n");
            sbr.Append("outlookbar.additem('角色列表',t,'../Admin/Manager/RoleList.aspx');\n");
            sbr.Append("outlookbar.additem('新增角色',t,'../Admin/Manager/AdminPurview.aspx');\n");
            #endregion

            #region 人员管理设置
            sbr.Append("t=outlookbar.addtitle('人员信息','人员管理',1)\n");
            sbr.Append("outlookbar.additem('人员列表',t,'../Admin/EmplyeeList.aspx');\n");
            sbr.Append("outlookbar.additem('录入人员信息',t,'../Admin/EmplyeeNew.aspx');\n");

            sbr.Append("t=outlookbar.addtitle('客户信息','人员管理',1)\n");
            sbr.Append("outlookbar.additem('客户列表',t,'../Admin/NewCustomerList.aspx');\n");
            sbr.Append("outlookbar.additem('录入客户信息',t,'../Admin/CustomerNew.aspx');\n");
            #endregion

            #region 正式项目
            sbr.Append("t=outlookbar.addtitle('正式项目','项目管理',1)\n");
            sbr.Append("outlookbar.additem('录入项目信息',t,'../Admin/ProjectNew.aspx');\n");
            sbr.Append("outlookbar.additem('项目付款',t,'../Admin/ProjectPayment.aspx');\n");
            sbr.Append("outlookbar.additem('未完成项目',t,'../Admin/ProjectNotComplete.aspx');\n");
            sbr.Append("outlookbar.additem('审核完成项目',t,'../Admin/ProjectVerify.aspx');\n");
            sbr.Append("outlookbar.additem('项目列表',t,'../Admin/ProjectList.aspx');\n");

            sbr.Append("t=outlookbar.addtitle('意向项目','项目管理',1)\n");
            sbr.Append("outlookbar.additem('意向项目录入',t,'../Admin/IntentionsProject.aspx');\n");
            sbr.Append("outlookbar.additem('意向项目列表',t,'../Admin/IntentionsProjectList.aspx');\n");
            #endregion
            return sbr.ToString();
        }
        else
        {
            // Users with at least one code get a menu built group by group; an empty or missing
            // list yields only the menu declaration.
            if (list != null && list.Count > 0)
            {
                StringBuilder sbr = new StringBuilder();
                StringBuilder sbrTitle = new StringBuilder();
                sbr.Append("var outlookbar=new outlook();\n");
                sbr.Append("var t;\n");
                // Every user with codes gets the password group first, whatever codes they hold.
                sbr.Append("t=outlookbar.addtitle('登录口令','开发人员',1);\n");
                sbr.Append("outlookbar.additem('设置口令',t,'../Emp/AdminPs.aspx');\n");

                Employee employee = new Employee();
                object userid = this.ViewState["@UserName"];
                // Programmers also get a developer group with their unfinished and finished tasks;
                // this does not depend on list.
                if (employee.isProgrammer(userid))
                {
                    sbr.AppendLine("t=outlookbar.addtitle('开发人员','开发人员',1)");
                    sbr.AppendLine("outlookbar.additem('未完成任务',t,'../Emp/NotCompleteProject.aspx');");
                    sbr.AppendLine("outlookbar.additem('已完成任务',t,'../Emp/MyProject.aspx');");
                }

                #region 基本设置
                // Items are buffered in sbrTitle rather than sbr because the group's title must be
                // written first, and only if at least one item qualifies. Contains compares the
                // strings exactly.
                if (list.Contains("1"))
                {
                    sbrTitle.Append("outlookbar.additem('部门设置',t,'../Admin/Set/Department.aspx');\n");
                }

                if (list.Contains("5"))
                {
                    sbrTitle.Append("outlookbar.additem('员工职务',t,'../Admin/Set/EmplyeeJob.aspx');\n");
                }

                if (list.Contains("9"))
                {
                    sbrTitle.Append("outlookbar.additem('学历设置',t,'../Admin/Set/Edu.aspx');\n");
                }

                // If any item was buffered, the title is appended, then the items, and sbrTitle is
                // cleared so the next group starts empty; without the clear the next group would
                // repeat these items.
                string infoSetItems = sbrTitle.ToString();
                if (infoSetItems != "")
                {
                    sbr.Append("t=outlookbar.addtitle('信息设置','基本设置',1);\n");
                    sbr.Append(infoSetItems);
                    sbrTitle.Remove(0, sbrTitle.Length);
                }
                #endregion

                #region 基础设置
               

                // Same buffer-then-title pattern: codes "13" and "25" produce one base settings
                // title followed by two items, while holding neither produces no title at all.
                if (list.Contains("13"))
                {
                    sbrTitle.Append("outlookbar.additem('客户来源',t,'../Admin/Set/CustomerSourse.aspx');\n");
                }
                if (list.Contains("17"))
                {
                    sbrTitle.Append("outlookbar.additem('客户类型',t,'../Admin/Set/CustomerClass.aspx');\n");
                }

                if (list.Contains("60"))
                {
                    sbrTitle.Append("outlookbar.additem('行业类型',t,'../Admin/Set/CustomerIndustry.aspx');\n");
                }
                if (list.Contains("21"))
                {
                    sbrTitle.Append("outlookbar.additem('客户阶段',t,'../Admin/Set/CustomerStage.aspx');\n");
                }
                if (list.Contains("25"))
                {
                    sbrTitle.Append("outlookbar.additem('客户级别',t,'../Admin/Set/CustomerGrade.aspx');\n");
                }
                if (list.Contains("64"))
                {
                    sbrTitle.Append("outlookbar.additem('商品类型',t,'../Admin/Set/ProductClass.aspx');\n");
                }

                if (list.Contains("56"))
                {
                    sbrTitle.Append("outlookbar.additem('地区城市',t,'../Admin/Set/CustomerCity.aspx');\n");
                }

                if (list.Contains("29"))
                {
                    sbrTitle.Append("outlookbar.additem('销售机会',t,'../Admin/Set/SalesLeads.aspx');\n");
                }

                if (list.Contains("33"))
                {
                    sbrTitle.Append("outlookbar.additem('客户事件',t,'../Admin/Set/CustomerEvent.aspx');\n");
                }

               

                string baseSetItems = sbrTitle.ToString();
                if (baseSetItems != "")
                {
                    sbr.Append("t=outlookbar.addtitle('基本设置','基本设置',1);\n");
                    sbr.Append(baseSetItems);
                    sbrTitle.Remove(0, sbrTitle.Length);
                }
                #endregion

                #region 人员管理设置
                // The personnel area is split into two groups, each with its own title and clear,
                // so a user holding only "41" sees the customer group without an empty staff
                // group.
                if (list.Contains("37"))
                {
                    sbrTitle.Append("outlookbar.additem('人员列表',t,'../Admin/EmplyeeList.aspx');\n");
                }
                if (list.Contains("38"))
                {
                    sbrTitle.Append("outlookbar.additem('录入人员信息',t,'../Admin/EmplyeeNew.aspx');\n");
                }
                string employeeItems = sbrTitle.ToString();
                if (employeeItems != "")
                {
                    sbr.Append("t=outlookbar.addtitle('人员信息','人员管理',1)\n");
                    sbr.Append(employeeItems);
                    sbrTitle.Remove(0, sbrTitle.Length);
                }

                if (list.Contains("41"))
                {
                    sbrTitle.Append("outlookbar.additem('客户列表',t,'../Admin/CustomerList.aspx');\n");
                }
                if (list.Contains("42"))
                {
                    sbrTitle.Append("outlookbar.additem('录入客户信息',t,'../Admin/CustomerNew.aspx');\n");
                }

                string customerItems = sbrTitle.ToString();
                if (customerItems != "")
                {
                    sbr.Append("t=outlookbar.addtitle('客户信息','人员管理',1)\n");
                    sbr.Append(customerItems);
                    sbrTitle.Remove(0, sbrTitle.Length);
                }
                #endregion

                #region 已正式项目
                // Any of the codes "45" through "49" brings in the formal projects title, followed
                // only by the items for the codes held.
                if (list.Contains("45"))
                {
                    sbrTitle.Append("outlookbar.additem('录入项目信息',t,'../Admin/ProjectNew.aspx');\n");
                }
                if (list.Contains("46"))
                {
                    sbrTitle.Append("outlookbar.additem('项目付款',t,'../Admin/ProjectPayment.aspx');\n");
                }
                if (list.Contains("47"))
                {
                    sbrTitle.Append("outlookbar.additem('未完成项目',t,'../Admin/ProjectNotComplete.aspx');\n");
                }
                if (list.Contains("48"))
                {
                    sbrTitle.Append("outlookbar.additem('审核完成项目',t,'../Admin/ProjectVerify.aspx');\n");
                }
                if (list.Contains("49"))
                {
                    sbrTitle.Append("outlookbar.additem('项目列表',t,'../Admin/ProjectList.aspx');\n");
                }
         
                string projectItems = sbrTitle.ToString();
                if (projectItems != "")
                {
                    sbr.Append("t=outlookbar.addtitle('正式项目','项目管理',1)\n");
                    sbr.Append(projectItems);
                    sbrTitle.Remove(0, sbrTitle.Length);
                }
                #endregion
                #region 意向项目
                if (list.Contains("52"))
                {
                    sbrTitle.Append("outlookbar.additem('意向项目录入',t,'../Admin/IntentionsProject.aspx');\n");
                }
                if (list.Contains("53"))
                {
                    sbrTitle.Append("outlookbar.additem('意向项目列表',t,'../Admin/IntentionsProjectList.aspx');\n");
                }

                // Last group; sbrTitle is still cleared afterwards, although nothing reads it
                // again.
                string iProjectItems = sbrTitle.ToString();
                if (iProjectItems != "")
                {
                    sbr.Append("t=outlookbar.addtitle('意向项目','项目管理',1)\n");
                    sbr.Append(iProjectItems);
                    sbrTitle.Remove(0, sbrTitle.Length);
                }
                #endregion
                return sbr.ToString();
            }
            else
            {
                // Without codes the returned script still declares outlookbar, just with no groups
                // or items.
                StringBuilder sbr = new StringBuilder();
                sbr.Append("var outlookbar=new outlook();\n");
                return sbr.ToString();
            }
        }
    }


}

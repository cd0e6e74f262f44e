/*
 * Shows a paged, searchable list of employees and allows adding, editing and bulk deletion only to
 * users with the matching rights. Page_Load first sets four flags. For a regular user, each
 * comma-separated permission code from Role.UserPurview maps to Insert, Delete, Update or Look. An
 * administrator gets all four flags, and anyone else is sent back to the login page. Purview and
 * TableView_RowDataBound turn these flags into enabled or disabled buttons and edit links. The
 * name filter is kept in ViewState["where"] and goes to the edit page and back in the query
 * string, where ParseWhere accepts it only in the name-search form.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataOper;

public class Admin_EmplyeeList : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected Literal litNew;
    protected TextBox txtQuery;
    protected Button btnQuery;
    protected Button btnShowAll;
    protected GridView TableView;
    protected Button btnPTestAll;
    protected Wuqi.Webdiyer.AspNetPager PagerButtom;
    protected HtmlForm Myform;

    /// <summary>
    /// Public so the markup can read them; they start as false and are set again on every request.
    /// </summary>
    public bool Insert;
    public bool Delete;
    public bool Update;
    public bool Look;

    protected void Page_Load(object sender, EventArgs e)
    {
        #region 权限判断
        //判断是否登录
        if (isLogin.isUser(this))
        {
            //获取 COOKIE
            HttpCookie cookie = Request.Cookies["@UserName"];
            this.ViewState["@UserName"] = cookie.Value;     //判断用户拥有权限的值

            Role role = new Role();
            object objPs = role.UserPurview(cookie.Value);  //获取用户权限 没权限则停止加载
            // A null or empty permission string means the user has no rights, and the page
            // redirects at once.
            if (objPs != null && objPs.ToString() != "")
            {
                string[] ps = objPs.ToString().Split(',');    //拆分所有的权限值
                for (int i = 0; i < ps.Length; i++)
                {
                    // Skips empty pieces left by leading, trailing or doubled commas; codes other
                    // than the four handled here are ignored.
                    if (ps[i] != "")
                    {
                        int s = Convert.ToInt32(ps[i]);
                        switch (s)
                        {
                            case (int)PurviewType.EmpListAdd:    //新增人员
                                Insert = true;
                                break;
                            case (int)PurviewType.EmpListDelete:    //删除人员
                                Delete = true;
                                break;
                            case (int)PurviewType.EmpListEdit:   //修改人员内容
                                Update = true;
                                break;
                            case (int)PurviewType.EmpListLook:   //查看人员
                                Look = true;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            else
            {

                //没权限登录则跳转
                Response.Redirect("~/NotPs.aspx", true);
            }

            //当前页面需要的权限
            if (!Look)
            {
                // Look is the least this page needs, so a user whose rights do not include it is
                // turned away.
                Response.Redirect("~/NotPs.aspx", true);
            }
        }
        else if (isLogin.isAdmin(this))
        {
            //管理员
            Insert = true;
            Delete = true;
            Update = true;
            Look = true;
        }
        else
        {
            //验证失败跳转回登录页面
            isLogin.back(this.Page);
        }
        #endregion

        // Also runs on postbacks, so the button states always follow the rights found in this
        // request.
        Purview();
        if (!IsPostBack)
        {
            if (Request["where"] != null)
            {
                // The filter comes back from the edit page's query string, so ParseWhere keeps it
                // only if it has the exact name-search form.
                this.ViewState["where"] = ParseWhere(Request["where"]);
            }
            else
            {
                this.ViewState["where"] = "";
            }

            bindCount();
            if (Request["pageindex"] != null)
            {
                try
                {
                    // A non-numeric pageindex is swallowed, and the pager stays on its default
                    // page.
                    this.PagerButtom.CurrentPageIndex = Convert.ToInt32(Request["pageindex"]);
                }
                catch (Exception ex)
                {
                }
            }
            bindView();
        }
    }

    /// <summary>
    /// 还原查询条件（仅接受按姓名查询的格式）
    /// </summary>
    /// <param name="where"></param>
    /// <returns></returns>
    private static string ParseWhere(string where)
    {
        // Accepts only the clause that btnQuery_Click builds and returns "" for anything else.
        const string prefix = "where Name like '%";
        const string suffix = "%'";
        string w = where.Trim();
        // Example: "where Name like '%Li%' " is trimmed, starts with the prefix and ends with
        // "%'", so inner is "Li".
        if (w.Length >= prefix.Length + suffix.Length
            && w.StartsWith(prefix, StringComparison.Ordinal)
            && w.EndsWith(suffix, StringComparison.Ordinal))
        {
            string inner = w.Substring(prefix.Length, w.Length - prefix.Length - suffix.Length);
            // After the doubled quotes are removed, any single quote left means the text did not
            // come from btnQuery_Click's escaping. "O''Neil" passes; "a'b" makes the method return
            // "".
            if (inner.Replace("''", "").IndexOf('\'') < 0)
            {
                // Adds back the trailing space so the result matches what btnQuery_Click stores.
                return prefix + inner + suffix + " ";
            }
        }
        return "";
    }

    /// <summary>
    /// 绑定权限
    /// </summary>
    private void Purview()
    {
        if (Insert)
        {
            // The add button is always rendered; without Insert it is disabled rather than hidden.
            this.litNew.Text = "<input id=\"btnNew\" class=\"btn\" type=\"button\" value=\"新增人员\" onclick=\"location.href='EmplyeeNew.aspx?New=new'\" />";
        }
        else
        {
            this.litNew.Text = "<input id=\"btnNew\" class=\"btn\" type=\"button\" value=\"新增人员\" onclick=\"location.href='EmplyeeNew.aspx?New=new'\" disabled=\"disabled\" />";
        }

        // Bulk delete is available only with the Delete right.
        btnPTestAll.Enabled = Delete;
    }

    private void bindView()
    {
        Employee eo = new Employee();
        this.TableView.DataSource = eo.SelectAll(this.PagerButtom, this.ViewState["where"].ToString());
        this.TableView.DataBind();
    }

    private void bindCount()
    {
        Employee eo = new Employee();
        this.PagerButtom.RecordCount = eo.SelectCount(this.ViewState["where"].ToString());
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        string name = this.txtQuery.Text.Trim();
        // An empty search box leaves the current filter and page as they are.
        if (name != "")
        {
            // Single quotes are doubled, which is the form ParseWhere later checks for.
            this.ViewState["where"] = "where Name like '%" + name.Replace("'", "''") + "%' ";
            bindCount();
            bindView();
        }
    }

    /// <summary>
    /// 批量删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPTestAll_Click(object sender, EventArgs e)
    {
        // Builds one string from the EID of each ticked CBSelect row; an empty string means
        // nothing was selected.
        string DeleteEid = Oper.AllSelectItem(TableView, "CBSelect", "EID", false);
        if (DeleteEid != "")
        {
            Employee eo = new Employee();

            //判断是否有于之关联的项目信息
            bool ok1 = eo.isExistInner(DeleteEid);
            if (ok1)
            {
                Oper.Reload(this.Page, "删除人员存在与之关联的项目信息！ 无法删除！");
            }

            bool ok = eo.DeleteIn(DeleteEid);

            if (ok)
            {
                bindCount();
                bindView();
            }
            else
            {
                Oper.MessagePop(this.Page, "删除操作失败！");
            }
        }
    }

    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        bindView();
    }

    /// <summary>
    /// 搜寻全部
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnShowAll_Click(object sender, EventArgs e)
    {
        this.ViewState["where"] = "";
        bindCount();
        bindView();
    }

    /// <summary>
    /// 绑定状态
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    public string bingState(string state)
    {
        // Maps the numeric state to a label for the grid. Any other number shows "无", and a
        // non-numeric state makes Convert.ToInt32 throw.
        int s = Convert.ToInt32(state);
        if (s == (int)EmployeeState.SalesMan)
        {
            return "销售人员";
        }
        if (s == (int)EmployeeState.developer)
        {
            return "开发人员";
        }
        return "无";
    }

    protected void TableView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Literal litEdit = (Literal)e.Row.FindControl("litEdit");
            DataRowView row = (DataRowView)e.Row.DataItem;
            if (Update)
            {
                // Passes the filter and the current page so the edit page can return to the same
                // view; the filter is URL-encoded because it contains spaces, quotes and percent
                // signs.
                litEdit.Text = " <a href=\"EmplyeeNew.aspx?eid=" + row["EID"].ToString() + "&where=" + HttpUtility.UrlEncode(this.ViewState["where"].ToString()) + "&pageindex=" + PagerButtom.CurrentPageIndex + "\">编辑</a>";
            }
            else
            {
                // Without Update, the row shows plain text instead of a link.
                litEdit.Text = "<span disabled=\"disabled\" >编辑</span>";
            }
        }
    }

}

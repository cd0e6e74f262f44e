/*
 * Serves the paged project list, which can be filtered by project name and by a verified-only
 * checkbox. Page_Load turns the user's permission list into one flag per action. Look is required
 * to view the list, and an admin gets every flag. Purview and TableView_RowDataBound then render
 * each action as a working link or as disabled text. The filter and checkbox state live in
 * ViewState, and every change calls bindCount before bindView so the pager's record count matches
 * the rows. The footer shows totals from separate queries.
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
using Wuqi.Webdiyer;

public partial class Admin_ProjectList : System.Web.UI.Page
{
    /// <summary>
    /// These flags are filled from the permission list in Page_Load and read by Purview and
    /// TableView_RowDataBound.
    /// </summary>
    public bool Insert;
    public bool Delete;
    public bool Update;
    public bool Look;
    public bool NewFunction;
    public bool FunList;
    public bool PaymentEdit;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (isLogin.isUser(this))
        {
            HttpCookie cookieName = Request.Cookies["@UserName"];
            ViewState["@UserName"] = cookieName.Value;
            Object obj = new Role().UserPurview(cookieName.Value);

            if (obj != null && obj.ToString() != "")
            {
                string str = obj.ToString();
                string[] arr = str.Split(',');
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i] != "")
                    {
                        // Each list entry sets at most one flag, because the checks form an
                        // else-if chain; entries matching no project permission are ignored.
                        if (Convert.ToInt32(arr[i].Trim()) == (int)PurviewType.ProjectAdd)
                        { Insert = true; }
                        else if (Convert.ToInt32(arr[i]) == (int)PurviewType.ProjectListDelete)
                        { Delete = true; }
                        else if (Convert.ToInt32(arr[i]) == (int)PurviewType.ProjectListEdit)
                        { Update = true; }
                        else if (Convert.ToInt32(arr[i]) == (int)PurviewType.ProjectListLook)
                        {
                            Look = true; 
                        }
                        else if (Convert.ToInt32(arr[i]) == (int)PurviewType.ProjectListFunctionNew)
                        {
                            NewFunction = true;
                        }
                        else if (Convert.ToInt32(arr[i]) == (int)PurviewType.ProjectListFunctionList)
                        {
                            FunList = true;
                        }
                        else if (Convert.ToInt32(arr[i]) == (int)PurviewType.ProjectListPaymentEdit)
                        {
                            PaymentEdit = true;
                        }
                    }
                }
            }
            else
            { Response.Redirect("~/NotPs.aspx", true); }

            // Only Look is required to view the page; the other flags only enable actions.
            if (!Look)
            { Response.Redirect("~/NotPs.aspx", true); }

        }
        else if (isLogin.isAdmin(this))
        {
            Insert = true;
            Delete = true;
            Update = true;
            Look = true;
            NewFunction = true;
            FunList = true;
            PaymentEdit = true;
        }
        else
        {
            isLogin.back(this.Page);
        }
        // Runs on every request, after the flags are final, so the New and bulk-delete buttons
        // follow the current user's rights.
        Purview();
        if (!IsPostBack)
        {
            // "1" or "0" is passed to the count, row and total queries as the verified filter.
            ViewState["VerifyComplete"] = cbComplete.Checked ? "1" : "0";
            if (Request["where"] != null)
            { ViewState["PName"] = Request["where"]; }
            else
            { ViewState["PName"] = ""; }

            // The record count is set before the page index from the query string, and the rows
            // are then fetched through the pager.
            bindCount();
            if (Request["pageindex"] != null)
            {
                // A pageindex that is not a number is ignored, and the pager keeps its default
                // page.
                try
                {
                    PagerButtom.CurrentPageIndex = Convert.ToInt32(Request["pageindex"]);
                }
                catch (Exception) { }
            }
            bindView();
        }
    }

    private void Purview()
    {
        if (Insert)
        {
            // Without Insert, the same button is rendered with disabled="disabled".
            litNew.Text = "<input id=\"btnNew\" class=\"btn\" type=\"button\" value=\"新增项目\" onclick=\"location.href='ProjectNew.aspx?New=new'\" />";
        }
        else
        {
            litNew.Text = "<input id=\"btnNew\" class=\"btn\" type=\"button\" value=\"新增项目\" onclick=\"location.href='ProjectNew.aspx?New=new'\" disabled=\"disabled\" />";
        }
        // Bulk delete depends on the Delete permission.
        btnPTestAll.Enabled = Delete;
    }
    private void bindView()
    {
        Project prj = new Project();
        // SelectAll receives the pager itself, so its current page decides which rows come back.
        TableView.DataSource = prj.SelectAll(PagerButtom, ViewState["PName"].ToString(), ViewState["VerifyComplete"]);
        TableView.DataBind();
    }
    private void bindCount()
    {
        Project prj = new Project();
        PagerButtom.RecordCount = prj.SelectCount(ViewState["PName"].ToString(), ViewState["VerifyComplete"]);
    }
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // An empty query is ignored and the last filter stays; btnShowAll_Click is what clears it.
        string query = txtQuery.Text.Trim();
        if (query != "")
        {
            ViewState["PName"] = query;
            bindCount();
            bindView();
        }
    }
    protected void btnPTestAll_Click(object sender, EventArgs e)
    {
        string all = Oper.AllSelectItem(TableView, "CBSelect", "CID", false);
        if (all != "")
        {
            Project prj = new Project();

            // If any selected project has related records, the whole delete is refused and nothing
            // is removed.
            bool result = prj.isExistInner(all);
            if (result)
            {
                Oper.MessagePop(this.Page, "该选项下存在与之关联的信息！ 无法删除！");
                return;
            }

            bool DeleteAll = prj.DeleteIn(all);
            if (DeleteAll)
            {
                // The count is rebound before the rows so that the pager reflects the removed
                // projects.
                bindCount();
                bindView();
            }
            else { Oper.MessagePop(this.Page, "删除操作失败！"); }
        }
    }
    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        bindView();
    }
    protected void btnShowAll_Click(object sender, EventArgs e)
    {
        ViewState["PName"] = "";
        bindCount();
        bindView();
    }
    protected void cbComplete_CheckedChanged(object sender, EventArgs e)
    {
        ViewState["VerifyComplete"] = cbComplete.Checked ? "1" : "0";
        bindCount();
        bindView();
    }

    /// <summary>
    /// Converts the verified value for display with Convert.ToBoolean: true gives the green
    /// verified label, false the blue unverified one.
    /// </summary>
    public string SetState(object vc)
    {
        if (Convert.ToBoolean(vc))
        {
            return "<span style='color:green'> 已审核确认</span>";
        }
        else
        {
            return "<span style='color:blue'> 未审核确认</span>";
        }
    }
    protected void TableView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Literal litEdit = (Literal)e.Row.FindControl("litEdit");
            DataRowView drv = (DataRowView)e.Row.DataItem;
            // Each row's links embed the row's CID in a client script call; without the matching
            // permission, plain text is shown instead.
            if (Update)
            {
                litEdit.Text = "<a href=\"#\" onclick=\"locationUrl('ProjectEdit.aspx','" + drv["CID"].ToString() + "')\"  tabindex=\"1\">编辑</a>";
            }
            else
            {
                litEdit.Text = "<span disabled=\"disabled\" >编辑</span>";
            }

            Literal litNewFunction = (Literal)e.Row.FindControl("litNewFunction");
            if (NewFunction)
            {
                litNewFunction.Text = "<a href=\"#\" onclick=\"newFunction('" + drv["CID"].ToString() + "')\" >新增</a>";
            }
            else
            {
                litNewFunction.Text = "<span disabled=\"disabled\" >新增</span>";
            }

            Literal litFunList = (Literal)e.Row.FindControl("litFunList");
            if (FunList)
            {
                litFunList.Text = "<a href=\"javascript:void(0)\" onclick=\"showFunPanel('" + drv["CID"].ToString() + "')\">列表</a>";
            }
            else
            {
                litFunList.Text = "<span disabled=\"disabled\" >列表</span>";
            }

            Literal litPaymentEdit = (Literal)e.Row.FindControl("litPaymentEdit");
            if (PaymentEdit)
            {
                litPaymentEdit.Text = "<a href=\"#\" onclick=\"editPayment('" + drv["CID"].ToString() + "')\">编辑</a>";
            }
            else
            {
                litPaymentEdit.Text = "<span disabled=\"disabled\" >编辑</span>";
            }
        }
        else if (e.Row.RowType == DataControlRowType.Footer)
        {
            Project prj = new Project();
            // The footer totals are filtered only by the verified checkbox, so they cover every
            // matching project, not just the name filter or the page shown. "C" formats them as
            // currency in the server's culture.
            e.Row.Cells[6].Text = "<span >总计：</span>" + Convert.ToDouble(prj.SelectSumAmount(ViewState["VerifyComplete"].ToString())).ToString("C");
            e.Row.Cells[7].Text = "<span >总计：</span>" + Convert.ToDouble(prj.SelectSumPayment(ViewState["VerifyComplete"].ToString())).ToString("C");
            e.Row.Cells[11].Text = "<span >总计：</span>" + Convert.ToDouble(prj.SelectSumHK(ViewState["VerifyComplete"].ToString())).ToString("C");

        }
    }
}

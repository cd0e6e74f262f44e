/*
 * Shows every payment of one project in a grid with a footer total, and lets the user change one
 * payment's amount and remark or delete checked payments. A user needs ProjectListPaymentEdit in
 * their permission list, an admin is allowed, and anyone else is sent back. The project id,
 * filter, page index and return type come from the query string on the first request and are kept
 * in ViewState. back() uses them to return to ProjectPayment.aspx or ProjectList.aspx.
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

public partial class Admin_ProjectEditPayment : System.Web.UI.Page
{
    /// <summary>
    /// True only when the current user may edit payments; a logged-in user without it is redirected
    /// away.
    /// </summary>
    public bool Edit;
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
                        if (Convert.ToInt32(arr[i].Trim()) == (int)PurviewType.ProjectListPaymentEdit)
                        {
                            Edit= true;
                            break;
                        }
                    }
                }
            }
            else
            { Response.Redirect("~/NotPs.aspx", true); }

            if (!Edit)
            { Response.Redirect("~/NotPs.aspx", true); }

        }
        else if (isLogin.isAdmin(this))
        {
            Edit = true;
        }
        else
        {
            isLogin.back(this.Page);
        }
        if (!IsPostBack)
        {
            if (Request["cid"] != null && Request["where"] != null && Request["pageindex"] != null && Request["s"] != null)
            {
                ViewState["where"] = Request["where"];
                ViewState["pageindex"] = Request["pageindex"];
                ViewState["pid"] = Request["cid"];
                ViewState["Type"] = Request["s"];

                // The grid is bound only when all four query values are present; otherwise it
                // stays empty.
                bindView();
            }
        }
    }
    private void bindView()
    {
        Payment pm = new Payment();
        TableView.DataSource = pm.ProjectPayment(ViewState["pid"]);
        TableView.DataBind();
    }
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        string amount = txtAmount.Text.Trim();
        string beizhu = txtBeizhu.Text.Trim();
        // The id of the payment to change is read from the hidden field hfEditID, not from the
        // grid.
        string pmid = hfEditID.Value;
        // An empty amount cancels the change without a message.
        if (amount != "")
        {
            Payment pm = new Payment();
            bool result = pm.Update(amount,beizhu,pmid);
            if (!result)
            {
                Oper.Reload(Page, "修改失败！");
            }
            else
            {
                 Oper.Reload(Page, "");
            }
        }
    }

    /// <summary>
    /// Running total of the Payment column. It starts at 0 for each request and is added to as each
    /// data row binds, so it is complete by the time the footer binds after the rows.
    /// </summary>
    private decimal sum = 0;
    
    

    protected void TableView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView drv = (DataRowView)e.Row.DataItem;
            // With payments of 100.50 and 200, sum reaches 300.50 before the footer is drawn.
            sum += Convert.ToDecimal(drv["Payment"]);
        }
        if (e.Row.RowType == DataControlRowType.Footer)
        {
            // The total is written into the third footer cell.
            e.Row.Cells[2].Text = "总计金额：<span style='color:#800000'>" + sum + "</span>";
        }


    }
    protected void btnDeleteAll_Click(object sender, EventArgs e)
    {
        // Collects the CID keys of rows whose CBSelect checkbox is ticked; an empty result means
        // nothing was selected and no delete is tried.
        string all = Oper.AllSelectItem(TableView, "CBSelect", "CID", false);
        if (all != "")
        {
            Payment pm = new Payment();
            bool result = pm.DeleteIn(all);
            if (!result)
            {
                Oper.Reload(Page, "失败 没有数据被删除！");
            }
            else
            {
                Oper.Reload(Page, "");
            }
        }
    }
    protected void btnback_Click(object sender, EventArgs e)
    {
        back();
    }
    private void back()
    {
        // Only "payment" and "l" redirect; any other saved type leaves the user on this page.
        string str = ViewState["Type"].ToString();
        switch (str)
        {
            case "payment":
                Response.Redirect("ProjectPayment.aspx?where=" + Server.UrlEncode(ViewState["where"].ToString()) + "&pageindex=" + ViewState["pageindex"].ToString() + "");
                break;
            case "l":
                Response.Redirect("ProjectList.aspx?where=" + Server.UrlEncode(ViewState["where"].ToString()) + "&pageindex=" + ViewState["pageindex"].ToString() + "");
                break;
        }
    }
}

/*
 * Shows one function requirement read-only, with its content, its note and its list of
 * attachments. The page needs cid, where, pageindex and s in the query string. These are kept in
 * ViewState so the back button can return to the list page that s names. If no row matches cid,
 * the controls stay empty.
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

public class Admin_FuntionLook : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected TextBox txtBeizhu;
    protected Repeater rptAccessory;
    protected Literal litContnt;
    protected Button btnback;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request["cid"] != null && Request["where"] != null && Request["pageindex"] != null && Request["s"] != null)
            {
                this.ViewState["pageindex"] = Request["pageindex"];
                this.ViewState["cid"] = Request["cid"];
                this.ViewState["where"] = Request["where"];
                this.ViewState["type"] = Request["s"];
                this.btnback.Visible = true;

                FunctionDemand fd = new FunctionDemand();
                // Uses the query string value directly, which on first load is the same as the one
                // just stored in ViewState.
                DataRow row = fd.SelectRow(Request["cid"]);
                if (row != null)
                {
                    bindRow(row);
                }
            }
            else
            {
                Response.Write("<h1>不要乱跑啊！！！！！</h1>");
            }
        }
    }

    /// <summary>
    /// 绑定行数据
    /// </summary>
    /// <param name="row"></param>
    private void bindRow(DataRow row)
    {
        // Content goes into a Literal, so the editor's HTML is rendered as markup.
        this.litContnt.Text = row["Content"].ToString();
        this.txtBeizhu.Text = row["Beizhu"].ToString();

        // Attachments are looked up by the row's own CID.
        DataTable dt = new FunctionAccessory().SelectDemandAccessory(row["CID"]);
        rptAccessory.DataSource = dt;
        rptAccessory.DataBind();
    }

    /// <summary>
    /// 返回
    /// </summary>
    private void back()
    {
        // Covers four list pages; an unknown s leaves the user on this page.
        string s = this.ViewState["type"].ToString();

        switch (s)
        {
            case "nc":
                Response.Redirect("ProjectNotComplete.aspx?pageindex=" + this.ViewState["pageindex"].ToString() + "");
                break;
            case "v":
                Response.Redirect("ProjectVerify.aspx?pageindex=" + this.ViewState["pageindex"].ToString() + "");
                break;
            case "l":
                Response.Redirect("ProjectList.aspx?where=" + Server.UrlEncode(this.ViewState["where"].ToString()) + "&pageindex=" + this.ViewState["pageindex"].ToString() + "");
                break;
            case "p":
                // "p" leads out of the admin folder to the employee pages, keeping the filter and
                // page.
                Response.Redirect("~/Emp/NotCompleteProject.aspx?where=" + Server.UrlEncode(this.ViewState["where"].ToString()) + "&pageindex=" + this.ViewState["pageindex"].ToString() + "");
                break;
            default:
                break;

        }



    }
    protected void btnback_Click(object sender, EventArgs e)
    {
        back();
    }
}

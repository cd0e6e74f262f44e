/*
 * Edits the content and remark of one function-demand record chosen by the cid query value, and
 * lists its attachments. The first request needs all four of cid, where, pageindex and s;
 * otherwise it only writes a warning heading. On save, update() writes the editor text and remark,
 * and back() picks the page to return to from the s value kept in ViewState.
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

public partial class Admin_FunctionEdit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request["cid"] != null && Request["where"] != null && Request["pageindex"] != null&&Request["s"]!=null)
            {
                ViewState["where"] = Request["where"];
                ViewState["pageindex"] = Request["pageindex"];
                ViewState["cid"] = Request["cid"];
                // The s value is kept as "type" and later picks the return page in back().
                ViewState["type"] = Request["s"];

                btnback.Visible = true;
                
                DataRow row = new FunctionDemand().SelectRow(ViewState["cid"]);
                if (row != null)
                { bindView(row); }
                else 
                {
                    Oper.BackPage(this.Page);
                }
            }
            else
            {
                // The warning is written straight into the response, and no redirect follows.
                Response.Write("<h1>不要乱跑啊！！！！！</h1>");
            }
        }
    }
    private void bindView(DataRow row)
    {
        fckEidter.Value = row["Content"].ToString();
        txtBeizhu.Text = row["Beizhu"].ToString();
        // Attachments are looked up by the loaded row's CID column, not by the query value.
        DataTable dt = new FunctionAccessory().SelectDemandAccessory(row["CID"]);
        rptAccessory.DataSource = dt;
        rptAccessory.DataBind();
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        if (update())
        {
            back();
        }
        else
        {
            // A failed save reloads the page with a message instead of returning.
            Oper.Reload(this.Page, "信息保存失败！");
        }
    }
    private bool update()
    {
        string beizhu = txtBeizhu.Text;
        string content= fckEidter.Value;
        return new FunctionDemand().Update(content,beizhu,ViewState["cid"]);
    }

    private void back()
    {
        string str = ViewState["type"].ToString();
        // Only "nc", "v" and "l" redirect, and only "l" passes the saved filter on; any other
        // value leaves the user on this page.
        switch(str)
        {
            case"nc":
                Response.Redirect("ProjectNotComplete.aspx?pageindex=" + ViewState["pageindex"].ToString() + "");
                break ;
            case"v":
                Response.Redirect("ProjectVerify.aspx?pageindex=" + ViewState["pageindex"].ToString() + "");
                break;
            case"l":
                Response.Redirect("ProjectList.aspx?where=" + Server.UrlEncode(ViewState["where"].ToString()) + "&pageindex=" + ViewState["pageindex"].ToString() + "");
                break;
        }
    }
    protected void btnback_Click(object sender, EventArgs e)
    {
        back();
    }
}

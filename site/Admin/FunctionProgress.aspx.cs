/*
 * Shows the function-progress rows of one project and returns the user to the list page they came
 * from. Page_Load needs all four query values cid, where, pageindex and s; it copies them into
 * ViewState and binds the grid, and back() later rebuilds the return URL from that ViewState.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DataOper;
public class Admin_FunctionProgress : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected GridView TableView;
    protected Button btnback;
    protected HtmlForm form1;
    protected void Page_Load(object sender, EventArgs e)
    {
        // If any of the four values is missing, Oper.BackPage is called instead and nothing is
        // bound.
        if (Request["cid"] != null && Request["where"] != null && Request["pageindex"] != null && Request["s"] != null)
        {
            ViewState["pageindex"] = Request["pageindex"];
            ViewState["fid"] = Request["cid"];
            ViewState["where"] = Request["where"];
            ViewState["type"] = Request["s"];
            bindView();
        }
        else
        {
            Oper.BackPage(this.Page);
        }
    }
    private void bindView()
    {
        FunctionProgress fp = new FunctionProgress();
        TableView.DataSource = fp.SelectFunctionProgress(ViewState["fid"]);
        TableView.DataBind();
    }
    private void back()
    {
        object type = ViewState["type"];
        // The s value picks the target: "nc" and "v" carry only the page index, while "l" also
        // carries the URL-encoded filter; any other value causes no redirect.
        switch (type.ToString())
        {
            case "nc":
                Response.Redirect("ProjectNotComplete.aspx?pageindex=" + ViewState["pageindex"].ToString() + "");
                break;
            case "v":
                Response.Redirect("ProjectVerify.aspx?pageindex=" + ViewState["pageindex"].ToString() + "");
                break;
            case "l":
                Response.Redirect("ProjectList.aspx?where=" + Server.UrlEncode(ViewState["where"].ToString()) + "&pageindex=" + ViewState["pageindex"].ToString() + "");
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

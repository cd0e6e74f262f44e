/*
 * Adds a follow-up entry with a date and remark to the project given by the cid query value. A
 * user is let in only if their permission list contains the IntentionsProjectHFInsert id, an admin
 * is let in, and anyone else is sent back. Without cid, where and pageindex on the first request,
 * the page hands off to Oper.BackPage. Submit saves and reloads for another entry, while
 * save-and-back saves and returns to IntentionsProjectList.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataOper;

public partial class Admin_IndentionProjectHFInsert : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        isLogin.isLoginSystem(this);
        if (isLogin.isUser(this))
        {
            // Convert.ToString turns a null result into "", so no permissions fails the lookup
            // too. Spaces are removed first, so "3, 15" becomes "3,15" and splits into "3" and
            // "15" for an exact string match.
            if (Array.IndexOf(Convert.ToString(new Role().UserPurview(isLogin.getUser())).Replace(" ", "").Split(','), ((int)PurviewType.IntentionsProjectHFInsert).ToString()) < 0)
                Response.Redirect("~/NotPs.aspx", true);
        }
        else if (!isLogin.isAdmin(this))
        {
            isLogin.back(this.Page);
        }
        if (!IsPostBack)
        {
            if (Request["cid"] != null && Request["where"] != null && Request["pageindex"] != null)
            {
                ViewState["where"] = Request["where"];
                ViewState["pageindex"] = Request["pageindex"];
                // The cid value from the query string is stored as "pid", the project the new
                // entry belongs to.
                ViewState["pid"] = Request["cid"];

                txtHFDate.Attributes["readonly"] = "readonly";
            }
            else
            {
                Oper.BackPage(this);
            }
        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        if (Save())
        {
            Oper.Reload(Page, "已保存信息");
        }
        else
        { Oper.MessagePop(Page, "保存信息失败！"); }
    }

    private bool Save()
    {
        string hfdate = txtHFDate.Text.Trim();
        string beizhu = txtBeizhu.Text.Trim();

        IndentionProjectHF hf = new IndentionProjectHF();
        // The date text goes in exactly as entered, even when it is empty.
        return hf.Insert(ViewState["pid"], hfdate, beizhu);
    }
    protected void btnback_Click(object sender, EventArgs e)
    {
        back();
    }
    private void back()
    {
        // Relies on where and pageindex saved to ViewState on the first request.
        Response.Redirect("IntentionsProjectList.aspx?where=" + Server.UrlEncode(ViewState["where"].ToString()) + "&pageindex=" + ViewState["pageindex"].ToString() + "");
    }
    protected void btnSaveBack_Click(object sender, EventArgs e)
    {
        if (Save())
        {
            back();
        }
        else
        { Oper.MessagePop(Page, "保存信息失败！"); }
    }
}

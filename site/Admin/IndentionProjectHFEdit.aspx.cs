/*
 * Lets a user review and edit the follow-up records of an intended project: list them, delete the
 * ticked ones, or change one record's date and note. Regular users need the
 * IntentionsProjectHFEidt permission code; administrators are let in directly, and anyone else is
 * sent to the login page. The page needs cid, where and pageindex in the query string. cid is kept
 * as "pid" to load the records, while where and pageindex let back() return to the
 * intended-project list. Every change reloads the page to show the result.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataOper;

public class Admin_IndentionProjectHFEdit : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected TextBox txtIDate;
    protected TextBox txtBeizhu;
    protected Button btnSubmit;
    protected GridView TableView;
    protected Button btnPTestAll;
    protected HiddenField hfEditID;
    protected Button btnBack;
    protected HtmlForm Myform;

    public bool eidt;
    protected void Page_Load(object sender, EventArgs e)
    {
        #region 权限判断
        //判断是否登录
        isLogin.isLoginSystem(this);
        //判断首选项
        if (isLogin.isUser(this))
        {
            //获取 COOKIE
            HttpCookie cookie = Request.Cookies["@UserName"];
            this.ViewState["@UserName"] = cookie.Value;     //判断用户拥有权限的值

            Role role = new Role();
            object objPs = role.UserPurview(cookie.Value);  //获取用户权限 没权限则停止加载
            if (objPs != null && objPs.ToString() != "")
            {
                string[] ps = objPs.ToString().Split(',');    //拆分所有的权限值
                for (int i = 0; i < ps.Length; i++)
                {
                    if (ps[i] != "")
                    {
                        // Each code is trimmed before conversion; non-numeric codes make
                        // Convert.ToInt32 throw.
                        int s = Convert.ToInt32(ps[i].Trim());
                        switch (s)
                        {
                            case (int)PurviewType.IntentionsProjectHFEidt:    //修改客户功能 修改有意项目查看记录
                                eidt = true;
                                break;

                            default:
                                break;
                        }
                        // Stops scanning once the one right this page uses has been found.
                        if (eidt)
                        {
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
            if (!eidt)
            {
                // A user whose rights do not include editing follow-ups is turned away.
                Response.Redirect("~/NotPs.aspx", true);
            }
        }
        else if (isLogin.isAdmin(this))
        {
            //管理员
            this.eidt = true;
        }
        else
        {
            //验证失败跳转回登录页面
            isLogin.back(this.Page);
        }
        #endregion

        if (!IsPostBack)
        {
            if (Request["cid"] != null && Request["where"] != null && Request["pageindex"] != null)
            {
                this.ViewState["where"] = Request["where"];
                this.ViewState["pageindex"] = Request["pageindex"];
                this.ViewState["pid"] = Request["cid"];
                //文本框只读
                this.txtIDate.Attributes["readonly"] = "readonly";
                bindView();
            }
            else
            {
                // Without all three parameters, the user is sent back.
                Oper.BackPage(this);
            }
        }
    }

    private void bindView()
    {
        IndentionProjectHF ipl = new IndentionProjectHF();
        // Loads all follow-up rows for this project, with no paging.
        this.TableView.DataSource = ipl.SelectAll(this.ViewState["pid"]);
        this.TableView.DataBind();
    }

    /// <summary>
    /// 批量删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDeleteAll_Click(object sender, EventArgs e)
    {
        // An empty string means no row was ticked, and nothing is deleted.
        string DeleteCID = Oper.AllSelectItem(TableView, "CBSelect", "CID", false);
        if (DeleteCID != "")
        {
            IndentionProjectHF eo = new IndentionProjectHF();
            bool ok = eo.DeleteIn(DeleteCID);

            if (ok == false)
            {
                Oper.Reload(this.Page, "删除失败！");
                return;
            }
            Oper.Reload(this.Page, null);
        }
    }

    /// <summary>
    /// 返回
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnback_Click(object sender, EventArgs e)
    {
        back();
    }

    /// <summary>
    /// 返回
    /// </summary>
    private void back()
    {
        // The filter is URL-encoded because it can contain spaces and quotes.
        Response.Redirect("IntentionsProjectList.aspx?where=" + Server.UrlEncode(this.ViewState["where"].ToString()) + "&pageindex=" + this.ViewState["pageindex"].ToString() + "");
    }


    /// <summary>
    /// Saves an edit: hfEditID names the record, and both it and the date must be non-empty, while
    /// the note may be blank.
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        string cid = this.hfEditID.Value.Trim();
        string iDate = this.txtIDate.Text.Trim();
        string beizhu = this.txtBeizhu.Text.Trim();
        if (cid != "" && iDate != "")
        {
            IndentionProjectHF ef = new IndentionProjectHF();
            // A false result is reported on reload, and the handler stops there.
            if (!ef.Update(iDate, beizhu, cid))
            {
                Oper.Reload(this.Page, "修改失败！");
                return;
            }
            Oper.Reload(this.Page, null);
        }
    }

}

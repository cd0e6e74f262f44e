/*
 * Lists the current user's projects with completion flag "0", with a name filter and paging,
 * through the same Project queries used for completed projects. CodeUp and ProgressNew redirect
 * back here with where and pageindex, which on first load restore the filter in ViewState and the
 * pager's page. bindCount must run before bindView whenever the filter changes, because it sets
 * the pager's RecordCount, which paging relies on.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataOper;
using Wuqi.Webdiyer;  //插入使用的类

public partial class Emp_NotCompleteProject : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        isLogin.isUserLogin(this.Page);  //检查是否登陆
        HttpCookie cookies = Request.Cookies["@UserName"];  //当前编程人员ID
        // This runs on every request, postbacks included, since both queries filter by this user
        // ID.
        this.ViewState["@UserName"] = cookies.Value;
        if (!IsPostBack)
        {
            if (Request["where"] != null)
            {
                this.ViewState["PName"] = Request["where"];  //用于模糊查询
            }
            else
            {
                this.ViewState["PName"] = "";   
            }           
            // The count is set first, then the page index from the query string, and only then are
            // the rows bound.
            bindCount();
            if (Request["pageindex"] != null)
            {
                try
                {
                    // Non-numeric input is ignored by the empty catch and leaves the default page.
                    PagerButtom.CurrentPageIndex = Convert.ToInt32(Request["pageindex"]);
                }
                catch (Exception)
                {
                    
                }
            }           
            bindView();
        }
    }
    private void bindView()
    {       
        Project oPro =new Project();   
        // The flag is the literal "0" rather than a ViewState value, which is what separates this
        // list from the completed one.
        TableView.DataSource = oPro.SelectProgrammerProject(PagerButtom, this.ViewState["PName"],"0",this.ViewState["@UserName"]);
        TableView.DataBind();
    }
    //统计总记录数
    private void bindCount()
    {
        Project oPro = new Project();
        PagerButtom.RecordCount = oPro.SelectProgrammerProjectCount(this.ViewState["PName"].ToString(),"0",this.ViewState["@UserName"]);
    }
    //查询
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        string query=txtQuery.Text.Trim();
        // A blank query changes nothing; the previous filter stays in effect.
        if (query != "")
        {
            this.ViewState["PName"] = query;
            bindCount();
            bindView();
        }
    }
    //分页处理
    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        bindView();
    }
    //显示所有
    protected void btnShowAll_Click(object sender, EventArgs e)
    {
        this.ViewState["PName"] = "";
        // Clearing PName to "" removes the name filter, so the count and rows cover all of this
        // user's uncompleted projects.
        bindCount();
        bindView();
    }
}

/*
 * Shows the progress history of one item and records a new percentage for it. Page_Load requires
 * cid, where and pageindex in the query string. It keeps them in ViewState and rebinds TableView
 * from FunctionProgress.SelectFunctionProgress on every request, or calls Oper.BackPage if any is
 * missing. btnSubmit_Click parses txtProgress and saves the value with today's date through
 * FunctionProgress.Insert. When Insert returns true, the user is redirected to
 * NotCompleteProject.aspx with the saved filter and page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataOper;
using Wuqi.Webdiyer;

public partial class Programmer_ProgressNew : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["cid"] != null && Request["where"] != null && Request["pageindex"] != null)
        {
            this.ViewState["where"] = Request["where"];
            this.ViewState["pageindex"] = Request["pageindex"];
            this.ViewState["fid"] = Request["cid"];
            // bindView runs on postbacks too, so the grid is filled again before the submit
            // handler runs.
            bindView();
        }
        else
        {
            Oper.BackPage(this.Page);
        }
    }
    //抓取进度数据
    private void bindView()
    { 
        FunctionProgress oPro = new FunctionProgress();
        TableView.DataSource = oPro.SelectFunctionProgress(this.ViewState["fid"]);
        TableView.DataBind();
    }
    //执行后退返回命令
    private void back()
    {
         Response.Redirect("NotCompleteProject.aspx?where=" + this.ViewState["where"].ToString() + "&pageindex=" + this.ViewState["pageindex"].ToString() + "");       
    }
    //后退
    protected void btnback_Click(object sender, EventArgs e)
    {
        back();
    }
    //提交
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string NewProgress = this.txtProgress.Text.Trim();
        // Blank input does nothing at all: no message is shown and nothing is inserted.
        if (NewProgress != "")
        {
            // The value stays 0 if Convert.ToInt32 throws below.
            int intProgress = 0;
            try
            {
                intProgress = Convert.ToInt32(NewProgress);
            }
            catch (Exception )
            {
                Oper.Reload(this.Page, "输入的有效值 ");
            }
            if (intProgress < 0)
            {
                Oper.Reload(this.Page, "输入的有效值 ");
            }
            // Example: 120 stops here and returns before anything is stored, while 100 passes.
            if (intProgress > 100)
            {
                Oper.Reload(this.Page, "值超出100%");
                return;
            }
            FunctionProgress oProgress = new FunctionProgress();
            bool flag=oProgress.Insert(this.ViewState["fid"],DateTime.Now.ToShortDateString(),intProgress);  
            // Only a true result leaves the page; on false the save-failed message is shown and
            // the user stays here.
            if(flag)
            {
                back();
            }
            else
            {
                Oper.Reload(this.Page, "设置进度 保存失败！ ");  
            }  
          
        }
    }
}

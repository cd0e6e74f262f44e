/*
 * Uploads a code archive for one item and records it. Page_Load copies cid, where and pageindex
 * from the query string into ViewState, or calls Oper.BackPage when any of them is missing.
 * btnSubmit_Click builds a file name from the cid and Oper.DateTimeID and passes it to Oper.Upload
 * for ~/ProjectCode/. It then stores a row through FunctionCode.Insert, and back redirects to
 * NotCompleteProject.aspx with the saved where and pageindex, so that list reopens on the same
 * filter and page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using DataOper;
using Wuqi.Webdiyer;

public partial class Programmer_CodeUp : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // All three parameters are needed here, because btnSubmit_Click and back read them from
        // ViewState.
        if (Request["cid"] != null && Request["where"] != null && Request["pageindex"] != null)
        {
            this.ViewState["where"] = Request["where"];
            this.ViewState["pageindex"] = Request["pageindex"];
            this.ViewState["fid"] = Request["cid"];
        }
        else
        {
            Oper.BackPage(this.Page);
        }
    }
    //提交
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string beizhu = this.txtBeizhu.Text.Trim();   
        // The extension is lower-cased before it becomes part of the stored name, so "A.ZIP"
        // yields ".zip".
        string fileExtension = System.IO.Path.GetExtension(FileUpload.FileName).ToLower();
        string filename="";
        try
        {           
            // Example: cid 12 gives "12_" followed by the DateTimeID value and ".zip".
            filename=this.ViewState["fid"].ToString()+"_"+Oper.DateTimeID()+fileExtension;                
            Oper.Upload(FileUpload, new string[] { ".ZIP" ,".zip",".rar",".RAR"}, 100, Server.MapPath("~/ProjectCode/"), filename);
        }
        catch (Exception ex)
        {
            Oper.Reload(this.Page, ex.Message);   
        }   
        FunctionCode oCode = new FunctionCode();
        // The date is written as a short date string in the server's current culture.
        oCode.Insert(this.ViewState["fid"].ToString(), filename, beizhu, DateTime.Now.ToShortDateString());
        back();    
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
}

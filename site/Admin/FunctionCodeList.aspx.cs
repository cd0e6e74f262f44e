/*
 * Lists the code files attached to one project function and lets the user delete entries in bulk
 * or replace one entry's file with a new archive. The page needs cid, where, pageindex and s in
 * the query string. On first load these are copied into ViewState, with cid stored as "fid", and
 * every later handler reads them from there. The value of s decides which list page back() returns
 * to, carrying the page index and, for the project list, the filter.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataOper;

public class Admin_FunctionCodeList : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected GridView TableView;
    protected Button btnPTestAll;
    protected FileUpload FileUpload;
    protected Button btnRep;
    protected HiddenField hfEditID;
    protected Button btnBack;
    protected HtmlForm Myform;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // If any of the four parameters is missing, the user is sent back instead of seeing an
            // empty grid.
            if (Request["cid"] != null && Request["where"] != null && Request["pageindex"] != null && Request["s"] != null)
            {
                this.ViewState["where"] = Request["where"];
                this.ViewState["pageindex"] = Request["pageindex"];
                this.ViewState["fid"] = Request["cid"];
                this.ViewState["type"] = Request["s"];
                bindView();
            }
            else
            {
                Oper.BackPage(this.Page);
            }
        }
    }

    /// <summary>
    /// 绑定
    /// </summary>
    private void bindView()
    {
        // Rows are chosen by the function ID kept in ViewState.
        TableView.DataSource = new FunctionCode().SelectFunctionCode(this.ViewState["fid"]);
        TableView.DataBind();
    }

    /// <summary>
    /// 批量删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDeleteAll_Click(object sender, EventArgs e)
    {
        // An empty string means no row was ticked, and nothing happens.
        string DeleteCID = Oper.AllSelectItem(TableView, "CBSelect", "CID", false);
        if (DeleteCID != "")
        {
            FunctionCode fc = new FunctionCode();
            bool ok = fc.DeleteIn(DeleteCID);

            if (ok == false)
            {
                Oper.Reload(this.Page, "失败 没有数据被删除！");
                return;
            }
            Oper.Reload(this.Page, "");
        }
    }

    /// <summary>
    /// 替换错误文件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnRep_Click(object sender, EventArgs e)
    {
        // An empty value means no row was chosen; the handler then skips the upload and goes
        // straight to back().
        string ActID = hfEditID.Value;   //获取当前编辑行 ID
        if (ActID != "")
        {
            //上传
            string extension = System.IO.Path.GetExtension(FileUpload.FileName).ToLower();
            string uploadfile = "";
            try
            {
                // The file name is the function ID, an underscore, the Oper.DateTimeID value and
                // the extension; for fid 12 it starts "12_" and ends ".zip".
                uploadfile = this.ViewState["fid"].ToString() + "_" + Oper.DateTimeID() + extension;  //文件名称
                // Only .zip and .rar archives, in either case, are passed as allowed, and the file
                // goes to the ProjectCode folder.
                Oper.Upload(this.FileUpload,
                    new string[] { ".ZIP", ".zip", ".rar", ".RAR" },
                    100, Server.MapPath("~/ProjectCode/"),
                    uploadfile);
            }
            catch (Exception ex)
            {
                Oper.Reload(this.Page, ex.Message);
            }

            FunctionCode fc = new FunctionCode();
            // Points the selected record at the newly uploaded file name.
            bool ok = fc.UpdateFile(uploadfile, ActID);
            if (ok == false)
            {
                Oper.Reload(this.Page, " 错误文件替换操作失败");
            }
            else
            {
                Oper.Reload(this.Page, null);
            }
        }

        //返回上一页
        back();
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
        // Handles "nc", "v" and "l"; any other value falls through without a redirect.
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
                Response.Redirect("ProjectList.aspx?where=" + this.ViewState["where"].ToString() + "&pageindex=" + this.ViewState["pageindex"].ToString() + "");
                break;

        }


    }

}

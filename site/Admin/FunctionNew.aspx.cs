/*
 * Adds a function requirement to a project: rich-text content, a note, a date and any uploaded
 * attachments, all saved in one database transaction. The page needs cid, where and pageindex in
 * the query string; these go into ViewState for save() and for back(), which returns to the
 * project list. save() inserts the requirement, then one attachment record for each non-empty
 * uploaded file, keyed by the requirement's returned ID. It then updates the project's state and
 * commits only if every step succeeds.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataOper;

public class Admin_FunctionNew : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected TextBox txtBeizhu;
    protected TextBox txtIDate;
    protected FileUpload FileUpload;
    protected FredCK.FCKeditorV2.FCKeditor fckEidter;
    protected Button btnSubmitBack;
    protected Button btnSubmit;
    protected Button btnback;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request["cid"] != null && Request["where"] != null && Request["pageindex"] != null)
            {
                // The date box is read-only in the browser; save() uses today's date when it is
                // empty.
                this.txtIDate.Attributes["readonly"] = "readonly";
                this.btnback.Visible = true;

                this.ViewState["where"] = Request["where"];
                this.ViewState["pageindex"] = Request["pageindex"];
                this.ViewState["cid"] = Request["cid"];
            }
            else
            {
                Response.Write("<h1>不要乱跑啊！！！！！</h1>");
            }

        }
    }

    /// <summary>
    /// 保存提交
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        save();
        Oper.Reload(this.Page, "已保存信息！");
    }

    /// <summary>
    /// 保存信息
    /// </summary>
    private void save()
    {
        SqlConnection conn = new SqlConnection(SqlHelper.conn);
        conn.Open();
        // Every database call below takes st, so they commit or roll back together.
        SqlTransaction st = conn.BeginTransaction();

        try
        {
            string content = this.txtBeizhu.Text.Trim();    //备注
            // An empty date falls back to today's date in the server's short date format.
            string iDate = this.txtIDate.Text.Trim() == "" ? DateTime.Now.ToShortDateString() : this.txtIDate.Text.Trim();     //时间
            if (content == "")
            {
                // A default note is used when none is entered.
                content = "项目 新增功能需求";
            }
            // The returned key links each attachment row to this requirement.
            object o = new FunctionDemand().Insert(this.ViewState["cid"], this.fckEidter.Value, iDate, content, st);//插入需求备注
            //文件
            FunctionAccessory fa = new FunctionAccessory();
            //保存文件
            for (int i = 0; i < Request.Files.Count; i++)
            {
                HttpPostedFile uploadFile = Request.Files[i];
                if (uploadFile.ContentLength > 0)
                {
                    string WebFileName = uploadFile.FileName;   //网络文件名称
                    // The stored name is the project ID followed by the uploaded file's own name:
                    // cid 7 and "spec.doc" give "7spec.doc".
                    string filename = System.IO.Path.GetFileName(this.ViewState["cid"].ToString() + System.IO.Path.GetFileName(uploadFile.FileName));   //相对于网站根目录的文件存放文件名
                    string path = Server.MapPath("~/ProjectAccessory/") + filename;    //存放路径
                    uploadFile.SaveAs(path); //存服务器硬盘
                    fa.Insert(o, WebFileName, filename, st); //存储信息
                }
            }
            //存储 状态
            new Project().VerifyNotComplete(this.ViewState["cid"], st);

            st.Commit();
        }
        catch (Exception)
        {
            // Any failure, including a file save error, undoes all database writes made through
            // st.
            st.Rollback();
            Oper.Reload(this.Page, "错误  保存 信息失败！！");
        }
        finally
        {
            //关闭数据库连接
            conn.Close();
        }
    }

    /// <summary>
    /// 保存、返回
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSubmitBack_Click(object sender, EventArgs e)
    {
        save();
        back();
    }

    /// <summary>
    /// 返回
    /// </summary>
    private void back()
    {
        // The filter is URL-encoded because it carries spaces and quotes.
        Response.Redirect("ProjectList.aspx?where=" + Server.UrlEncode(this.ViewState["where"].ToString()) + "&pageindex=" + this.ViewState["pageindex"].ToString() + "");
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
}

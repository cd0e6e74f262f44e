/*
 * Shows the administrator activity log in a paged grid, lets an administrator filter it by IP
 * address, and lets them purge old entries or the whole log. On first load Page_Load stores an
 * empty filter in ViewState, sets the pager total, binds the grid and fills the three drop-downs.
 * PageCount and bindView both read ViewState["where"], so after any change to the filter PageCount
 * must run before bindView to keep the page count and the rows in step.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataOper;

public class Admin_Adminlog : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected DropDownList ddlIPNumber;
    protected DropDownList ddlUserName;
    protected Button btnLook;
    protected DropDownList ddlIDate;
    protected Button btnDelete;
    protected Button btnDeleteAll;
    protected GridView view_log;
    protected Wuqi.Webdiyer.AspNetPager PagerButtom;
    protected HtmlForm Myform;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on postbacks too, so every button handler is reached only after this admin check.
        isLogin.isAdminLogin(this);
        if (!IsPostBack)
        {
            // An empty string means no filter; PageCount and bindView call ToString on this entry,
            // so it must be set before they run.
            this.ViewState["where"] = "";
            PageCount();
            bindView();
            bindIDate();
            Oper.FillDwList(new AdminLog().IPNumberList(), this.ddlIPNumber, true);
            Oper.FillDwList(new AdminLog().FillUserName(), this.ddlUserName, true);
        }
    }

    /// <summary>
    /// 绑定时间
    /// </summary>
    private void bindIDate()
    {
        // Values "1" to "5" are the keys btnDelete_Click switches on; "0" is the placeholder, and
        // choosing it makes the delete do nothing.
        ddlIDate.Items.Add(new ListItem("选择", "0"));
        ddlIDate.Items.Add(new ListItem("一周前", "1"));
        ddlIDate.Items.Add(new ListItem("一个月", "2"));
        ddlIDate.Items.Add(new ListItem("三个月", "3"));
        ddlIDate.Items.Add(new ListItem("半年", "4"));
        ddlIDate.Items.Add(new ListItem("一年", "5"));
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    private void bindView()
    {
        view_log.DataSource = new AdminLog().Select(PagerButtom, this.ViewState["where"].ToString());
        view_log.DataBind();
    }

    private void PageCount()
    {
        // The total under the same filter lets the pager work out how many pages there are.
        PagerButtom.RecordCount = new AdminLog().SelectCount(this.ViewState["where"].ToString());
    }

    /// <summary>
    /// 查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnLook_Click(object sender, EventArgs e)
    {
        string ip = this.ddlIPNumber.SelectedValue;
        // "0" is treated as the no-choice entry; any other IP becomes an equality filter, with
        // single quotes doubled.
        if (ip != "0")
        {
            this.ViewState["where"] = " where IPNumber='" + ip.Replace("'", "''") + "'";
        }
        else
        {
            this.ViewState["where"] = "";
        }
        // Resets to page 1 because the old page index may lie past the end of the new, smaller
        // result.
        PagerButtom.CurrentPageIndex = 1;
        PageCount();
        bindView();
    }

    /// <summary>
    /// 根据时间删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string date = this.ddlIDate.SelectedValue;
        if (date != "0")
        {
            // The cutoff is counted back from now, so option "3" chosen on 15 April gives 15
            // January.
            DateTime dt = DateTime.Now;
            switch (date)
            {
                case "1":
                    dt = dt.AddDays(-7);
                    break;
                case "2":
                    dt = dt.AddMonths(-1);
                    break;
                case "3":
                    dt = dt.AddMonths(-3);
                    break;
                case "4":
                    dt = dt.AddMonths(-6);
                    break;
                case "5":
                    dt = dt.AddYears(-1);
                    break;
            }
            // Removes rows dated on or before the cutoff; ToShortDateString drops the time and
            // formats the date in the server's culture.
            string sql = "Delete From [J1_Adminlog]" + @"  where IDate <= '" + dt.ToShortDateString() + "'";
            int num = 0;
            using (SqlConnection conn = new SqlConnection(SqlHelper.conn))
            {
                conn.Open();
                SqlCommand cm = new SqlCommand();
                cm.Connection = conn;
                cm.CommandText = sql;
                num = cm.ExecuteNonQuery();
                object o = cm.ExecuteScalar();
            }
            AdminLog.Push("日志管理 - 删除" + dt.ToShortDateString() + "之后的管理日志" + num + " 行");
            Oper.Reload(this.Page, "已删除" + num + "行记录");
        }
    }

    /// <summary>
    /// 全部删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void DeleteAll_Click(object sender, EventArgs e)
    {
        // No WHERE clause, so every row of the log table is removed.
        string sql = "Delete From [J1_AdminLog]";
        int num = 0;
        using (SqlConnection conn = new SqlConnection(SqlHelper.conn))
        {
            conn.Open();
            SqlCommand cm = new SqlCommand();
            cm.Connection = conn;
            cm.CommandText = sql;
            num = cm.ExecuteNonQuery();
        }
        AdminLog.Push("日志管理 - 删除所有管理日志");
        Oper.MessagePop(this, "已删除所有选项！");
        Oper.Reload(this.Page, "已删除" + num + "行记录");
    }
    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        // Only a rebind is needed here, because neither the filter nor the record count has
        // changed.
        bindView();
    }
}

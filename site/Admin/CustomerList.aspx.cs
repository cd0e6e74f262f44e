/*
 * Shows a paged, filterable grid of customers and gates each action by the logged-in account's
 * rights. Page_Load first sets the permission flags: a user gets them from a comma-separated
 * purview list, and an admin gets every flag except MyCustLook. Purview then renders the new and
 * delete buttons, and on first load a ColumnParameter filter is built from the query string.
 * bindCount must run before bindView so the pager has its RecordCount before the rows are fetched.
 * bindView saves the filter to ViewState["where"], which postbacks read back, and row binding
 * shows the edit and add links only when the matching flag is set.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using DataOper;

public partial class Admin_CustomerList : System.Web.UI.Page
{
    /// <summary>
    /// Current filter. It is rebuilt from the query string on first load and restored from
    /// ViewState["where"] on postback, so every event handler relies on Page_Load having set it
    /// first.
    /// </summary>
    private ColumnParameter columnParameter;
    public bool Insert;    //true则有操作权限
    public bool Delete;
    public bool Update;
    public bool Look;
    /// <summary>
    /// When set, bindCount and bindView add a Sales filter on the logged-in user name, so only that
    /// user's customers are counted and listed.
    /// </summary>
    public bool MyCustLook; //只能查看自己的客户
    public bool ProjectAdd; //true则有操作权 
    public bool IntProjectAdd;
    protected void Page_Load(object sender, EventArgs e)
    {

        // Any caller that is neither a user nor an admin is sent back by isLogin.back.
        if (isLogin.isUser(this))
        {
            HttpCookie cookUserName = Request.Cookies["@UserName"];
            // Keeps the user name across postbacks, because bindView and bindCount read it from
            // ViewState for the Sales filter.
            ViewState["@UserName"] = cookUserName.Value;
            object obj = new Role().UserPurview(cookUserName.Value);
            if (obj != null && obj.ToString() != "")
            {
                
                // The purview is a comma-separated list of numeric codes. Empty entries, such as
                // the one after a trailing comma, are skipped, and each other entry is parsed and
                // compared with the PurviewType values.
                string[] a = obj.ToString().Split(',');
                for (int i = 0; i < a.Length; i++)
                {
                    if (a[i] != "")
                    {

                        // Each code sets at most one flag, and codes that match none of the listed
                        // PurviewType values are ignored.
                        if (Convert.ToInt32(a[i].Trim()) == (int)PurviewType.CustListAdd)
                        {
                            Insert = true;
                        }
                        else if (Convert.ToInt32(a[i]) == (int)PurviewType.CustListDelete)
                        {
                            Delete = true;
                        }
                        else if (Convert.ToInt32(a[i]) == (int)PurviewType.CustListEdit)
                        {
                            Update = true;
                        }
                        else if (Convert.ToInt32(a[i]) == (int)PurviewType.CustListLook)
                        {
                            Look = true;
                        }
                        else if (Convert.ToInt32(a[i]) == (int)PurviewType.PruductAdd)
                        {
                            ProjectAdd = true;
                        }
                        else if (Convert.ToInt32(a[i]) == (int)PurviewType.IntentionsProjectAdd)
                        {
                            IntProjectAdd = true;
                        }
                        else if (Convert.ToInt32(a[i]) == (int)PurviewType.CustMyListLook)
                        {
                            MyCustLook = true;
                        }
                    }
                }
            }
            else
            {
                // An empty or missing purview list means no rights at all.
                Response.Redirect("~/NotPs.aspx", true);
            }

            // Viewing needs either the full-list right or the own-customers right; the other
            // rights alone are not enough.
            if (!Look&&!MyCustLook)
            {
                Response.Redirect("~/NotPs.aspx", true);
            }
        
        }
        else if (isLogin.isAdmin(this))
        {
            Insert = true;
            Delete = true;
            Update = true;
            Look = true;
            ProjectAdd = true;
            IntProjectAdd = true;
        }
        else 
            isLogin.back(Page); 
        // Runs on every request, postbacks included, so the buttons always reflect the current
        // flags.
        Purview();
        if (!IsPostBack)
        {
            if (Request["where"] != null)
            {
                // The where value is passed to ColumnParameter as it is. CustomerNew sends this
                // value back here so the list reopens with the same filter.
                columnParameter = new ColumnParameter(Request["where"]);
            }
            else
            {
                columnParameter = new ColumnParameter();
            }
            if (Request["class"] != null)
            {
                // A non-numeric class value is ignored, and the list is then shown without the
                // class filter.
                try
                {
                    int classFlag = Convert.ToInt32(Request["class"]);
                    columnParameter.Add("CustClass", classFlag,SqlDbType.Int);
                }
                catch(Exception ex)
                {
                }
            }
            // Counting comes first so the pager knows the total before its page index is set and
            // the rows are fetched.
            bindCount();
            if (Request["pageindex"] != null)
            {
                try
                {
                    // A bad pageindex is ignored, and the pager keeps its current page.
                    PagerButtom.CurrentPageIndex = Convert.ToInt32(Request["pageindex"]);
                }
                catch (Exception ex)
                {
                }
            }
            bindView();
            
        }
        else
        {
            // On postback the filter saved by bindView or btnShowAll_Click comes back from
            // ViewState.
            columnParameter = (ColumnParameter)ViewState["where"];
        }
    }

    private void Purview()
    {

        // Without the insert right the same button is rendered disabled. Bulk delete is enabled
        // only with the delete right.
        if (Insert)
        {
            litNew.Text = "<input id=\"btnNew\" class=\"btn\" type=\"button\" value=\"新增客户\" onclick=\"location.href='CustomerNew.aspx?New=new'\" />";
        }
        else
        {
            litNew.Text = "<input id=\"btnNew\" class=\"btn\" type=\"button\" value=\"新增客户\" onclick=\"location.href='CustomerNew.aspx?New=new'\" disabled=\"disabled\" />";
        }
        btnPTestAll.Enabled = Delete;

    }
    /// <summary>
    /// Fetches the pager's current page using the filter's where clause and parameters, binds it,
    /// and saves the filter so postbacks and page changes reuse it.
    /// </summary>
    private void bindView()
    {
        Customer c = new Customer();
        if (MyCustLook)
        {
            columnParameter.Add("Sales",ViewState["@UserName"], SqlDbType.Int);
        }
        string query=columnParameter.Where;
        TableView.DataSource = c.SelectAll(PagerButtom,query,columnParameter.SqlParamenterList);
        TableView.DataBind();
        ViewState["where"] =columnParameter;
    }

    /// <summary>
    /// Sets the pager total from the same filter that bindView uses, so the page count matches the
    /// rows.
    /// </summary>
    private void bindCount()
    {
        Customer c = new Customer();
        if (MyCustLook) columnParameter.Add("Sales", ViewState["@UserName"], SqlDbType.Int);
        PagerButtom.RecordCount = c.SelectCountOld(columnParameter.Where,columnParameter.SqlParamenterList);
    }
    /// <summary>
    /// An empty search box does nothing. Otherwise the old filter is replaced by a prefix match on
    /// the field chosen in ddlQueryClass: choice "3" with "Li" matches CustName like "Li%". Any
    /// other choice leaves the filter unchanged.
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        string strQuery = txtQuery.Text.Trim();
        if (strQuery != "")
        {
            string classFlag = ddlQueryClass.Text;
            switch (classFlag)
            {
                case "1":
                    columnParameter.Clear().Add("CustQQ", " like ", "CustQQ", strQuery + "%",SqlDbType.NVarChar);
                    break;
                case "2":
                    columnParameter.Clear().Add("CustWW", " like ", "CustWW", strQuery + "%", SqlDbType.NVarChar);
                    break;
                case "3":
                    columnParameter.Clear().Add("CustName", " like ", "CustName", strQuery + "%", SqlDbType.NVarChar);
                    break;
           
            }
            bindCount();
            bindView();
        }
    }
    protected void btnPTestAll_Click(object sender, EventArgs e)
    {
        // Collects the CID values of the checked CBSelect boxes into a string; nothing happens
        // when no box is checked.
        string strDelect=Oper.AllSelectItem(this.TableView, "CBSelect", "CID", false);
        if (strDelect != "")
        {
            Customer oCust=new Customer();
            // Checks whether any selected customer is tied to project data before DeleteIn runs.
            bool f = oCust.isExistInner(strDelect);
            if (f == true)
            {
                Oper.Reload(Page, "要删除的客户中存在与项目信息相关者！ 无法删除！", new string[0]);
            }
            bool n = oCust.DeleteIn(strDelect);
            if (n == true)
            {
                // After a delete the count and the rows are both rebuilt so the pager total drops.
                bindCount();
                bindView();
            }
            else
            {
                Oper.MessagePop(Page , "删除操作失败！");
            }
        }
    }
    /// <summary>
    /// The pager has already moved to the new index, so only the rows are fetched again, with the
    /// same RecordCount.
    /// </summary>
    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        bindView();
    }
    protected void btnShowAll_Click(object sender, EventArgs e)
    {
        // Drops all filters, including the class filter from the query string. Users with
        // MyCustLook still get their Sales filter added by bindCount and bindView.
        ViewState["where"] = columnParameter.Clear();
        bindCount();
        bindView();
    }
    protected void TableView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Only data rows are handled; header and footer rows carry no DataItem.
            DataRowView row = (DataRowView)e.Row.DataItem;
            #region WW
            Literal litWW = (Literal)e.Row.FindControl("litWW");
            if (row["CustWW"] != null && row["CustWW"].ToString().Trim() != "")
            {

                    // The value is URL-encoded because it is placed into two query strings.
                    string ww = HttpUtility.UrlEncode(row["CustWW"].ToString());
                    litWW.Text =
                        " <a target=\"_blank\" href=\"http://amos.im.alisoft.com/msg.aw?v=2&uid=" + ww + "&site=cntaobao&s=1&charset=utf-8\" ><img border=\"0\" src=\"http://amos.im.alisoft.com/online.aw?v=2&uid=" + ww + "&site=cntaobao&s=1&charset=utf-8\" alt=\"联系我！\" /></a>";
            }
            #endregion
            #region QQ
            Literal litQQ = (Literal)e.Row.FindControl("litQQ");
            if (row["CustQQ"] != null && row["CustQQ"].ToString().Trim() != "")
            {
                    string qq = HttpUtility.UrlEncode(row["CustQQ"].ToString());
                    litQQ.Text = "<a href=\"tencent://message/?uin=" + qq + "&amp;&amp;Site=LICENSE_ShopEx&amp;&amp;Menu=yes\" target=\"_blank\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=1:" + qq + ":14\"></a>";

            }
            #endregion
            #region Url
            Literal litUrl = (Literal)e.Row.FindControl("litUrl");
            // With no URL but a CustQQ value, the cell links to a page built from the QQ number
            // instead.
            if (row["CustUrl"] != null && row["CustUrl"].ToString().Trim() != "")
            {

                    litUrl.Text = "<a href=\"" + HttpUtility.HtmlAttributeEncode(BuilderUrl(row["CustUrl"].ToString())) + "\" target=\"_blank\" >" + HttpUtility.HtmlEncode(row["CustUrl"].ToString()) + "</a>";

            }
            else
                if (row["CustQQ"] != null && row["CustQQ"].ToString().Trim() != "")
                {

                    litUrl.Text = "<a href=\"http://user.qzone.qq.com/" + HttpUtility.UrlEncode(row["CustQQ"].ToString()) + "\" target=\"_blank\" >" + HttpUtility.HtmlEncode(row["CustQQ"].ToString()) + ".com</a>";

                }
                #endregion
            #region Email
            Literal litEmail = (Literal)e.Row.FindControl("litEmail");
            // Same fallback as for the URL: use the email if present, otherwise build a mailto
            // from CustQQ plus the qq.com domain.
            if (row["CustEMAIL"] != null && row["CustEMAIL"].ToString() != "")
            {
                
                    litEmail.Text = "<a href=\"mailto:" + HttpUtility.HtmlAttributeEncode(row["CustEMAIL"].ToString()) + "\" >EMAIL</a>";
            }
            else
                if (row["CustQQ"] != null && row["CustQQ"].ToString().Trim() != "" )
                {
                        litEmail.Text = "<a href=\"mailto:" + HttpUtility.HtmlAttributeEncode(row["CustQQ"].ToString()) + "@qq.com\" >QQ_EMAIL</a>";
                   
                }
                #endregion
            #region CustEdit

            Literal litCustEdit = (Literal)e.Row.FindControl("litCustEdit");
            // The edit link is shown only with the update right; the locationUrl script receives
            // the target page and the row's CID.
            if(Update ==true)
                litCustEdit.Text = "<a href=\"#\" onclick=\"locationUrl('CustomerNew.aspx','" + row["CID"] + "')\">编辑</a>";
            else
                litCustEdit.Text = "<span disabled=\"disabled\" >编辑</span>";

            #endregion
            #region ProjectNew
            Literal litProjectNew = (Literal)e.Row.FindControl("litProjectNew");
            if (ProjectAdd == true)
                litProjectNew.Text = "<a href=\"#\" onclick=\"locationUrl('ProjectNew.aspx','" + row["CID"] + "')\">新增项目</a>";
            else
                litProjectNew.Text = "<span disabled=\"disabled\" >新增项目</span>";

            #endregion
            #region ListIntenProjectNew
            Literal ListIntenProjectNew= (Literal)e.Row.FindControl("ListIntenProjectNew");

            if (IntProjectAdd == true)
                ListIntenProjectNew.Text = " <a href=\"#\" onclick=\"locationUrl('IntentionsProject.aspx','" + row["CID"] + "')\">新增意向</a>";
            else
                ListIntenProjectNew.Text = "<span disabled=\"disabled\" >新增意向</span>";
            #endregion
        }
    }

    private string BuilderUrl(string url)
    {
        if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
        {
            return url;
        }
        else
        {
            return "http://"+url;
        }
    }
}

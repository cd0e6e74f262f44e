/*
 * Builds an admin page that lists, adds, edits and deletes education entries in a paged grid, with
 * access set per request by the user's permissions. Page_Load runs before any button handler on
 * every request and sets the four permission flags, so each handler can check its flag again. A
 * user cookie yields a comma-separated list of permission IDs that turns the flags on, and an
 * admin gets all four. bindCount sets the pager's record count, then bindView fetches the current
 * page of rows through that same pager.
 */
using System;
using System.Data;
using DataOper;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Admin_Set_Edu : System.Web.UI.Page
{
    //************************权限变量  默认全无***********************
    public bool Insert;
    public bool Delete;
    public bool Update;
    public bool Look;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (isLogin.isUser(this))//判断是否是普通用户
        {
            HttpCookie cookies = Request.Cookies["@UserName"];
            ViewState["@UserName"] = cookies.Value;
            Role role = new Role();
            // Returns the user's permission IDs as one comma-separated string, or null or empty
            // when the user has none, which goes to the redirect below.
            object objRoleID = role.UserPurview(cookies.Value);
            if (objRoleID != null && objRoleID.ToString() != "")
            {
                string strRoleID = objRoleID.ToString();                                           //角色ID  
                string[] array = strRoleID.Split(',');                                              //拆分角色ID字符串    
                for (int i = 0; i < array.Length; i++)
                {
                    // Splitting a string such as "3,,7," yields empty entries, which are skipped
                    // so Convert.ToInt32 never sees an empty string.
                    if (array[i] != "")
                    {
                        if (Convert.ToInt32(array[i].Trim()) == (int)PurviewType.EmpEduAdd)
                        {
                            Insert = true;
                        }
                        if (Convert.ToInt32(array[i]) == (int)PurviewType.EmpEduDelete)
                        {
                            Delete = true;
                        }
                        if (Convert.ToInt32(array[i]) == (int)PurviewType.EmpEduEdit)
                        {
                            Update = true;
                        }
                        if (Convert.ToInt32(array[i]) == (int)PurviewType.EmpEduLook)
                        {
                            Look = true;
                        }
                    }
                }
            }
            else
            {
                Response.Redirect("~/NotPs.aspx", true); //无权限 则跳转到无权限页面
            }
            // A user whose permissions include add, edit or delete but not view is still sent
            // away.
            if (Look==false)
            {
                Response.Redirect("~/NotPs.aspx", true);
            }
        }
        //******************判断是否是管理员  如果是 就拥有全部权限******************
        else if (isLogin.isAdmin(this))
        {
            Insert = true;
            Delete = true;
            Update = true;
            Look = true;
        }
        else
        {
            isLogin.back(this.Page);
        }
        // Enabled only changes the rendered buttons, so each click handler checks its flag again
        // before acting.
        btnSubmit.Enabled = Insert;
        btnDSelect.Enabled = Delete;
        if (!IsPostBack)
        {
            // The count goes first so the pager knows its record total before bindView reads a
            // page through it.
            bindCount();
            bindView();
        }
    }
    private void bindCount()//绑定条目数量
    {
        Edu edu = new Edu();
        PagerButtom.RecordCount = edu.SelectCount();
        PagerButtom.DataBind();
    }
    private void bindView()//绑定表内数据
    {
        Edu edu = new Edu();
        tableView.DataSource = edu.SelectAll(PagerButtom);
        tableView.DataBind();
    }
    protected void btnSubmit_Click(object sender, EventArgs e)//添加信息
    {
        // Passing true to Redirect ends the response here, so the insert below never runs without
        // the permission.
        if (!Insert)
        {
            Response.Redirect("~/NotPs.aspx", true);
        }
        string sType = txtType.Text.Trim();
        Edu edu = new Edu();
        bool flag = edu.Insert(sType);
        if (flag)
        {
            Oper.Reload(this.Page);
            bindCount();
            bindView();
        }
        else
        {
            Oper.Reload(this.Page, "错误 信息录入失败！");
        }
    }
    protected void btnEditSubmit_Click(object sender, EventArgs e)
    {
        if (!Update)
        {
            Response.Redirect("~/NotPs.aspx", true);
        }
        Edu edu = new Edu();
        string sType = txtEditType.Text.Trim();
        // An empty edited value is dropped without a message and nothing is saved.
        if (sType == "")
        {
            return;
        }
        // The row ID comes from the hidden field, not from a grid row on the server.
        string sCID = hfCurrentID.Value;
        bool flag = edu.Update(sType, sCID);
        if (flag)
        {
            Oper.Reload(this.Page);
            // Editing does not change how many rows exist, so the pager count is not rebound.
            bindView();
        }
        else
        {
            Oper.Reload(this.Page, "编辑信息提交失败！");
        }
    }
    protected void btnDeleteSelectAll_Click(object sender, EventArgs e)//删除所有选中信息
    {
        if (!Delete)
        {
            Response.Redirect("~/NotPs.aspx", true);
        }
        // Gathers the keys of the rows ticked in the CBSelect checkbox column into one string, and
        // an empty string means none are ticked.
        string sCID = Oper.AllSelectItem(tableView, "CBSelect", "CID");
        if (sCID != "")
        {
            Edu edu = new Edu();
            // The message shown below says that some selected entries still have employee records
            // linked to them.
            bool flagInner = edu.isExistInner(sCID);
            if (flagInner)
            {
                Oper.Reload(this.Page, "该选项下存在与之关联员工信息！ 无法删除！");
            }
            bool flag = edu.DeleteIn(sCID);
            if (flag)
            {
                Oper.Reload(this.Page);
                bindCount();
                bindView();
            }
            else
            {
                Oper.Reload(this.Page, "删除操作失败！");
            }
        }
    }
    protected void Pager_PageChanged(object sender, EventArgs e)//分页按钮
    {
        bindView();
    }
    #region-------行事件----------

    protected void tableView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows carry no DataItem, so only data rows get an edit link.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Literal litEdit = (Literal)e.Row.FindControl("litEdit");
            DataRowView rowView = (DataRowView)e.Row.DataItem;
                  
            if (Update == true)
            {
                // The row's CID and Type go as string arguments to the client-side setCutID call,
                // after the edit panel is shown.
                litEdit.Text = "<a href=\"#\"  onclick=\"showPanel($('#EditPanel'));setCutID('"
                    + EncodeScriptArg(rowView["CID"].ToString()) + "','" + EncodeScriptArg(rowView["Type"].ToString()) + "')\">编辑</a>";
            }
            else
            {
                litEdit.Text = "<span disabled=\"disabled\" >编辑</span>";
            }

        }
    }
    /// <summary>
    /// JavaScript escaping comes first, for the quoted string literal, then HTML escaping, because
    /// the browser decodes the onclick attribute before the script runs. For example, a"b becomes
    /// a\"b and then a\&amp;quot;b, which the browser turns back into a\"b inside the script.
    /// </summary>
    private static string EncodeScriptArg(string value)
    {
        return HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(value));
    }
    #endregion
}

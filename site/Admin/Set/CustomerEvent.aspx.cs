/*
 * Lists, adds, edits and deletes customer event types in a paged grid, limited by the viewer's
 * permissions. Page_Load first sets four public flags, either from the user's purview codes or all
 * at once for an administrator. Those flags enable the add and delete buttons, guard each click
 * handler and choose how each row's edit cell is drawn. bindCount and bindView fill the pager and
 * grid on first load and after an insert or delete; turning a page or editing a row needs only
 * bindView.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataOper;

public partial class Admin_Set_CustomerEvent : System.Web.UI.Page
{
    /// <summary>
    /// Permission flags, filled in Page_Load before any click handler runs on a postback.
    /// </summary>
    public bool Insert = false;
    public bool Delete = false;
    public bool Update = false;
    public bool Look = false;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (isLogin.isUser(this))
        {
            HttpCookie cook = Request.Cookies["@UserName"];
            this.ViewState["@UserName"] = cook.Value;
            Role r = new Role();
            object obj = r.UserPurview(cook.Value);
            // With no purview list the user goes to NotPs.aspx; Response.Redirect with true ends
            // the request, so nothing below runs.
            if (obj != null && obj.ToString() != "")
            {
                string[] roleP = obj.ToString().Split(',');
                for (int i = 0; i < roleP.Length; i++)
                {
                    // Int32 parsing accepts surrounding spaces, so "5, 9,,12" yields 5, 9 and 12,
                    // with the empty token skipped.
                    if (roleP[i] != "")
                    {
                        if (Convert.ToInt32(roleP[i].Trim()) == (int)PurviewType.CustEventAdd)
                        {
                            Insert = true;
                        }
                        if (Convert.ToInt32(roleP[i]) == (int)PurviewType.CustEventDelete)
                        {
                            Delete = true;
                        }
                        if (Convert.ToInt32(roleP[i]) == (int)PurviewType.CustEventEdit)
                        {
                            Update = true;
                        }
                        if (Convert.ToInt32(roleP[i]) == (int)PurviewType.CustEventLook)
                        {
                            Look = true;
                        }
                    }
                }
            }
            else
            {
                Response.Redirect("~/NotPs.aspx", true);
            }
            if (!Look)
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
        }
        else
        {
            isLogin.back(this.Page);
        }

        btnSubmit.Enabled = Insert;
        btnDSelect.Enabled = Delete;

        // Data is bound only on the first request; on postbacks the handlers below rebind after a
        // change.
        if (!IsPostBack)
        {
            bindCount();
            bindView();
        }
    }

    #region 自定义方法
    /// <summary>
    /// Sets the pager's total record count. It runs before bindView whenever the total may have
    /// changed: on first load, after an insert and after a delete.
    /// </summary>
    private void bindCount()
    {
        CustomerEvent ce = new CustomerEvent();
        PagerButtom.RecordCount = ce.SelectCount();
        PagerButtom.DataBind();
    }

    /// <summary>
    /// SelectAll is handed the pager, so the rows bound follow the pager's current state.
    /// </summary>
    private void bindView()
    {
        CustomerEvent ce = new CustomerEvent();
        tableView.DataSource = ce.SelectAll(this.PagerButtom);
        tableView.DataBind();
    }
    #endregion
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // The flag is checked again here because this handler runs for any postback that raises
        // the event, not only for an enabled button.
        if (!Insert)
        {
            Response.Redirect("~/NotPs.aspx", true);
        }
        string type = txtType.Text.Trim();
        CustomerEvent ce = new CustomerEvent();
        bool isSu = ce.Insert(type);
        if (isSu)
        {
            Oper.Reload(this.Page, "");
            bindCount();
            bindView();
            return;
        }
        Oper.Reload(this.Page, "错误 信息录入失败！");
    }
    protected void btnEditSubmit_Click(object sender, EventArgs e)
    {
        if (!Update)
        {
            Response.Redirect("~/NotPs.aspx", true);
        }
        CustomerEvent ce = new CustomerEvent();
        string type = txtEditType.Text.Trim();
        // A blank name ends the edit quietly, with no message.
        if (type == "")
        {
            return;
        }
        // The id arrives from the client; the edit link built in tableView_RowDataBound passes
        // each row's CID to setCutID.
        string cid = hfCurrentID.Value;
        bool isEd = ce.Update(type, cid);
        if (isEd)
        {
            Oper.Reload(this.Page, "");
            // An edit leaves the record count unchanged, so only the grid is rebound.
            bindView();
            return;
        }
        Oper.Reload(this.Page, "编辑信息提交失败！");
    }
    protected void btnDeleteSelectAll_Click(object sender, EventArgs e)
    {
        if (!Delete)
        {
            Response.Redirect("~/NotPs.aspx", true);
        }
        // Gathers the CID values of rows whose CBSelect box is checked; an empty string means
        // nothing was chosen and the click does nothing.
        string strPosID = Oper.AllSelectItem(tableView, "CBSelect", "CID", false);
        if (strPosID != "")
        {
            CustomerEvent ce = new CustomerEvent();
            bool isInner = ce.isExistInner(strPosID);
            if (isInner)
            {
                Oper.Reload(this.Page, "该选项下存在与之关联的信息！ 无法删除！");//若存在关联，则无法删除信息
            }
            bool isDe = ce.DeleteIn(strPosID);
            if (isDe)
            {
                Oper.Reload(this.Page, "");
                bindCount();
                bindView();
                return;
            }
            Oper.Reload(this.Page, "删除操作失败！");
        }
    }
    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        bindView();
    }

    protected void tableView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Literal litEdit = (Literal)e.Row.FindControl("litEdit");
            System.Data.DataRowView rowv = (System.Data.DataRowView)e.Row.DataItem;

            if (Update)
            {
                litEdit.Text = "<a href=\"#\"  onclick=\"showPanel($('#EditPanel'));setCutID('" + JsAttr(rowv["CID"].ToString()) + "','" + JsAttr(rowv["Type"].ToString()) + "')\">编辑</a>";
                return;
            }
            litEdit.Text = "<span disabled=\"disabled\" >编辑</span>";
        }
    }

    /// <summary>
    /// Encodes for a JavaScript string first and then for the HTML attribute that holds it. A
    /// double quote becomes \" and then \&amp;quot;, which the browser turns back into \" inside
    /// the script string.
    /// </summary>
    private static string JsAttr(string value)
    {
        return HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(value));
    }
}

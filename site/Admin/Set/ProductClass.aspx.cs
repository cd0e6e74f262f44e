/*
 * Runs the paged product class list in admin settings. Page_Load reads the user's comma-separated
 * right codes into the Insert, Delete, Update and Look flags, grants all four to an admin, and
 * redirects to NotPs.aspx when Look is missing. bindCount and bindView fetch the total and the
 * current page through a ProductClass object into PagerButtom and tableView. The add, edit and
 * batch-delete handlers recheck their flag, write through ProductClass and rebind, and
 * tableView_RowDataBound gives each row an edit link only under Update.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;

using DataOper;

public partial class Admin_Set_ProductClass : System.Web.UI.Page
{

    #region 权限变量定义

    /// <summary>
    /// Per-request rights. They start false, and Page_Load sets them before any postback handler
    /// runs.
    /// </summary>
    public bool Insert;
    public bool Delete;
    public bool Update;
    public bool Look;
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        #region 登入、权限检查
        // Users take rights from their role and admins take all rights. Everyone else is passed to
        // isLogin.back with no rights set.
        if (isLogin.isUser(this))
        {
            // The "@UserName" cookie supplies the name for the rights lookup, and the name is also
            // kept in ViewState.
            HttpCookie userN = Request.Cookies["@UserName"];
            ViewState["@UserName"] = userN.Value;
            Role role = new Role();
            object isPs = role.UserPurview(userN.Value);

            // If the lookup yields null or an empty string, no right is granted and the Look check
            // redirects.
            if (isPs != null && isPs.ToString() != "")
            {
                string str = isPs.ToString();
                if (str != "")
                {

                    // Each non-empty comma-separated piece is an integer right code compared with
                    // the four product rights. For example, "20,21" sets whichever flags those
                    // codes match. A piece that is not a number makes Convert.ToInt32 throw.
                    string[] arr = str.Split(',');
                    for (int i = 0; i < arr.Length; i++)
                    {
                        if (arr[i] != "")
                        {
                            if (Convert.ToInt32(arr[i].Trim()) == (int)PurviewType.PruductAdd)
                            {
                                //录入
                                Insert = true;
                            }
                            if (Convert.ToInt32(arr[i]) == (int)PurviewType.PruductDelete)
                            {
                                //删除
                                Delete = true;
                            }
                            if (Convert.ToInt32(arr[i]) == (int)PurviewType.PruductEdit)
                            {
                                //修改
                                Update = true;
                            }
                            if (Convert.ToInt32(arr[i]) == (int)PurviewType.PruductLook)
                            {
                                //查看
                                Look = true;
                            }
                        }
                    }
                }
                else
                {
                    Response.Redirect("~/NotPs.aspx" , true);
                }
            }
            // The page requires Look; the redirect with true stops further processing of the
            // request.
            if (!Look)//如果没有产品类别查看权限则退出
            {
                Response.Redirect("~/NotPs.aspx", true);
            }
        }
        else if(isLogin.isAdmin(this))
        {//超级管理员   方便管理
            // Admin: every right is granted without a lookup.
            Insert = true;
            Delete = true;
            Update = true;
            Look = true;
        }
        else
        {
            isLogin.back(this.Page);
        }
        #endregion
        //录入、删除许可设置

            btnSubmit.Enabled = Insert;
            // The add and delete buttons are enabled from their flags. Editing is controlled per
            // row in tableView_RowDataBound.
            btnDSelect.Enabled = Delete;
        

        // Binding happens on the first request only; the handlers rebind after each change.
        if (!IsPostBack)
        {
            bindCount();
            bindView();
        }
    }

    #region 获取记录&绑定数据
    /// <summary>
    /// Loads the product class total into the pager. It runs before bindView after any add or
    /// delete, so the pager total matches the data.
    /// </summary>
    private void bindCount()
    {

        ProductClass d = new ProductClass();
        PagerButtom.RecordCount = d.SelectCount();
        PagerButtom.DataBind();
        
    }
    /// <summary>
    /// 绑定信息
    /// </summary>
    private void bindView()
    {

        //获取记录
        ProductClass d = new ProductClass();
        // The pager is passed in, so SelectAll returns the page the pager currently points at.
        tableView.DataSource = d.SelectAll(PagerButtom);
        tableView.DataBind();

       
    }
    #endregion

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Insert is checked again because the event can still be handled when the button was
        // rendered disabled.
        if (!Insert)
        {
            Response.Redirect("~/NotPs.aspx", true);
        }
        
        string type = txtType.Text.Trim();
       
        ProductClass d = new ProductClass();
        
        //执行插入
        bool isDone = d.Insert(type);
        if (isDone)
        {
            // A new entry changes the total, so the count and the rows are both rebound.
            Oper.Reload(this.Page);

            //重新绑定
            bindCount();
            bindView();
        }
        else
        {
            Oper.Reload(this.Page, "错误 信息录入失败！");
        }
    }

    /// <summary>
    /// Stores the edited name for the id in hfCurrentID, which setCutID set on the client from the
    /// row's edit link. An empty trimmed name returns without doing anything.
    /// </summary>
    protected void btnEditSubmit_Click(object sender, EventArgs e)
    {
        if (!Update)
        {
            Response.Redirect("~/NotPs.aspx", true);
        }

        ProductClass d = new ProductClass();

        string type = txtEditType.Text.Trim();
        if (type == "")
        {
            return;
        }

        // The id is read from the hidden field filled by the client script.
        string id = hfCurrentID.Value;

        //执行编辑更新
        bool isDone = d.Update(type, id);
        if (isDone)
        {
            Oper.Reload(this.Page);
            // Only the rows are refreshed, since the total is unchanged.
            bindView();
        }
        else
        {
            Oper.Reload(this.Page, "编辑信息提交失败！");
        }
    }

    /// <summary>
    /// Deletes all product classes whose CBSelect box is checked. AllSelectItem collects their
    /// CIDs, and an empty string means no selection, so nothing happens.
    /// </summary>
    protected void btnDeleteSelectAll_Click(object sender, EventArgs e)
    {
        if (!Delete)
        {
            Response.Redirect("~/NotPs.aspx", true);
        }

        //获取所有选项的ID
        string str = Oper.AllSelectItem(tableView, "CBSelect", "CID", false);

        if (str != "")
        {
            ProductClass d = new ProductClass();
            // If any selected class still has related project records, the delete is refused for
            // the whole selection.
            bool isd = d.isExistInner(str);

            if (isd)//如果存在与之关联的记录会提示删除失败
            {
                Oper.Reload(this.Page, "该选项下存在与之关联的项目信息！ 无法删除！");
                return;
            }
            //进行删除操作
            bool isDone = d.DeleteIn(str);

            if (isDone)
            {
                Oper.Reload(this.Page);

                //重新绑定
                bindCount();
                bindView();
            }
            else
            {
                Oper.Reload(this.Page, "删除操作失败！");
            }
        }
    }

    /// <summary>
    /// Changing page only needs new rows; the count is unchanged.
    /// </summary>
    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        bindView();
    }
    protected void tableView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows hold a DataRowView to read from.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Literal litEdit = (Literal)e.Row.FindControl("litEdit");
            DataRowView rowView = (DataRowView)e.Row.DataItem;

            // Both values are escaped for a JavaScript string and then attribute-encoded, since
            // they sit as quoted arguments inside the onclick attribute. The link shows EditPanel
            // and passes CID and Type to setCutID.
            if (Update)
            {
                //编辑
                litEdit.Text = "<a href=\"#\"  onclick=\"showPanel($('#EditPanel'));setCutID('"
                    + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(rowView["CID"].ToString())) + "','"
                    + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(rowView["Type"].ToString()))
                    + "')\">编辑</a>";
            }
            else
            {
                // Without Update, a disabled span replaces the link; this list has no sort column.
                litEdit.Text = "<span disabled=\"disabled\" >编辑</span>";
            }
        }
    }
}

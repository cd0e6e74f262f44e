/*
 * Edits an existing intention project and manages its order-supervisor entries. Page_Load first
 * settles access into the Update flag. On the first request it loads the three dropdowns, reads
 * the project row by cid, binds that row, and binds the paged supervisor grid. Later postbacks
 * save the project fields, add or update one supervisor entry, delete checked entries, or page the
 * grid, and each reads cid from ViewState. back() returns to the intention project list with the
 * saved filter and page index.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DataOper;
public class Admin_IndentionProjectEdit : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected DropDownList ddlSelectCust;
    protected TextBox txtPName;
    protected TextBox txtAmount;
    protected DropDownList ddlPClass;
    protected DropDownList ddlSaleLeads;
    protected TextBox txtLinkMan;
    protected TextBox txtLinkManPost;
    protected TextBox txtOthers;
    protected TextBox txtBeizhu;
    protected Button btnSubmit;
    protected Button btnBack;
    protected TextBox txtOrderSupervisor;
    protected Button btnOSSave;
    protected TextBox txtOSbz;
    protected GridView OrderSuperView;
    protected Button btnDeleteSBAll;
    protected Wuqi.Webdiyer.AspNetPager PagerButtom;
    protected HiddenField hfIsInsetCust;
    protected HiddenField hfCurrentEditID;
    protected HtmlForm form1;
    /// <summary>
    /// Starts false; it is set true for an administrator or for a user whose purview list contains
    /// IntentionsProjectEdit.
    /// </summary>
    public bool Update;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (isLogin.isUser(this))
        {
            // The cookie holds the user name; its value is kept in ViewState and is used to look
            // up the user's purview list.
            HttpCookie objCookie = Request.Cookies["@UserName"];
            ViewState["@UserName"] = objCookie.Value;
            Role oRole = new Role();

            object obj = oRole.UserPurview(objCookie.Value);
            if (null != obj && obj.ToString() != "")
            {
                // The purview list is a set of comma-separated IDs; for "3,12," the split gives
                // "3", "12" and "", and the empty entry is skipped before Convert.ToInt32.
                string[] str = obj.ToString().Split(',');
                for (int i = 0; i < str.Length; i++)
                {
                    if (str[i] != "")
                        if (Convert.ToInt32(str[i].Trim()) == (int)PurviewType.IntentionsProjectEdit)
                        {
                            Update = true;
                        }
                }
            }
            else
            {
                // An empty or null purview list means no rights; Redirect with true ends the
                // response here.
                Response.Redirect("~/NotPs.aspx", true);
            }
            if (!Update)
            {
                Response.Redirect("~/NotPs.aspx", true);
            }
        }
        else if (isLogin.isAdmin(this))
        {
            Update = true;
        }
        else
        {
            // The request comes from neither a user nor an administrator, so isLogin.back handles
            // it instead.
            isLogin.back(this.Page);
        }
        if (!IsPostBack)
        {
            // The edit view needs cid, where and pageindex; without all three, the controls stay
            // unfilled.
            if (Request["where"] != null && Request["pageindex"] != null && Request["cid"] != null)
            {
                txtOrderSupervisor.Attributes["readonly"] = "readonly";
                Customer oCust = new Customer();
                // The lists are filled before bindRow so that setting each dropdown's Text can
                // find the stored value among the items.
                Oper.FillDwList(oCust.Fill(), ddlSelectCust, true);
                ProductClass oPCL = new ProductClass();
                Oper.FillDwList(oPCL.Fill(), ddlPClass, true);
                SalesLeads oSL = new SalesLeads();
                Oper.FillDwList(oSL.Fill(), ddlSaleLeads, true);
                ViewState["cid"] = Request["cid"];
                ViewState["where"] = Request["where"];
                ViewState["pageindex"] = Request["pageindex"];
                IntentionProject oIP = new IntentionProject();
                DataRow row = oIP.SelectUpdate(ViewState["cid"]);
                bindRow(row);
                // bindCount runs before bindView so the pager holds the record total when
                // SelectAll receives it.
                bindCount();
                bindView();
            }
        }
    }
    /// <summary>
    /// Copies the project row into the form; each dropdown is set through Text, which selects the
    /// item with that value.
    /// </summary>
    private void bindRow(DataRow row)
    {
        txtPName.Text = row["PName"].ToString();
        ddlSelectCust.Text = row["ICustID"].ToString();
        ddlPClass.Text = row["PClass"].ToString();
        txtAmount.Text = row["budgetAmount"].ToString();
        txtLinkMan.Text = row["LinkMan"].ToString();
        txtLinkManPost.Text = row["LinkPost"].ToString();
        txtOthers.Text = row["Others"].ToString();
        ddlSaleLeads.Text = row["SalesLeads"].ToString();
        txtBeizhu.Text = row["Beizhu"].ToString();
    }
    private void bindView()
    {
        OrderSupervisor os = new OrderSupervisor();
        OrderSuperView.DataSource = os.SelectAll(PagerButtom, ViewState["cid"]);
        OrderSuperView.DataBind();
    }
    private void bindCount()
    {
        OrderSupervisor oe = new OrderSupervisor();
        PagerButtom.RecordCount = oe.SelectCount(ViewState["cid"]);
    }
    private void back()
    {
        Response.Redirect("IntentionsProjectList.aspx?where=" + Server.UrlEncode(ViewState["where"].ToString()) + "&pageindex=" + ViewState["pageindex"].ToString() + "");
    }
    protected void btnback_Click(object sender, EventArgs e)
    {
        back();
    }
    protected void btnOSSave_Click(object sender, EventArgs e)
    {
        // hfCurrentEditID is "-1" for a new supervisor entry; any other value is taken as the ID
        // of the entry to update.
        string id = hfCurrentEditID.Value;
        if (id == "-1")//添加
        {
            string os = txtOrderSupervisor.Text.Trim();
            // An empty supervisor text skips the insert without any message.
            if (os != "")
            {
                string ob = txtOSbz.Text.Trim();
                OrderSupervisor oOrderSupervisor = new OrderSupervisor();
                bool flag = oOrderSupervisor.Insert(ViewState["cid"], os, ob);
                if (flag)
                {
                    Oper.Reload(this.Page, "录入成功");
                }
                else
                {
                    Oper.Reload(this.Page, "异常 录入失败");
                }
            }
        }
        else
        {
            string bz = txtOSbz.Text.Trim();
            string os = txtOrderSupervisor.Text.Trim();
            if (os != "")
            {
                OrderSupervisor oOrderSupervisor = new OrderSupervisor();
                bool flag = oOrderSupervisor.Update(os, bz, id);
                if (flag)
                {
                    Oper.Reload(this.Page, "保存成功");
                }
                else
                {
                    Oper.Reload(this.Page, "异常  保存失败");
                }
            }
        }
    }
    protected void btnDeleteSBAll_Click(object sender, EventArgs e)
    {
        // Collects the CID values of the rows whose CBSelect box is checked; an empty string means
        // nothing was checked, so nothing is deleted.
        string str = Oper.AllSelectItem(this.OrderSuperView, "CBSelect", "CID", false);
        if (str != "")
        {
            OrderSupervisor os = new OrderSupervisor();
            bool flag = os.DeleteIn(str);
            if (flag == true)
            {
                // After a delete, the count is refreshed before rebinding so the pager's total
                // matches the remaining rows.
                bindCount();
                bindView();
            }
            else
            {
                Oper.MessagePop(this.Page, "删除操作失败！");
            }
        }
    }
    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        bindView();
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string isInsetCust = hfIsInsetCust.Value;
        // iCustID stays null unless hfIsInsetCust is "0", in which case the selected customer is
        // used.
        object iCustID = null;
        if (isInsetCust == "0")
        {
            iCustID = ddlSelectCust.SelectedValue;
        }
        object name = txtPName.Text.Trim();
        object amount = txtAmount.Text.Trim();
        // A product class or sales lead of "0" is passed as DBNull.Value rather than as the string
        // "0".
        object pclass = ddlPClass.Text.Trim() == "0" ? DBNull.Value : (object)ddlPClass.Text.Trim();
        object linkMan = txtLinkMan.Text.Trim();
        object linkpost = txtLinkManPost.Text.Trim();
        object others = txtOthers.Text.Trim();
        object beizhu = txtBeizhu.Text.Trim();
        object salesleads = ddlSaleLeads.SelectedValue == "0" ? DBNull.Value : (object)ddlSaleLeads.SelectedValue;
        IntentionProject oIP = new IntentionProject();
        // The project is identified by the cid kept in ViewState since the first load.
        if (!oIP.Update(name, iCustID, pclass, amount, linkMan, linkpost, others, salesleads, beizhu, ViewState["cid"]))
        {
            Oper.Reload(this.Page, "保存信息失败！");
        }
        back();
    }
}

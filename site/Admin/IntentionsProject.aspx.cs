/*
 * Creates a new intention project, optionally with a new customer and a first order-supervisor
 * entry, all inside one SQL transaction. Page_Load settles access into the add flag. On the first
 * request it fills the customer, product-class and sales-lead lists, and when cid, where and
 * pageindex are present, it preselects that customer and shows the back button. The submit handler
 * writes the rows in the order customer, project, supervisor, so each later insert can use the ID
 * returned by the one before.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using DataOper;
public class Admin_IntentionsProject : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected DropDownList ddlSelectCust;
    protected TextBox txtCustName;
    protected TextBox txtCustPhone;
    protected TextBox txtCustUrl;
    protected TextBox txtCustAddress;
    protected TextBox txtCustEMAIL;
    protected TextBox txtCustQQ;
    protected TextBox txtPName;
    protected TextBox txtAmount;
    protected DropDownList ddlPClass;
    protected TextBox txtOrderSupervisor;
    protected TextBox txtOSbz;
    protected DropDownList ddlSaleLeads;
    protected TextBox txtLinkMan;
    protected TextBox txtLinkManPost;
    protected TextBox txtOthers;
    protected TextBox txtBeizhu;
    protected Button btnSubmit;
    protected Button btnBack;
    protected HiddenField hfIsInsetCust;
    protected HtmlForm form1;
    /// <summary>
    /// True for an administrator or for a user whose purview list includes IntentionsProjectAdd;
    /// the loop stops at the first match.
    /// </summary>
    public bool add;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (isLogin.isUser(this))
        {
            HttpCookie objCookie = Request.Cookies["@UserName"];
            ViewState["@UserName"] = objCookie.Value;
            Role oRole = new Role();

            object obj = oRole.UserPurview(objCookie.Value);
            if (null != obj && obj.ToString() != "")
            {
                string[] str = obj.ToString().Split(',');
                for (int i = 0; i < str.Length; i++)
                {
                    if (str[i] != "")
                        if (Convert.ToInt32(str[i].Trim()) == (int)PurviewType.IntentionsProjectAdd)
                        {
                            add = true;
                            break;
                        }
                }
            }
            else
            {
                // An empty or null purview list sends the user to NotPs.aspx; Redirect with true
                // ends the response.
                Response.Redirect("~/NotPs.aspx", true);
            }
            if (!add)
            {
                Response.Redirect("~/NotPs.aspx", true);
            }
        }
        else if (isLogin.isAdmin(this))
        {
            add = true;
        }
        else
        {
            isLogin.back(this.Page);
        }
        if (!IsPostBack)
        {
            txtOrderSupervisor.Attributes["readonly"] = "readonly";
            Customer oCust = new Customer();
            Oper.FillDwList(oCust.Fill(), ddlSelectCust, true);
            ProductClass oPCL = new ProductClass();
            Oper.FillDwList(oPCL.Fill(), ddlPClass, true);
            SalesLeads oSL = new SalesLeads();
            Oper.FillDwList(oSL.Fill(), ddlSaleLeads, true);
            if (Request["cid"] != null && Request["where"] != null && Request["pageindex"] != null)
            {
                // The caller passes a customer as cid, plus a filter and page index that back()
                // uses to return to CustomerList.aspx.
                ddlSelectCust.SelectedValue = Request["cid"];
                ViewState["where"] = Request["where"];
                ViewState["pageindex"] = Request["pageindex"];
                ViewState["s"] = Request["s"];
                btnBack.Visible = true;
            }
        }
    }
    private void back()
    {
        Response.Redirect("CustomerList.aspx?where=" + Server.UrlEncode(ViewState["where"].ToString()) + "&pageindex=" + ViewState["pageindex"].ToString() + "");
    }
    protected void btnback_Click(object sender, EventArgs e)
    {
        back();
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        SqlConnection sqlconn = new SqlConnection();
        // The connection string is read from the ConnStr entry; the connection is opened here and
        // closed in finally whatever happens.
        sqlconn.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["ConnStr"].ToString();
        sqlconn.Open();
        SqlTransaction tran = sqlconn.BeginTransaction();
        try
        {
            string isInsetCust = hfIsInsetCust.Value;
            object iCustID = null;
            // A value of "0" means an existing customer from the dropdown; any other value inserts
            // the typed customer within the transaction and uses the returned ID.
            if (isInsetCust == "0")
            {
                iCustID = ddlSelectCust.SelectedValue;
            }
            else
                iCustID = new Customer().InsertReturnID(txtCustName.Text.Trim(), txtCustPhone.Text.Trim(), txtCustUrl.Text.Trim(), txtCustAddress.Text.Trim(), txtCustEMAIL.Text.Trim(), txtCustQQ.Text.Trim(), "", tran);
            object name = txtPName.Text.Trim();
            object amount = txtAmount.Text.Trim();
            object pclass = ddlPClass.Text.Trim() == "0" ? DBNull.Value : (object)ddlPClass.Text.Trim();
            object linkMan = txtLinkMan.Text.Trim();
            object linkpost = txtLinkManPost.Text.Trim();
            object others = txtOthers.Text.Trim();
            object beizhu = txtBeizhu.Text.Trim();
            object salesleads = ddlSaleLeads.SelectedValue == "0" ? DBNull.Value : (object)ddlSaleLeads.SelectedValue;
            IntentionProject oIP = new IntentionProject();
            // Insert returns the new project's ID, which links the supervisor entry below to this
            // project.
            object newid = oIP.Insert(name, iCustID, pclass, amount, linkMan, linkpost, others, salesleads, beizhu, tran);
            // The supervisor entry is written only when the trimmed supervisor text and the note
            // are both non-empty, so the ternary below always takes the text; that text is stored
            // untrimmed.
            if (txtOrderSupervisor.Text.Trim() != "" && txtOSbz.Text != "")
            {
                object orderSupervisor = txtOrderSupervisor.Text.Trim() == "" ? DBNull.Value : (object)txtOrderSupervisor.Text;
                object OSbz = txtOSbz.Text;
                OrderSupervisor ois = new OrderSupervisor();
                ois.Insert(newid, orderSupervisor, OSbz, tran);
            }
            // Committing only here makes the customer, project and supervisor inserts succeed or
            // fail together.
            tran.Commit();
        }
        catch (Exception)
        {
            // Any failure rolls back every insert and rethrows, so the message below is shown only
            // after a commit.
            tran.Rollback();
            throw;
        }
        finally
        {
            sqlconn.Close();
        }
        Oper.Location(this.Page, "IntentionsProjectList.aspx", "已保存信息");
    }
}

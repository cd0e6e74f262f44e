/*
 * Adds a new customer or edits an existing one, depending on the query string. Page_Load allows
 * access only with the customer-add right or an admin login. It fills the dropdowns and, when cid,
 * where and pageindex are all present, loads that customer and keeps the three values in
 * ViewState. btnSubmit_Click uses the saved where and pageindex to choose between Update, which
 * returns to the list with the same filter and page, and Insert. Insert stays on the page and
 * stores the new ID in ViewState["PriviewID"] so btnUpdate_Click can change that record
 * afterwards.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DataOper;

public partial class Admin_CustomerNew : System.Web.UI.Page
{
    /// <summary>
    /// Set from the CustListAdd code or an admin login; editing needs this same right.
    /// </summary>
    public bool add;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (isLogin.isUser(this))
        {
            HttpCookie cookUserName = Request.Cookies["@UserName"];
            ViewState["@UserName"] = cookUserName.Value;

            object obj = new Role().UserPurview(cookUserName.Value);
            if (obj != null && obj.ToString() != "")
            {
                // Parses the purview the same way as the list page, and the loop stops at the
                // first CustListAdd code.
                string[] a = obj.ToString().Split(',');
                for (int i = 0; i < a.Length; i++)
                {
                    if (a[i] != "")
                    {

                        if (Convert.ToInt32(a[i].Trim()) == (int)PurviewType.CustListAdd)
                        {
                            add = true;
                            break;
                        }
                    }
                }
            }
            else
            {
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
            isLogin.back(Page);

        if (!IsPostBack)
        {
            // The dropdowns must be filled before bindRow sets their Text; otherwise the stored
            // values would have no matching item.
            Oper.FillDwList(new CustomerSourse().Fill(), ddlCustSourse, false);
            Oper.FillDwList(new CustomerGrade().Fill(), ddlCustGrade, false);
            Oper.FillDwList(new CustomerClass().Fill(), ddlCustClass, false);
            Oper.FillDwList(new CustomerIndustry().Fill(), ddlCustIndustry, false);
            Oper.FillDwList(new Employee().FillSalesMan(), ddlSales, true);
            // Set as an HTML attribute so the browser blocks typing in the date box.
            txtIDate.Attributes["readonly"] = "readonly";
            // Edit mode needs all three values. where and pageindex are kept only so back can
            // rebuild the list URL.
            if (Request["cid"] != null&&Request["where"] != null && Request["pageindex"] != null)
            {
                this.btnback.Visible = true;
                // btnUpdate changes the last inserted record, which has no meaning while an
                // existing customer is being edited.
                this.btnUpdate.Visible = false;
                ViewState["where"] = Request["where"];
                ViewState["pageindex"] = Request["pageindex"];
                ViewState["cid"] = Request["cid"];
                DataRow row = new Customer().SelectUpdate(Request["cid"]);
                if (row != null)
                {
                    bindRow(row);
                }
                else
                {
                    // Runs when no customer row exists for the given cid.
                    Oper.BackPage(this);
                }
                labOperType.Text = "编辑";
            }
            else if (Request["New"] != null)
            {
                btnback.Visible = true;
            }
        }
    }
    private void bindRow(DataRow row)
    {
        txtCustName.Text = row["CustName"].ToString();
        txtCustPhone.Text = row["CustPhone"].ToString();
        txtCustUrl.Text = row["CustUrl"].ToString();
        txtCustAddress.Text = row["CustAddress"].ToString();
        txtCustEMAIL.Text = row["CustEMAIL"].ToString();
        txtCustQQ.Text = row["CustQQ"].ToString();
        txtBZ.Text = row["BZ"].ToString();
        ddlCustGrade.Text = row["CustGrade"].ToString();
        ddlCustClass.Text= row["CustClass"].ToString();
        ddlCustSourse.Text = row["CustSourse"].ToString();
        ddlCustIndustry.Text = row["CustIndustry"].ToString();
        txtww.Text = row["CustWW"].ToString();
        // IDate is parsed and reformatted as year-month-day for the date box.
        txtIDate.Text = DateTime.Parse(row["IDate"].ToString()).ToString("yyyy-MM-dd");
        txtLinkMan.Text = row["LinkMan"].ToString();
        txtLinkManPhone.Text = row["LinkManPhone"].ToString();
        ddlSales.Text = row["Sales"].ToString();
        txtCity.Text = row["City"].ToString();
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // The ViewState values saved in edit mode mark this request as an edit; a new-customer
        // page has none of them and inserts instead.
        if (ViewState["where"] != null && ViewState["pageindex"] != null)
        {
            Update(ViewState["cid"],true);
        }
        else
        {
            Insert();
        }
    }
    /// <summary>
    /// Shared by the edit submit and by btnUpdate_Click. With isBack true it returns to the list;
    /// with isBack false it stays and shows a message.
    /// </summary>
    private void Update(object custID,bool isBack)
    {

        Customer c = new Customer();
        object custName = txtCustName.Text.Trim();
        object custQQ = txtCustQQ.Text.Trim();
        object custPhone = txtCustPhone.Text.Trim();
        object custUrl = txtCustUrl.Text.Trim()=="WWW."?"":txtCustUrl.Text.Trim();
        object custAddress = txtCustAddress.Text.Trim();
        object custEMail = txtCustEMAIL.Text.Trim();
        object BZ = txtBZ.Text.Trim();
        // A dropdown value of "0" is stored as database NULL, so when no source is chosen Sourse
        // becomes DBNull.Value.
        object Sourse = ddlCustSourse.SelectedValue == "0" ? DBNull.Value : ddlCustSourse.SelectedValue;
        object Grade = ddlCustGrade.SelectedValue == "0" ? DBNull.Value : ddlCustGrade.SelectedValue;
        object Class = ddlCustClass.SelectedValue == "0" ? DBNull.Value : ddlCustClass.SelectedValue;
        object Industry = ddlCustIndustry.SelectedValue == "0" ? DBNull.Value : ddlCustIndustry.SelectedValue;
        object WW = txtww.Text.Trim();
        // An empty date defaults to today's short date string.
        object IDate = txtIDate.Text.Trim() == "" ? DateTime.Now.ToShortDateString() : txtIDate.Text.Trim();
        object LinkMan = txtLinkMan.Text.Trim();
        object LinkMaPhone = txtLinkManPhone.Text.Trim();
        object Sales = ddlSales.SelectedValue == "0" ? DBNull.Value:ddlSales.SelectedValue;
        object City = txtCity.Text;
        bool isTrue = c.Update(custName, Industry, Sourse,
                     Grade, Class, custPhone, custUrl, custAddress, custEMail
            , custQQ, BZ, WW, IDate
            , LinkMan, LinkMaPhone, Sales,City, custID);
        if (isTrue)
        {
            if (isBack)
                back();
            else
                Oper.MessagePop(Page, "已修改上一条记录！");
        }
        else
        {
            Oper.MessagePop(Page, "错误 信息保存失败！");
        }
    }

    private void Insert()
    {
        Customer c = new Customer();
        object custName = txtCustName.Text.Trim();
        object custQQ = txtCustQQ.Text.Trim();
        object custPhone = txtCustPhone.Text.Trim();
        object custUrl = txtCustUrl.Text.Trim()=="WWW."?"":txtCustUrl.Text.Trim();
        object custAddress = txtCustAddress.Text.Trim();
        object custEMail = txtCustEMAIL.Text.Trim();
        object BZ = txtBZ.Text.Trim();
        object Sourse = ddlCustSourse.SelectedValue== "0" ? DBNull.Value : ddlCustSourse.SelectedValue;
        object Grade = ddlCustGrade.SelectedValue == "0" ? DBNull.Value : ddlCustGrade.SelectedValue;
        object Class = ddlCustClass.SelectedValue == "0" ? DBNull.Value : ddlCustClass.SelectedValue;
        object Industry = ddlCustIndustry.SelectedValue == "0" ? DBNull.Value : ddlCustIndustry.SelectedValue;
        object WW = txtww.Text.Trim();
        object IDate = txtIDate.Text.Trim() == "" ? DateTime.Now.ToShortDateString() : txtIDate.Text.Trim();
        object LinkMan = txtLinkMan.Text.Trim();
        object LinkMaPhone = txtLinkManPhone.Text.Trim();
        object Sales = ddlSales.SelectedValue == "0" ? DBNull.Value : ddlSales.SelectedValue;
        object City = txtCity.Text;
        // Duplicate checks run only for a non-empty name and QQ. When a duplicate is found, a
        // message is shown and nothing is saved.
        if (custName.ToString() != "")
        {
            bool isExist = c.isExistCustName(custName);
            if (isExist)
            {
                Oper.MessagePop(this, "已存在相同的客户名！");
                return;
            }
        }
        if (custQQ.ToString() != "")
        {
            bool isExist = c.isExistCustQQ(custQQ);
            if (isExist == true)
            {
                Oper.MessagePop(this, "已存在相同的QQ号！");
                return;
            }
        }
        // The argument order differs from Update: here BZ is passed last.
        object custID = c.Insert(custName, Industry, Sourse,
                     Grade, Class, custPhone, custUrl, custAddress, custEMail
            , custQQ, WW, IDate, LinkMan, LinkMaPhone, Sales, City,BZ);

        // Remembers the new ID so btnUpdate_Click can change this record after the save.
        ViewState["PriviewID"] = custID;
        Oper.MessagePop(this, "已保存客户信息！");
    }

    protected void btnback_Click(object sender, EventArgs e)
    {
        back();
    }

    /// <summary>
    /// Returns to the list with the saved filter (URL-encoded) and page; without them it goes to
    /// the plain list.
    /// </summary>
    private void back()
    {
        if (ViewState["where"] != null && ViewState["pageindex"] != null)
        {
            Response.Redirect("CustomerList.aspx?where=" + Server.UrlEncode(ViewState["where"].ToString()) + "&pageindex=" + ViewState["pageindex"] + "");
        }
        else
        {
            Response.Redirect("CustomerList.aspx");
        }
    }
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        // Only a record inserted during this page's life has a stored ID.
        if (ViewState["PriviewID"] == null)
        {
            Oper.MessagePop(this, "没有对应的上一条记录！");
        }
        else
        {
            Update(ViewState["PriviewID"],false);
        }
    }
}

/*
 * Serves a form that creates a new employee record or edits an existing one. Page_Load checks
 * access first. A user passes only if the permission list looked up for the "@UserName" cookie
 * contains EmpListAdd, an admin always passes, and anyone else is sent back through isLogin.back.
 * On the first request it fills the lookup dropdowns. When the query string carries where,
 * pageindex and eid, it switches to edit mode and loads that row into the controls.
 * btnSubmit_Click inserts or updates depending on that mode, and back() returns to
 * EmplyeeList.aspx with the saved filter and page.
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

public partial class Admin_EmplyeeNew : System.Web.UI.Page
{
    /// <summary>
    /// Becomes true only when the current user may add employees; for a logged-in user it decides
    /// whether Page_Load redirects to NotPs.aspx.
    /// </summary>
    public bool InsertAdd;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The user branch is tested before the admin branch, so a request that passes isUser
        // always gets the permission check instead of admin rights.
        if (isLogin.isUser(this))
        {
            HttpCookie cookieName = Request.Cookies["@UserName"];
            ViewState["@UserName"] = cookieName.Value;
            Object obj = new Role().UserPurview(cookieName.Value);

            if (obj != null && obj.ToString() != "")
            {
                string str = obj.ToString();
                // A list such as "3, 12,,7" splits into "3", " 12", "" and "7"; empty entries are
                // skipped, the others are trimmed and compared with the EmpListAdd value, and the
                // loop stops at the first match.
                string[] arr = str.Split(',');
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i] != "")
                    {
                        if (Convert.ToInt32(arr[i].Trim()) == (int)PurviewType.EmpListAdd)
                        {
                            InsertAdd = true;
                            break;
                        }
                    }
                }
            }
            else
            { Response.Redirect("~/NotPs.aspx", true); }

            // This runs when the list was non-empty but held no EmpListAdd entry.
            if (!InsertAdd)
            { Response.Redirect("~/NotPs.aspx", true); }

        }
        else if (isLogin.isAdmin(this))
        {
            InsertAdd = true;
        }
        else
        {
            isLogin.back(this.Page);
        }
        // Dropdowns are filled only on the first request so that a postback keeps the user's
        // selections.
        if (!IsPostBack)
        {
            Oper.FillDwList(new Department().Fill(), ddlDeprtement, true);
            Oper.FillDwList(new Edu().Fill(), ddlEdu, true);
            Oper.FillDwList(new EmployeeJob().Fill(), ddlJob, true);
            Oper.FillDwList(new Role().Fill(), ddlRole, true);

            // Makes the birth date box read-only in the browser, while the server still reads its
            // Text on submit.
            txtBDate.Attributes["readonly"] = "readonly";
            // With "New", the page stays in add mode and only shows the back button; edit mode
            // needs all three of where, pageindex and eid.
            if (Request["New"] != null)
            {
                btnback.Visible = true;
            }
            else if (Request["where"] != null && Request["pageindex"] != null && Request["eid"] != null)
            {
                labOperType.Text="编辑";
                // These values survive postbacks in ViewState, and a non-null ViewState["where"]
                // is what btnSubmit_Click and back() treat as edit mode.
                ViewState["where"] = Request["where"];
                ViewState["pageindex"] = Request["pageindex"];
                ViewState["eid"] = Request["eid"];

                btnback.Visible = true;
                DataRow drow = new Employee().SelectUpdate(Request["eid"]);
                if (drow != null)
                {
                    bindRow(drow);
                }
                else
                {
                    // No employee matches eid, so the page hands off to Oper.BackPage instead of
                    // showing an empty form.
                    Oper.BackPage(this.Page);
                }
            }
        }
    }
    /// <summary>
    /// Copies a database row into the controls. Null foreign-key columns become "0", the same value
    /// btnSubmit_Click turns back into DBNull, so an unset department, role, job or education
    /// round-trips unchanged.
    /// </summary>
    private void bindRow(DataRow row)
    {
        txtName.Text = row["Name"].ToString();
        ddlSex.Text = row["Sex"] == DBNull.Value ? "0" : row["Sex"].ToString();
        ddlState.Text = row["State"].ToString();
        ddlDeprtement.Text = row["Dmt"] == DBNull.Value ? "0" : row["Dmt"].ToString();
        ddlRole.Text = row["Ps"] == DBNull.Value ? "0" : row["Ps"].ToString();
        ddlJob.Text = row["job"] == DBNull.Value ? "0" : row["job"].ToString();
        ddlEdu.Text = row["edu"] == DBNull.Value ? "0" : row["edu"].ToString();
        // An empty BDate leaves the box blank; otherwise the stored value is parsed and re-shown
        // as yyyy-MM-dd, for example "1985-03-07".
        txtBDate.Text = row["BDate"].ToString() == "" ? "" : DateTime.Parse(row["BDate"].ToString()).ToString("yyyy-MM-dd");

        txtIDNumber.Text = row["IDNumber"].ToString();
        txtHomePhone.Text = row["HomePhone"].ToString();
        txtMPhones.Text = row["MPhones"].ToString();
        txtAddress.Text = row["Address"].ToString();
        txtBeizhu.Text = row["Beizhu"].ToString();
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        object name = txtName.Text.Trim();
        object sex = ddlSex.Text.Trim();
        object state = ddlState.Text.Trim();
        // "0" is the dropdown value for no choice and is stored as DBNull rather than as the id 0.
        object dmt = ddlDeprtement.Text.Trim() == "0" ? DBNull.Value : ddlDeprtement.Text.Trim();
        object ps = ddlRole.Text.Trim() == "0" ? DBNull.Value : ddlRole.Text.Trim();
        object job = ddlJob.Text.Trim() == "0" ? DBNull.Value : ddlJob.Text.Trim();
        object edu = ddlEdu.Text.Trim() == "0" ? DBNull.Value : ddlEdu.Text.Trim();
        // An empty date is stored as DBNull; any other text is passed on as typed.
        object bdate = txtBDate.Text.Trim() == "" ? DBNull.Value : txtBDate.Text.Trim();

        object idnumber = txtIDNumber.Text.Trim();
        object homephone = txtHomePhone.Text.Trim();
        object mphones = txtMPhones.Text.Trim();
        object address = txtAddress.Text.Trim();
        object beizhu = txtBeizhu.Text.Trim();

        Employee em = new Employee();
        bool IsInsert = false;
        if (ViewState["where"] == null)
        {
            IsInsert = em.Insert(name, sex, state, dmt, ps, job, edu, bdate, idnumber, homephone, mphones, address, beizhu);
        }
        else
        {
            // Edit mode updates the record whose id was saved from the eid query value.
            IsInsert = em.Update(name, sex, state, dmt, ps, job, edu, bdate, idnumber, homephone, mphones, address, beizhu,ViewState["eid"].ToString());
        }
        if (IsInsert)
        { 
            // After an insert the page reloads with a saved message so another employee can be
            // entered; after an update it returns to the list.
            if(ViewState["where"] == null)
            {
                Oper.Reload(this.Page, "已保存人员信息！");
            }else
            {
                back();
            }
            
        }
        else
        { Oper.MessagePop(this.Page, "错误 信息保存 失败！"); }
    }
    protected void btnback_Click(object sender, EventArgs e)
    {
        back();
    }
    private void back()
    {
        // The filter is URL-encoded because it is free text, while pageindex is appended as
        // received; without both values the list opens unfiltered.
        if (ViewState["where"] != null && ViewState["pageindex"] != null)
        {
            Response.Redirect("EmplyeeList.aspx?where=" + Server.UrlEncode(ViewState["where"].ToString()) + "&pageindex=" + ViewState["pageindex"].ToString() + "");
        }
        else
        {
            Response.Redirect("EmplyeeList.aspx");
        }
    }
}

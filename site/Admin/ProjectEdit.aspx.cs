/*
 * Edits an existing project and the programmers and sales staff assigned to it. Access needs the
 * ProjectListEdit code or an admin login. On first load with where, pageindex and cid, it fills
 * the customer and class dropdowns, loads the project row, and fills four lists: employees already
 * on the project and employees not yet on it, for each of the two roles. On submit the project
 * fields are saved, then the staff assignments are updated from two hidden fields, and a
 * successful save returns to the project list with the saved filter and page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DataOper;

public partial class Admin_ProjectEdit : System.Web.UI.Page
{
    /// <summary>
    /// Set from the ProjectListEdit code or an admin login.
    /// </summary>
    public bool Edit;    //true则有编辑 开发模块的权限
    protected void Page_Load(object sender, EventArgs e)
    {
        if (isLogin.isUser(this))
        {
            HttpCookie cookUserName = Request.Cookies["@UserName"];
            ViewState["@UserName"] = cookUserName.Value;

            object obj = new Role().UserPurview(cookUserName.Value);
            if (obj != null && obj.ToString() != "")
            {
                string[] a = obj.ToString().Split(',');
                for (int i = 0; i < a.Length; i++)
                {
                    if (a[i] != "")
                    {

                        if (Convert.ToInt32(a[i].Trim()) == (int)PurviewType.ProjectListEdit)
                        {
                            Edit = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                Response.Redirect("~/NotPs.aspx", true);
            }

            if (!Edit)
            {
                Response.Redirect("~/NotPs.aspx", true);
            }
        }
        else if (isLogin.isAdmin(this))
        {
            Edit = true;
        }
        else
            isLogin.back(Page);

        // Without all three query values nothing is loaded and the form stays empty.
        if (!IsPostBack && Request["where"] != null && Request["pageindex"] != null && Request["cid"] != null)
        {
            // The dropdowns are filled before bindView sets their Text, so the stored values can
            // be selected.
            Oper.FillDwList(new Customer().Fill(), ddlSelectCust, true);
            Oper.FillDwList(new ProductClass().Fill(), ddlPClass, true);
            ViewState["where"] = Request["where"];
            ViewState["pageindex"] = Request["pageindex"];
            ViewState["cid"] = Request["cid"];
            btnback.Visible = true;
            DataRow row = new Project().SelectUpdate(Request["cid"]);
            if (row != null)
            {
                bindView(row);
            }
            else
            {
                Oper.BackPage(Page);
            }

            txtbeginDate.Attributes["readonly"] = "readonly";
            txtendDate.Attributes["readonly"] = "readonly";

            Oper.FillDwList(new ProjectProgrammer().SelectProjectProgrammer(Request["cid"]), listSelectProgrmmes,false);

            Oper.FillDwList(new ProjectSales().SelectProjectSales(Request["cid"]), listSelectSalas,false);

            Oper.FillDwList(new Employee().NotProjectProgrammer(Request["cid"]), listProgrmmer,false);


            Oper.FillDwList(new Employee().NotProjectSales(Request["cid"]), listSales,false);
        }
    }
    
    public void bindView(DataRow row)
    {
        txtPName.Text = row["PName"].ToString();
        txtAmount.Text = row["Amount"].ToString();
        ddlSelectCust.Text = row["CustID"].ToString();
        // A DBNull date shows as empty; any other date is reformatted as year-month-day.
        txtbeginDate.Text = row["beginDate"] is DBNull ? "" : DateTime.Parse(row["beginDate"].ToString()).ToString("yyyy-MM-dd");
        txtendDate.Text = row["endDate"] is DBNull ? "" : DateTime.Parse(row["endDate"].ToString()).ToString("yyyy-MM-dd");
        ddlPClass.Text = row["PClass"].ToString();
        txtLinkMan.Text =row["LinkMan"].ToString();
        txtLinkManPost.Text = row["LinkManPost"].ToString();
        txtOthers.Text = row["Others"].ToString();
        txtRebateBudget.Text = row["RebateBudget"].ToString();
        txtBeizhu.Text = row["BeiZhu"].ToString();
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        object pCustID = ddlSelectCust.SelectedValue;
        object pPName = txtPName.Text.Trim();
        object amount = txtAmount.Text.Trim();
        // Empty dates and a class value of "0" are stored as database NULL.
        object beginDate = txtbeginDate.Text.Trim()==""? DBNull.Value : txtbeginDate.Text.Trim();
        object endDate = txtendDate.Text.Trim() == "" ? DBNull.Value : txtendDate.Text.Trim();
        object PClass = ddlPClass.Text.Trim() == "0" ? DBNull.Value:ddlPClass.Text.Trim();
        object linkMan = txtLinkMan.Text.Trim();
        object linkManPost = txtLinkManPost.Text.Trim();
        object others = txtOthers.Text.Trim();
        object RebateBudget = txtRebateBudget.Text.Trim();
        object PBeiZhu=txtBeizhu.Text.Trim();

        bool isTrue = new Project().Update(pPName, amount, pCustID, beginDate, endDate, 
            PClass, linkMan, linkManPost, others,RebateBudget,PBeiZhu, ViewState["cid"]);


        ProjectProgrammer prjPro=new ProjectProgrammer();
        ProjectSales prjsales = new ProjectSales();

        // The hidden fields carry the staff choices made on the page. An empty value removes every
        // assigned employee of that role, "0" leaves the role unchanged, and any other value has
        // its first character dropped before it is passed on.
        string strSelectSales = hfSelectSales.Value.Trim();
        string strSelectProgrammes = hfSelectProgrammes.Value.Trim();

        if (strSelectProgrammes == "")
        {
            prjPro.DeleteProjectEmp(ViewState["cid"].ToString());
        }
        else if (strSelectProgrammes != "0")
        {
            string strSelectProgrammes2 = strSelectProgrammes.Substring(1);
            prjPro.UpdateProjectProgrammer(strSelectProgrammes2, ViewState["cid"]);
        
        }

        if (strSelectSales == "")
        {
            prjsales.DeletePrjectEmp(ViewState["cid"]);
        }
        else if (strSelectSales != "0")
        {
            string strSelectSales2 = strSelectSales.Substring(1);
            prjsales.UpdateProjectSales(strSelectSales2, ViewState["cid"]);
        }



        // The staff lists are written whatever the value of isTrue; only the redirect depends on
        // the project update succeeding.
        if (isTrue)
        {
            back();
        }
        else
        {
            Oper.MessagePop(Page, "错误 信息保存 失败！");
        }
    }

    protected void btnback_Click(object sender, EventArgs e)
    {
        back();
    }

    /// <summary>
    /// Without a saved where and pageindex it redirects to EmplyeeList.aspx instead.
    /// </summary>
    private void back()
    {
        if (ViewState["where"] != null && ViewState["pageindex"] != null)
        {
            Response.Redirect("ProjectList.aspx?where=" + Server.UrlEncode(ViewState["where"].ToString()) + "&pageindex=" + ViewState["pageindex"] + "");
        }
        else
        {
            Response.Redirect("EmplyeeList.aspx");
        }
    }
}

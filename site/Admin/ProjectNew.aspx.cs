/*
 * Creates a contract project inside one SQL transaction. Page_Load checks the add permission and,
 * on the first load, fills the customer, product class, programmer and sales lists.
 * btnSubmit_Click then writes the customer (chosen or newly entered), the project, optional
 * service and deposit records, sales and programmer assignments, and the requirements document
 * with its uploaded attachments, passing the same SqlTransaction to each insert. Any exception
 * rolls the transaction back and is rethrown, so the redirect to ProjectList.aspx only happens
 * after a commit.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataOper;
using System.Data.SqlClient;
using System.IO;

    public partial class Admin_ProjectNew : System.Web.UI.Page
    {
        public bool InsertAdd = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            #region 权限判断
            if (isLogin.isUser(this))//如果登录的是员工
            {
                HttpCookie HC = Request.Cookies["@UserName"];
                ViewState["@UserName"] = HC.Value;
                Role r = new Role();
                object o = r.UserPurview(HC.Value);
                if (o != null && o.ToString() != "")
                {
                    string[] str = o.ToString().Split(',');
                    for (int i = 0; i < str.Length; i++)
                    {
                        if (str[i] != "")
                        {
                            // Only the ProjectAdd code matters here, so the loop stops at the
                            // first match.
                            if (Convert.ToInt32(str[i].Trim()) == (int)PurviewType.ProjectAdd)
                            {
                                this.InsertAdd = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    Response.Redirect("~/NotPs.aspx", true);
                }
                if (this.InsertAdd == false)
                {
                    Response.Redirect("~/NotPs.aspx", true);
                }
            }
            else if (isLogin.isAdmin(this))
            {
                this.InsertAdd = true;
            }//系管理员不判断权限
            else
            {
                isLogin.back(this.Page);
            }
            #endregion
            if (!IsPostBack)
            {
                //日期绑定
                this.txtbeginDate.Attributes["readonly"] = "readonly";
                // Both contract dates default to today as yyyy-MM-dd, and the boxes are read-only
                // in the browser. The service date starts empty, so no service record is written
                // unless one is set.
                this.txtendDate.Attributes["readonly"] = "readonly";
                this.txtServiceDate.Attributes["readonly"] = "readonly";
                this.txtbeginDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.txtendDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                
                //下拉列表绑定
                Customer cust = new Customer();
                Oper.FillDwList(cust.Fill(), this.ddlSelectCust, true);
                ProductClass PCA = new ProductClass();
                Oper.FillDwList(PCA.Fill(), this.ddlPClass,true);
                
                Employee E1 = new Employee();
                Oper.FillDwList(E1.FillProgrmmer(), this.listProgrmmer, false);
                Employee E2 = new Employee();
                Oper.FillDwList(E2.FillSalesMan(), this.listSales, false);


                // A cid query value preselects that customer. It must match an item in the list,
                // otherwise the drop-down throws ArgumentOutOfRangeException.
                if (Request["cid"] != null)
                {
                    this.ddlSelectCust.SelectedValue = Request["cid"];
                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            //创建事物
            SqlConnection conn = new SqlConnection();
            conn.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["ConnStr"].ToString();
            conn.Open();
            // The transaction starts before the try, so every later failure reaches the catch that
            // rolls it back, and finally closes the connection whether or not the commit ran.
            SqlTransaction transaction = conn.BeginTransaction();
            try
            {
                #region 客户信息
                string hfOper = this.hfIsInsetCust.Value;
                object cid = null;
                // hfIsInsetCust is "0" when an existing customer is picked from the drop-down. Any
                // other value, empty included, inserts a new customer from the text boxes and uses
                // the ID that InsertReturnID gives back.
                if (hfOper == "0")//下拉列表选择
                {
                    cid = this.ddlSelectCust.SelectedValue;
                }
                else//硬编客户
                {
                    object CName = this.txtCustName.Text.Trim();
                    object CPhone = this.txtCustPhone.Text.Trim();
                    object CURL = this.txtCustUrl.Text.Trim();
                    object CAdd = this.txtCustAddress.Text.Trim();
                    object CEmail = this.txtCustEMAIL.Text.Trim();
                    object CQQ = this.txtCustQQ.Text.Trim();
                    Customer cust = new Customer();
                    cid = cust.InsertReturnID(CName, CPhone, CURL, CAdd, CEmail, CQQ, "", transaction);
                }
                #endregion

                #region 合同项目信息
                object PName = this.txtPName.Text.Trim();
                object amount = this.txtAmount.Text.Trim();
                // Blank dates are sent as DBNull so the columns get NULL instead of an empty
                // string; a product class of "0" is stored as NULL the same way.
                object beginDate = this.txtbeginDate.Text.Trim() == "" ? DBNull.Value : (object)this.txtbeginDate.Text.Trim();
                object endDate = this.txtendDate.Text.Trim() == "" ? DBNull.Value : (object)this.txtendDate.Text.Trim();
                object PClass = this.ddlPClass.Text.Trim() == "0" ? DBNull.Value : (object)this.ddlPClass.Text.Trim();
                object LinkMan = this.txtLinkMan.Text.Trim();
                object LinkPost = this.txtLinkManPost.Text.Trim();
                object others = this.txtOthers.Text.Trim();
                object RebateBudget = this.txtRebateBudget.Text.Trim();
                object Remark = this.txtBeizhu.Text.Trim();
                Project pro = new Project();
                // pid, returned by Insert, is the key that every later row and each saved
                // attachment name is tied to.
                object pid = pro.Insert(PName, amount, cid, beginDate, endDate, PClass, LinkMan, LinkPost,
                    others, RebateBudget, Remark, transaction);
                #endregion

                #region  维护信息
                string sdate = this.txtServiceDate.Text.Trim();
                if (sdate!= "")
                {
                    object sBz = this.txtServiseBz.Text.Trim();
                    ProjectService PS = new ProjectService();
                    PS.Insert(pid, sdate, sBz, transaction);
                }
                #endregion

                #region 项目定金
                if (this.txtPayment.Text.Trim() != "")
                {
                    object payment = this.txtPayment.Text.Trim();
                    Payment pmt = new Payment();
                    pmt.Insert(pid,payment,"项目定金",transaction);
                }
                #endregion

                #region 项目人物安排信息
                string _sales = this.hfSelectSales.Value.Trim();
                string _programmes = this.hfSelectProgrammes.Value.Trim();
                //销售
                if (_sales != "0" && _sales != "")
                {
                    // The hidden field's list starts with a separator, so Substring(1) drops it
                    // before splitting; e.g. ",5,9" gives "5" and "9". The checks above keep
                    // Substring(1) from throwing on an empty value.
                    string[] sales =this.hfSelectSales.Value.Trim().Substring(1).Split(',');
                    if (sales.Length != 0)
                    {
                        ProjectSales ps = new ProjectSales();
                        ps.Insert(sales, pid, transaction);
                    }
                }
                //程序员
                if (_programmes!= "0" && _programmes!= "")
                {
                    // Programmer IDs follow the same format and checks as the sales IDs.
                    string[] programmes =this.hfSelectProgrammes.Value.Trim().Substring(1).Split(',');
                    if (programmes .Length!= 0)
                    {
                        ProjectProgrammer PP = new ProjectProgrammer();
                        PP.Insert(programmes, pid, transaction);
                    }
                }
                #endregion 

                #region 需求文档+附件
                //插入项目功能-需求文档-附件
                //需求文档主信息
                object demandID =new FunctionDemand().Insert(pid, this.fckEidter.Value,
                    System.DateTime.Now.ToShortDateString(),
                    "项目 首次开发完整功能需求文档", transaction);
                //执行文档附件附加操作
                //判断是否加载了文件
                FunctionAccessory accessory = new FunctionAccessory();
                // The requirements document is inserted first so its demandID can key each
                // attachment row. Request.Files holds every file input on the form, and empty ones
                // with ContentLength 0 are skipped.
                HttpFileCollection uploadFiles = Request.Files;
                for (int i = 0; i < uploadFiles.Count; i++)
                {
                    HttpPostedFile uploadFile = uploadFiles[i];
                    if (uploadFile.ContentLength > 0)
                    {
                        string fileName = Path.GetFileName(uploadFile.FileName);
                        // Path.GetFileName strips any client path, and the project key is prefixed
                        // to keep projects' files apart. For example, project 17 with spec.doc is
                        // saved as 17spec.doc under ~/ProjectAccessory/, while the plain name is
                        // stored in the attachment row.
                        string saveFileName = pid.ToString() + fileName;
                        string saveFilePath = Server.MapPath("~/ProjectAccessory/") + saveFileName;
                        uploadFile.SaveAs(saveFilePath);
                        accessory.Insert(demandID, fileName, saveFileName, transaction);
                    }
                }
                #endregion
                transaction.Commit();
            }
            catch (Exception)
            {
                // Undo every insert made so far, then rethrow so the error surfaces and the
                // success redirect below is not reached.
                transaction.Rollback();
                throw;
            }
            finally
            {
                conn.Close();
            }
            // Reached only after the commit and after finally has closed the connection.
            Oper.Location(this.Page, "ProjectList.aspx", "已保存信息");

        }
    }

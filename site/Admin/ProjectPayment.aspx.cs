/*
 * Lists projects from Project.NotFullPayment in a paged grid and records a payment against one of
 * them, for administrators and for employees holding the ProjectPaymentAdd code. The first load
 * binds the count, applies a pageindex query value and binds the rows. btnSubPayment_Click takes
 * the project key from hfPaymentID and the amount, date and note from text boxes, then reloads
 * with the current page index after inserting. The grid also deletes ticked projects unless they
 * have linked records.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DataOper;

    public partial class Admin_ProjectPayment : System.Web.UI.Page
    {
        public bool InsertAdd = false;
        protected void Page_Load(object sender, EventArgs e)
        {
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
                            if (Convert.ToInt32(str[i].Trim()) == (int)PurviewType.ProjectPaymentAdd)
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
                // An employee whose list lacks ProjectPaymentAdd is refused, even though the page
                // also lists projects.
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
            if (!IsPostBack)
            {
                this.bindCount();
                if (Request["pageindex"] != null)
                {
                    try
                    {
                        this.PagerButtom.CurrentPageIndex = Convert.ToInt32(Request["pageindex"]);
                    }
                    catch (Exception) { }
                }
                // Set only on the first load; the attribute persists across postbacks through view
                // state, so the date box stays read-only in the browser.
                txtIDate.Attributes["readonly"] = "readonly";

                this.bindView();
            }

        }
        
        private void bindView()
        {
            Project prj = new Project();
            this.TableView.DataSource = prj.NotFullPayment(PagerButtom);
            this.TableView.DataBind();
        }

        private void bindCount()
        {
            Project prj = new Project();
            this.PagerButtom.RecordCount = prj.NotFullPaymentCount();
        }


        protected void btnPTestAll_Click(object sender, EventArgs e)
        {
            // The ticked rows' CID value from Oper.AllSelectItem goes whole to isExistInner and
            // DeleteIn; if any linked records exist, nothing is deleted.
            string id = Oper.AllSelectItem(TableView, "CBSelect", "CID", false);
            if (id != "")
            {
                Project prj = new Project();
                if (prj.isExistInner(id) == true)
                {
                    Oper.MessagePop(this.Page, "该选项下存在与之关联的信息！ 无法删除！");
                    return;
                }
                if (prj.DeleteIn(id))
                {
                    // Deleting changes the total, so the count is refreshed before the rows.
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
            this.bindView();
        }

        protected void btnShowAll_Click(object sender, EventArgs e)
        {
            this.ViewState["where"] = "";
            this.bindCount();
            this.bindView();
        }

        protected void btnSubPayment_Click(object sender, EventArgs e)
        {
            string amount = this.txtPayment.Text.Trim();
            string beizhu = this.txtBeizhu.Text.Trim();
            string Indate = this.txtIDate.Text.Trim();
            // A blank amount does nothing, while the date and note may be left empty.
            if (amount != "")
            {
                string PID = this.hfPaymentID.Value;
                Payment pm = new Payment();
                // This Insert takes no transaction and reports success as a bool.
                if (pm.Insert(PID, amount, Indate,beizhu))
                {
                    // The pageindex value matches the query value Page_Load reads on a first load,
                    // so a user on page 3, for example, comes back with pageindex=3.
                    Oper.Reload(this.Page, "", "pageindex=" + this.PagerButtom.CurrentPageIndex);
                }
                else
                {
                    Oper.Reload(this.Page, "录入失败", "pageindex=" + this.PagerButtom.CurrentPageIndex);
                }
                 
            }
        }
    }

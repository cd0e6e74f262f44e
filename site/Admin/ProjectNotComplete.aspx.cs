/*
 * Shows a paged, read-only list of projects from Project.NotComplete, open to administrators and
 * to employees holding the NotCompleteProjectLook code. The permission check runs on every
 * request. The first load binds the record total, applies a pageindex query value and binds the
 * rows; later page changes only rebind rows.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DataOper;

    public partial class Admin_ProjectNotComplete : System.Web.UI.Page
    {
        public bool Look = false;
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
                            // Only one code matters, so the loop breaks at the first match; a
                            // non-empty list without it still leads to the redirect below.
                            if (Convert.ToInt32(str[i].Trim()) == (int)PurviewType.NotCompleteProjectLook)
                            {
                                this.Look = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Passing true ends the response, so the rest of Page_Load does not run.
                    Response.Redirect("~/NotPs.aspx", true);
                }
                if (this.Look == false)
                {
                    Response.Redirect("~/NotPs.aspx", true);
                }
            }
            else if (isLogin.isAdmin(this))
            {
                this.Look = true;
            }//系管理员不判断权限
            else
            {
                isLogin.back(this.Page);
            }
            #endregion

     
            if (!IsPostBack)
            {
                this.bindCount();
                if (Request["pageindex"] != null)
                {
                    // A non-numeric pageindex is ignored, and the pager keeps its default page.
                    try
                    {
                        this.PagerButtom.CurrentPageIndex = Convert.ToInt32(Request["pageindex"]);
                    }
                    catch (Exception) { }
                }
                this.bindView();
            }
        }

        private void bindView()
        {
            Project prj = new Project();
            // NotComplete receives PagerButtom itself, so the rows bound follow the pager's state
            // at call time.
            this.TableView.DataSource = prj.NotComplete(PagerButtom);
            this.TableView.DataBind();
        }
        private void bindCount()
        {
            Project prj = new Project();
            this.PagerButtom.RecordCount = prj.NotCompleteCount();
        }


        protected void Pager_PageChanged(object sender, EventArgs e)
        {
            bindView();
        }
    }

/*
 * Lists projects from Project.NotVerify in a paged grid and lets administrators, or employees
 * holding the ProjectVerify code, mark one as verified. Loading runs in the same order as the
 * other lists: count, then an optional pageindex from the query string, then rows.
 * TableView_RowCommand calls VerifyComplete for the "complete" command and reloads at the current
 * page index either way, adding an error message on failure.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataOper;


    public partial class Admin_ProjectVerify : System.Web.UI.Page
    {
        public bool Verify = false;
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
                            // Only one code matters, so the loop breaks at the first match.
                            if (Convert.ToInt32(str[i].Trim()) == (int)PurviewType.ProjectVerify)
                            {
                                this.Verify = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    Response.Redirect("~/NotPs.aspx", true);
                }
                if (this.Verify == false)
                {
                    Response.Redirect("~/NotPs.aspx", true);
                }
            }
            else if (isLogin.isAdmin(this))
            {
                this.Verify = true;
            }//系管理员不判断权限
            else
            {
                isLogin.back(this.Page);
            }
            #endregion


            if (!this.IsPostBack)
            {
                // The count is bound before the page index and rows, so the pager has its total
                // first.
                bindCount(); 
                if (Request["pageindex"] != null)
                {
                    try
                    {
                        // A non-numeric pageindex is ignored, and the default page is kept.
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
            this.TableView.DataSource = prj.NotVerify(PagerButtom);
            this.TableView.DataBind();
        }
        private void bindCount()
        {
            Project prj = new Project();
            this.PagerButtom.RecordCount = prj.NotVerifyCount();
        }


        protected void Pager_PageChanged(object sender, EventArgs e)
        {
            bindView();
        }
        protected void TableView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // e.CommandArgument is passed to VerifyComplete as the project key; command names
            // other than "complete" do nothing.
            object pid = e.CommandArgument;
            if (e.CommandName == "complete")
            {
                Project prj = new Project();
                if (prj.VerifyComplete(pid))
                {
                    // Reloading with pageindex, which Page_Load reads on a first load, returns the
                    // user to the same page; the message is empty on success.
                    Oper.Reload(this,"","pageindex=" + this.PagerButtom.CurrentPageIndex);

                }
                else
                {
                    Oper.Reload(this, "审核完成设置失败！", "pageindex=" + this.PagerButtom.CurrentPageIndex);
                }
            }
        }

  
    }

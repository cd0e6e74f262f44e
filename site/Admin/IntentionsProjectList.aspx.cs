/*
 * Lists intention projects in a paged, filterable grid and deletes the rows the user ticks.
 * Page_Load first sets six permission flags: an employee gets them from the comma-separated codes
 * returned by Role.UserPurview, and an administrator gets all of them. Purview and
 * TableView_RowDataBound then turn the flags into enabled or disabled buttons and row links. The
 * filter text is kept in ViewState["PName"] across postbacks, and each refresh calls bindCount
 * before bindView.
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

    public partial class Admin_IntentionsProjectList : System.Web.UI.Page
    {
        public bool Insert = false;
        public bool Delete = false;
        public bool Update = false;
        public bool Look = false;
        public bool hfInsert = false;
        public bool hfEdit = false;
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
                    // The permission value is a list of integer codes such as "3,7,12"; empty
                    // entries, such as the one left by a trailing comma, are skipped below.
                    string[] str = o.ToString().Split(',');
                    for (int i = 0; i < str.Length; i++)
                    {
                        if (str[i] != "")
                        {
                            // Each code is checked against six PurviewType values. A code matching
                            // none is ignored, and the loop never breaks, so one list can set
                            // several flags.
                            if (Convert.ToInt32(str[i].Trim()) == (int)PurviewType.IntentionsProjectAdd)
                            {
                                this.Insert = true;
                            }
                            else if (Convert.ToInt32(str[i]) == (int)PurviewType.IntentionsProjectDelete)
                            {
                                this.Delete = true;
                            }
                            else if (Convert.ToInt32(str[i]) == (int)PurviewType.IntentionsProjectEdit)
                            {
                                this.Update = true;
                            }
                            else if (Convert.ToInt32(str[i]) == (int)PurviewType.IntentionsProjectLook)
                            {
                                this.Look = true;
                            }
                            else if (Convert.ToInt32(str[i]) == (int)PurviewType.IntentionsProjectHFInsert)
                            {
                                this.hfInsert = true;
                            }
                            else if (Convert.ToInt32(str[i]) == (int)PurviewType.IntentionsProjectHFEidt)
                            {
                                this.hfEdit = true;
                            }
                        }
                    }
                }
                else
                {
                    // With no permission list at all the user is redirected; passing true ends the
                    // response, so nothing after this runs for the request.
                    Response.Redirect("~/NotPs.aspx", true);
                }
                if (this.Look == false)
                {
                    Response.Redirect("~/NotPs.aspx", true);
                }
            }
            else if (isLogin.isAdmin(this))
            {
                this.Insert = true;
                this.Delete = true;
                this.Update = true;
                this.Look = true;
                this.hfInsert = true;
                this.hfEdit = true;
            }//系管理员不判断权限
            else
            {
                isLogin.back(this.Page);
            }
            Purview();

            if (!IsPostBack)
            {
                // A first load may carry a filter in the where query value, e.g. ?where=abc stores
                // "abc"; otherwise an empty filter is stored for bindCount and bindView to read.
                if (Request["where"] != null)
                {
                    this.ViewState["PName"] = Request["where"];
                }
                else
                {
                    this.ViewState["PName"] = "";
                }

                // bindCount comes first so PagerButtom has its RecordCount before the requested
                // page index is applied and the rows are fetched.
                bindCount();
                if (Request["pageindex"] != null)
                {
                    // A non-numeric pageindex such as ?pageindex=x is swallowed, and the pager
                    // keeps its default page instead of the request failing.
                    try
                    {
                        this.PagerButtom.CurrentPageIndex = Convert.ToInt32(Request["pageindex"]);
                    }
                    catch (Exception) { }
                }

                bindView();
            }

        }
        
        //权限绑定
        private void Purview()
        {
            // The add button is raw HTML in litNew. Without the add permission the same markup
            // gets disabled="disabled", so the button is shown but cannot be clicked.
            if (this.Insert == true)
            {
                this.litNew.Text = "<input id=\"btnNew\" class=\"btn\" type=\"button\" value=\"新增意向项目\" onclick=\"location.href='IntentionsProject.aspx'\" />";
            }
            else
            {
                this.litNew.Text = "<input id=\"btnNew\" class=\"btn\" type=\"button\" value=\"新增意向项目\" onclick=\"location.href='IntentionsProject.aspx'\" disabled=\"disabled\" />";
            }
            if (this.Delete == true)
            {
                this.btnPTestAll.Enabled = true;
            }
            else
            {
                this.btnPTestAll.Enabled = false;
            }
        }

        private void bindView()
        {
            IntentionProject IPrj = new IntentionProject();
            // SelectAll is handed PagerButtom itself along with the stored filter, so the rows
            // bound depend on the pager state at the moment of the call.
            this.TableView.DataSource = IPrj.SelectAll(PagerButtom, ViewState["PName"].ToString());
            this.TableView.DataBind();
        }

        private void bindCount()
        {
            IntentionProject IPrj = new IntentionProject();
            // The total depends on the filter, so every handler that changes the filter or deletes
            // rows calls this before bindView.
            this.PagerButtom.RecordCount = IPrj.SelectCount(ViewState["PName"].ToString());
        }

        protected void btnQuery_Click(object sender, EventArgs e)
        {
            string s = txtQuery.Text.Trim();
            if (s!= "")
            {
                ViewState["PName"] = s;
                bindCount();
                bindView();
            }
        }

        protected void btnPTestAll_Click(object sender, EventArgs e)
        {
            // The result of Oper.AllSelectItem over the CBSelect check boxes and the CID column
            // goes whole to isExistInner and DeleteIn; an empty result means no delete is
            // attempted.
            string id = Oper.AllSelectItem(TableView, "CBSelect", "CID", false);
            if (id != "")
            {
                IntentionProject Iprj = new IntentionProject();
                // If isExistInner reports linked records, the whole selection is refused and no
                // row is deleted.
                if (Iprj.isExistInner(id) == true)
                {
                    Oper.MessagePop(this.Page, "该选项下存在与之关联的信息！ 无法删除！");
                    return;
                }
                if (Iprj.DeleteIn(id))
                {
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
            // Resets the filter to empty, as on a first load without where, then recounts and
            // rebinds.
            this.ViewState["PName"] = ""; 
            this.bindCount();
            this.bindView();
        }

        protected void TableView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //权限操作
                Literal litEdit = (Literal)e.Row.FindControl("litEdit");
                // DataItem is only set while the grid is data binding, so the row's CID is read
                // here and written into each link.
                DataRowView dv = (DataRowView)e.Row.DataItem;
                // Each of the three action cells gets either a link passing the row's CID to the
                // client-side locationUrl function, or a plain span when its flag is off. For
                // example, CID 42 with edit permission renders
                // locationUrl('IndentionProjectEdit.aspx','42').
                if (this.Update == true)
                {
                    litEdit.Text = "<a href=\"#\" onclick=\"locationUrl('IndentionProjectEdit.aspx','" + dv["CID"].ToString() + "')\"  tabindex=\"1\">编辑</a>";
                }
                else
                {
                    litEdit.Text = "<span disabled=\"disabled\" >编辑</span>";
                }
                Literal litHF = (Literal)e.Row.FindControl("litHF");
                if (this.hfInsert == true)
                {
                    litHF.Text = "<a href=\"#\" onclick=\"locationUrl('IndentionProjectHFInsert.aspx','" + dv["CID"].ToString() + "')\"  tabindex=\"1\">录入</a>";
                }
                else
                {
                    litHF.Text = "<span disabled=\"disabled\" >录入</span>";
                }
                Literal litHFEdit = (Literal)e.Row.FindControl("litHFEdit");
                if (this.hfEdit == true)
                {
                    litHFEdit.Text = "<a href=\"#\" onclick=\"locationUrl('IndentionProjectHFEdit.aspx','" + dv["CID"].ToString() + "')\"  tabindex=\"1\">编辑</a>";
                }
                else
                {
                    litHFEdit.Text = "<span disabled=\"disabled\" >编辑</span>";
                }
            }
        }
    }

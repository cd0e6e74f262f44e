/*
 * Creates or edits a role and its permissions. On first load, a cid in the query string puts the
 * page in edit mode: the role row is loaded and the checkbox items whose values appear in its
 * comma-separated Purview field are ticked. On submit, the ticked values from the same checkbox
 * lists are joined into a comma-separated string. The role is then inserted or updated depending
 * on whether a cid is held in ViewState. A pageindex from the query string is kept so that going
 * back lands on the same page of RoleList.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_Manager_AdminPurview : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Keeping pageindex in ViewState lets back() build the return URL on later postbacks,
            // when the query string may no longer be read.
            if (Request["pageindex"] != null)
            {
                btnback.Visible = true ; 
                ViewState["pageindex"]=Request["pageindex"];
            }

            // A cid means edit mode. It stays in ViewState across postbacks, and Save checks it to
            // choose Update over Insert.
            if (Request["cid"] != null)
            {
                btnback.Visible = true;
                ViewState["cid"] = Request["cid"];
                DataRow row = new DataOper.Role().SelectUpdate(ViewState["cid"]);
                if (row != null)
                {
                    BindRow(row);
                }
                else
                {
                    // If no row matches the cid, nothing is bound and DataOper.Oper.BackPage is
                    // called on the page instead.
                    DataOper.Oper.BackPage(this.Page);
                }

            }
        }
    }
    private void BindRow(DataRow row)
    {
        this.txtBeizhu.Text = row["Beizhu"].ToString();
        this.txtRoleName.Text = row["RoleName"].ToString();

        #region purview
        // This array must name the same controls as the one in Save. A list present only here
        // would show ticks that Save never writes back, and one present only there would lose its
        // stored values when the form is edited.
        CheckBoxList[] CBLChild ={CBDepart,CBJob,CBEdu,CBSourse,
                                CBCClass,CBJD,CBGrade,CBArea,
                                CBSalesLeades,CBCustEvent,CBEmpList, 
                                     CBListAdd,CBCustList,CBCustInsert,
                                     CBProjectAdd,CBProjectPaymentAdd,
                                     CBNotCompleteLook, CBVerify,CBProjectList,
                                    CBIntentionsProject,CBIntentionProjectList,CBIndustry,CBPruductClass
                                     
                                 };

        // Purview holds item values separated by commas. For "3,7," Split gives "3", "7" and an
        // empty entry, so items valued 3 and 7 are ticked.
        string strIn = row["Purview"].ToString().Trim();
        // An empty Purview leaves every box unticked.
        if (strIn != "")
        {
            string[] strs = strIn.Split(',');
            for (int i = 0; i < CBLChild.Length; i++)
            {
                foreach (ListItem Item in CBLChild[i].Items)
                {
                    for (int j = 0; j < strs.Length; j++)
                    {
                        if (Item.Value == strs[j])
                        {
                            Item.Selected = true;
                            break;
                        }
                    }
                }
            }
        }
        #endregion
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // A new role reloads the page with a message on success. An edited role goes back to the
        // list instead.
        if (ViewState["cid"] == null)
        {
            if (Save())
            {
                DataOper.Oper.Reload(this.Page, "已保存了角色信息！");

            }
            else
            {
                DataOper.Oper.MessagePop(this.Page, "错误 保存失败！");
            }
        }
        else//修改
        {
            if (Save())
            {
                back();
            }
            else
            {
                DataOper.Oper.Reload(this.Page, "保存失败");
            }
        }
    }

    private bool Save()
    {
        CheckBoxList[] CBLChild ={CBDepart,CBJob,CBEdu,CBSourse,
                                CBCClass,CBJD,CBGrade,CBArea,
                                CBSalesLeades,CBCustEvent,CBEmpList, 
                                CBListAdd,CBCustList,CBCustInsert,
                                CBProjectAdd,CBProjectPaymentAdd,
                                CBNotCompleteLook, CBVerify,CBProjectList,
                                CBIntentionsProject,CBIntentionProjectList,CBIndustry,CBPruductClass
                                     
                                 };
        // Each ticked value is followed by a comma, so ticking 3 and 7 gives "3,7,". Trim removes
        // only white space, so the trailing comma is stored.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < CBLChild.Length; i++)
        {
            foreach (ListItem Item in CBLChild[i].Items)
            {
                if (Item.Selected)
                {
                    sb.Append(Item.Value);
                    sb.Append(',');
                }
            }
        }


        string roleName = this.txtRoleName.Text.Trim();
        string beizhu = this.txtBeizhu.Text.Trim();

        if (ViewState["cid"] == null)
        {
            return new DataOper.Role().Insert(roleName, beizhu, sb.ToString().Trim());
        }
        else
        {

            return new DataOper.Role().Update(roleName, beizhu, sb.ToString().Trim(), ViewState["cid"]);
        }
    }
    private void back()
    {
        // When no pageindex was stored, Convert.ToString of null gives an empty string, so the URL
        // carries the parameter with no value. Passing true ends the current response.
        Response.Redirect("RoleList.aspx?&pageindex=" + Convert.ToString(ViewState["pageindex"]) + "", true);
    }
    protected void btnback_Click(object sender, EventArgs e)
    {
        back();
    }
}

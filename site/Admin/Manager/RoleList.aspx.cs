/*
 * Shows roles in a paged table and deletes the ticked ones. First load sets the pager's record
 * count, then restores the page index from the query string, then binds the current page. Deletion
 * is refused while a selected role is still in use. Every reload passes the current page index
 * back, so the user stays on the same page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_Manager_RoleList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The record count is set before the page index and before binding, so the pager knows
            // how many pages exist.
            bindCount();

            if (Request["pageindex"] != null)
            {
                // A non-numeric pageindex is ignored, and the pager stays on its default page.
                try
                {
                    PagerButtom.CurrentPageIndex = Convert.ToInt32(Request["pageindex"]);
                }
                catch (Exception)
                {

                }
            }

            bindView();
        }
    }
    protected void btnPTestAll_Click(object sender, EventArgs e)
    {
        // Collects the CID of every row whose CBSelect box is ticked. If none are ticked, the
        // result is empty and nothing happens.
        string strIn = DataOper.Oper.AllSelectItem(this.TableView, "CBSelect", "CID", false);
        if (strIn != "")
        {
            DataOper.Role opRole = new DataOper.Role();
            // If any selected role is reported as in use, nothing is deleted and the page reloads
            // with a message.
            if (opRole.isInnerExist(strIn))
            {
                DataOper.Oper.Reload(this.Page ,"已有人员设置了该角色！无法删除！" ,
                    "pageindex=" + this.PagerButtom.CurrentPageIndex);

            }
            else
            {
                if (opRole.DeleteIn(strIn))
                {
                    DataOper.Oper.Reload(this.Page, "", "pageindex=" + this.PagerButtom.CurrentPageIndex);
                }
                else
                {
                    DataOper.Oper.Reload(this.Page, "异常 删除失败！", "pageindex=" + this.PagerButtom.CurrentPageIndex);
                }
            }
        }

    }
    private void bindView()
    {
        DataOper.Role op = new DataOper.Role();
        // SelectAll receives the pager itself, so the rows returned follow its current page.
        this.TableView.DataSource = op.SelectAll(PagerButtom);
        this.TableView.DataBind();

    }
    private void bindCount()
    {
        DataOper.Role op = new DataOper.Role();
        this.PagerButtom.RecordCount = op.SelectCount();
    }
    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        // Only the rows are rebound here. The record count set on first load is not recomputed.
        bindView();
    }
}

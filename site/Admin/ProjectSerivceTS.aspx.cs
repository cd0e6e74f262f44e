/*
 * After isLogin.isLoginSystem, shows a project's name, remark and service date for the cid in the
 * query string, filling the boxes only on first load and only when a row is found.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class Admin_ProjectSerivceTS : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        isLogin.isLoginSystem(this);
        if (!IsPostBack&&Request["cid"]!=null)
        {
            DataRow drow = new DataOper.ProjectService().SelectProjectService(Request["cid"]);
            if (drow != null)
            {
                BindView(drow);
            }
        }
    }
    public void BindView(DataRow row)
    {

        txtPName.Text = row["PName"].ToString();
        txtBeizhu.Text = row["Beizhu"].ToString();
        txtServerIDate.Text = row["IDate"].ToString();
    }
}

/*
 * Shows one follow-up record, chosen by the cid query value, in three text boxes after checking
 * that someone is logged in. If cid is missing or no row is found, the boxes stay empty.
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

public partial class Admin_ProjectIntentionhfts : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        isLogin.isLoginSystem(this);
        if (!IsPostBack)
        {
            if (Request["cid"] != null)
            {
                DataRow row = new IndentionProjectHF().SelectItem(Request["cid"]);
                if (row != null)
                {
                    BindView(row);
                }
            }
        }
    }
    public void BindView(DataRow row)
    {
        txtPName.Text = row["PName"].ToString();
        txtBeizhu.Text = row["Beizhu"].ToString();
        // IDate is shown in its default string form, not a fixed date format.
        txtServerIDate.Text = row["IDate"].ToString();
    }
}

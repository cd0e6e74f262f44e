/*
 * Sends the visitor back through isLogin.back whenever isLogin.isLoginSystem reports true on load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class DH_index : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (isLogin.isLoginSystem(this))
        {
            isLogin.back(this);
        }
    }
}

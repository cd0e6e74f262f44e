/*
 * Decides on page load what the signed-in person may do with city records. For an ordinary user,
 * it fetches a comma-separated purview list by the user name in the cookie and scans it for four
 * permission codes. The add, delete and edit codes each set a page control's Value to "1", and the
 * view code alone decides whether the page is shown. An administrator gets all three values, and
 * anyone else is passed to isLogin.back.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataOper;

public partial class Admin_Set_CustomerCity : System.Web.UI.Page
{
    bool isLook = false;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (isLogin.isUser(this))
        {
            HttpCookie cook = Request.Cookies["@UserName"];
            this.ViewState["@UserName"] = cook.Value;
            Role r = new Role();
            object obj = r.UserPurview(cook.Value);
            // A missing or empty purview list sends the user to NotPs.aspx, and passing true ends
            // the request there.
            if (obj != null && obj.ToString() != "")
            {
                string[] roleP = obj.ToString().Split(',');
                for (int i = 0; i < roleP.Length; i++)
                {
                    // Empty tokens, from input such as "4,,9,", are skipped, and the rest are
                    // parsed as integers.
                    if (roleP[i] != "")
                    {
                        if (Convert.ToInt32(roleP[i].Trim()) == (int)PurviewType.AreaAdd) //增加城市
                        {
                            Insert.Value = "1";
                        }
                        if (Convert.ToInt32(roleP[i]) == (int)PurviewType.AreaDelete) //删除城市
                        {
                            Delete.Value = "1";
                        }
                        if (Convert.ToInt32(roleP[i]) == (int)PurviewType.AreaEdit)  //编辑城市
                        {
                            Update.Value = "1";
                        }
                        if (Convert.ToInt32(roleP[i]) == (int)PurviewType.AreaLook)  //查看城市
                        {
                            isLook = true;
                        }
                    }
                }
            }
            else
            {
                Response.Redirect("~/NotPs.aspx", true);
            }
            if (!isLook)
            {
                Response.Redirect("~/NotPs.aspx", true);
                return;
            }
        }
        else if (isLogin.isAdmin(this))
        {
            Insert.Value = "1";
            Update.Value = "1";
            Delete.Value = "1";
        }
        else
        {
            isLogin.back(this.Page);
        }
    }
}

/*
 * Handles the login form. The checked radio button picks either an employee check, which returns a
 * data row, or an admin check, which returns a flag. On success both paths write an "@UserName"
 * and an "@Name" cookie, issue a non-persistent forms authentication ticket for the same user name
 * value, and redirect to DH/index.aspx. On failure Oper.Reload shows an error message.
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

public partial class _Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
  
    }
    protected void btn_sumbit_Click(object sender, EventArgs e)
    {

        string username = txtUsername.Text;
        string password = txtpassword.Text;

        // An empty field ends the click quietly, without showing any message.
        if(username==""||password=="")
        {
            return;
        }
        //---------------------------------------------
        if(rbUser.Checked)
        {

            Employee emp = new Employee();
            // A null row means the employee login failed; otherwise its EID and Name columns fill
            // the cookies.
            DataRow dr=emp.Login(username,password);
            if(dr==null)
            {
                Oper.Reload(this,"用户名或密码错误！");
                return;
            }
            HttpCookie c1 = new HttpCookie("@UserName");
            c1.Value = dr["EID"].ToString();

            HttpCookie c2 = new HttpCookie("@Name");
            // URL-encoding lets non-ASCII names sit in a cookie value.
            c2.Value = HttpUtility.UrlEncode(dr["Name"].ToString());
            Response.AppendCookie(c1);
            Response.AppendCookie(c2);
            FormsAuthentication.SetAuthCookie(c1.Value, false);

            // Passing true ends the response here, so the admin branch below is not reached.
            Response.Redirect("DH/index.aspx",true);
        }
        //---------------------------------------------
        if (rbSuperAdmin.Checked)
        {
            Admin a = new Admin();
            bool flag = a.Login(username, password);
            if(!flag)
            {
                Oper.Reload(this, "管理员用户名或密码错误！");
                return;
            }
            HttpCookie c1 = new HttpCookie("@UserName");
            // Admin logins store the fixed value "-1" rather than an EID from a data row.
            c1.Value = "-1";

            HttpCookie c2 = new HttpCookie("@Name");
            c2.Value = HttpUtility.UrlEncode("系统管理员");
            Response.AppendCookie(c1);
            Response.AppendCookie(c2);
            FormsAuthentication.SetAuthCookie(c1.Value, false);

            Response.Redirect("DH/index.aspx",true);
        }
    }
}

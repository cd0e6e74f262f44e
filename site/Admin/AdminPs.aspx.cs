/*
 * Lets a signed-in user change a password. The submit handler re-checks the typed username and
 * current password with Admin.Login, then requires the two new-password boxes to match, and only
 * then calls UpdatePs for that username, reporting each outcome through Oper.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DataOper;
public class Admin_AdminPs : System.Web.UI.Page
{
    protected HtmlHead Head2;
    protected TextBox txtUsername;
    protected RequiredFieldValidator RequiredFieldValidator4;
    protected TextBox txtPassword;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected TextBox txtNewPassword;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected RegularExpressionValidator RegularExpressionValidator1;
    protected TextBox txtNewPasswordTow;
    protected CompareValidator CompareValidator1;
    protected Button btnUpdate;
    protected HtmlForm form2;
    protected void Page_Load(object sender, EventArgs e)
    {
        isLogin.isUser(this);
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // All four inputs are trimmed, so leading or trailing spaces never become part of a
        // compared or stored password.
        string username = txtUsername.Text.Trim();
        string Password = txtPassword.Text.Trim();
        Admin oAdmin = new Admin();
        bool flag = oAdmin.Login(username, Password);
        if (!flag)
        {
            Oper.Reload(this, "用户名或密码错误");
        }
        else
        {
            string NewPassword = txtNewPassword.Text.Trim();
            string NTwo = txtNewPasswordTow.Text.Trim();
            // This match is checked on the server after the login check, so a wrong current
            // password is reported before a mismatch.
            if (NewPassword != NTwo)
            {
                Oper.Reload(this, "两次密码输入不一致");
            }
            else
            {
                bool flag1 = oAdmin.UpdatePs(NewPassword, username);
                if (flag1)
                {
                    Oper.MessagePop(this, "已修改口令");
                }
                else
                {
                    Oper.MessagePop(this, "错误口令修改失败");
                }
            }
        }
    }
}

/*
 * Lets a signed-in user change their password. The current username and password are checked
 * through Employee.Login, the two new entries must match, and the new password is then saved
 * through UpdatePs against the EID of the row that Login returned.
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

public partial class Emp_AdminPs : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The isLogin.isUser check runs on every request, postbacks included, before any button
        // handler.
        isLogin.isUser(this.Page);
    }
    //修改密码
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string Username = this.txtUsername.Text.Trim();
        string Password = this.txtPassword.Text.Trim();   
        Employee oEmployee = new Employee();
        // A null row means the credentials did not match; otherwise the row's EID column is what
        // UpdatePs receives.
        DataRow dr = oEmployee.Login(Username, Password);
        if (dr == null)
        {
            Oper.Reload(this.Page, "用户名或密码错误");
            return;
        }
        //以下是修改密码
        string NewPassword = this.txtNewPassword.Text.Trim();   
        string NewPasswordTow=this.txtNewPasswordTow.Text.Trim();   
        if (NewPassword != NewPasswordTow)
        {
            Oper.Reload(this.Page, "两次密码输入不一致");
            return ;
        } 
        bool flag = oEmployee.UpdatePs(NewPassword,dr["EID"].ToString());
        if (flag)
        {          
         Oper.MessagePop(this.Page, "已修改口令"); 
        }
        else
        {           
            Oper.MessagePop(this.Page, "错误口令修改失败");
        }
    }
}

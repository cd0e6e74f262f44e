/*
 * Checks an administrator's name and password against J1_Admin and changes that password. Both
 * methods hash the plain text through Oper.MD5, so the table is compared and written only in
 * hashed form. A null password is hashed as the empty string.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataOper
{
    /// <summary>
    /// 系统管理员（J1_Admin）
    /// </summary>
    public class Admin
    {
        /// <summary>
        /// 管理员登录，密码以 MD5 比较
        /// </summary>
        public bool Login(string user, string password)
        {
            string strSql = "Select Count(*) From [J1_Admin] where [UserName]=@UserName And [Password]=@Password";
            SqlParameter userParameter = new SqlParameter("@UserName", SqlDbType.NVarChar); userParameter.Value = user;
            SqlParameter psParameter = new SqlParameter("@Password", SqlDbType.NVarChar); psParameter.Value = Oper.MD5(password ?? "");
            // True only when some row matches both the name and the hashed password, so a wrong
            // password and an unknown name both give false.
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql, userParameter, psParameter)) > 0;
        }

        /// <summary>
        /// 修改管理员口令
        /// </summary>
        public bool UpdatePs(string newPassword, string user)
        {
            string strSql = "UPDATE [J1_Admin] SET [Password]=@Password WHERE [UserName]=@UserName";
            SqlParameter psParameter = new SqlParameter("@Password", SqlDbType.NVarChar); psParameter.Value = Oper.MD5(newPassword ?? "");
            SqlParameter userParameter = new SqlParameter("@UserName", SqlDbType.NVarChar); userParameter.Value = user;
            int i = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, psParameter, userParameter);
            // Zero affected rows means no administrator has that name; false is returned and
            // nothing is pushed to AdminLog.
            if (i > 0)
            {
                AdminLog.Push("登录口令 -修改管理员口令");
                return true;
            }
            return false;
        }
    }
}

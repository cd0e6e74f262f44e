/*
 * Reads and maintains roles in J1_Role, whose Purview column holds a role's permission id list as
 * text. UserPurview follows an employee's Ps column to the role and returns its Purview. The other
 * methods serve role administration: paged list, total count, loading one role for editing,
 * insert, update and bulk delete. isInnerExist reports whether any employee still refers to one of
 * the given roles. Each write logs to AdminLog only when a row is affected.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Wuqi.Webdiyer;

namespace DataOper
{
    /// <summary>
    /// 角色（J1_Role），Purview 保存权限编号列表，如 "1,2,5,"
    /// </summary>
    public class Role
    {
        /// <summary>
        /// 员工所属角色的权限列表（J1_Employee.Ps → J1_Role.CID）；没有角色时返回 null
        /// </summary>
        public object UserPurview(object eid)
        {
            int id;
            // The id goes through text and int.TryParse first, so null, blank or non-numeric input
            // returns null without querying.
            if (!int.TryParse(Convert.ToString(eid), out id))
            {
                return null;
            }
            string strSql = "Select R.[Purview] From J1_Role as R inner join J1_Employee as E on E.Ps = R.CID where E.EID=@EID";
            SqlParameter eidParameter = new SqlParameter("@EID", SqlDbType.Int); eidParameter.Value = id;
            object o = SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql, eidParameter);
            // A missing result and a database NULL in Purview both collapse to null, so callers
            // test a single case.
            if (o == null || o == DBNull.Value)
            {
                return null;
            }
            return o.ToString();
        }

        /// <summary>
        /// 下拉框数据：CID、RoleName
        /// </summary>
        public DataTable Fill()
        {
            // Ascending CID for the drop-down, while SelectAll lists the newest CID first.
            string strSql = "Select [CID],[RoleName] From [J1_Role] Order by [CID]";
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql);
        }

        public bool Insert(object roleName, object beizhu, object purview)
        {
            string strSql = "INSERT INTO [J1_Role] ([RoleName],[Beizhu],[Purview]) VALUES (@RoleName,@Beizhu,@Purview)";
            SqlParameter nameParameter = new SqlParameter("@RoleName", SqlDbType.NVarChar); nameParameter.Value = roleName;
            SqlParameter beizhuParameter = new SqlParameter("@Beizhu", SqlDbType.NVarChar); beizhuParameter.Value = beizhu;
            SqlParameter purviewParameter = new SqlParameter("@Purview", SqlDbType.NVarChar); purviewParameter.Value = purview;
            int i = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, nameParameter, beizhuParameter, purviewParameter);
            if (i > 0)
            {
                AdminLog.Push("角色管理 -新增角色");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Overwrites all three editable columns together and returns false when no role has that
        /// CID.
        /// </summary>
        public bool Update(object roleName, object beizhu, object purview, object cid)
        {
            string strSql = "UPDATE [J1_Role] SET [RoleName]=@RoleName,[Beizhu]=@Beizhu,[Purview]=@Purview WHERE [CID]=@CID";
            SqlParameter nameParameter = new SqlParameter("@RoleName", SqlDbType.NVarChar); nameParameter.Value = roleName;
            SqlParameter beizhuParameter = new SqlParameter("@Beizhu", SqlDbType.NVarChar); beizhuParameter.Value = beizhu;
            SqlParameter purviewParameter = new SqlParameter("@Purview", SqlDbType.NVarChar); purviewParameter.Value = purview;
            SqlParameter cidParameter = new SqlParameter("@CID", SqlDbType.Int); cidParameter.Value = cid;
            int i = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, nameParameter, beizhuParameter, purviewParameter, cidParameter);
            if (i > 0)
            {
                AdminLog.Push("角色管理 -编辑角色");
                return true;
            }
            return false;
        }

        /// <summary>
        /// 要编辑的角色：RoleName、Beizhu、Purview；没有时返回 null
        /// </summary>
        public DataRow SelectUpdate(object cid)
        {
            string strSql = "Select [RoleName],[Beizhu],[Purview] From [J1_Role] where [CID]=@CID";
            SqlParameter cidParameter = new SqlParameter("@CID", SqlDbType.Int); cidParameter.Value = cid;
            DataTable dt = SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, cidParameter);
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            return null;
        }

        /// <summary>
        /// PageData takes the pager and returns only its current page, while SelectCount gives the
        /// full row count of the same table.
        /// </summary>
        public DataTable SelectAll(AspNetPager pager)
        {
            string strSql = "Select [CID],[RoleName],[Beizhu],[Purview] From [J1_Role] Order by [CID] desc";
            return SqlHelper.PageData(SqlHelper.conn, CommandType.Text, strSql, pager);
        }

        public int SelectCount()
        {
            string strSql = "Select Count(*) From [J1_Role]";
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql));
        }

        public bool DeleteIn(string ids)
        {
            // Deletes the roles without looking at employees, so isInnerExist is the check to run
            // first when roles in use must be kept.
            string strSql = string.Format("DELETE FROM [J1_Role] WHERE [CID] in({0})", Customer.ToIdList(ids));
            int i = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql);
            if (i > 0)
            {
                AdminLog.Push("角色管理 -删除角色");
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否有员工设置了选中的角色
        /// </summary>
        public bool isInnerExist(string ids)
        {
            // Counts employees whose Ps is among the ids, and any non-zero count returns true.
            string strSql = string.Format("Select Count(*) From [J1_Employee] where [Ps] in({0})", Customer.ToIdList(ids));
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql)) > 0;
        }
    }
}

/*
 * Wraps SQL Server access so each public method builds a command through PrepareCommand, runs it
 * inside Run and returns the affected row count, a single value or a DataTable. Overloads that
 * take a connection string open and dispose a fresh connection for every call. Overloads that take
 * a SqlTransaction reuse its connection, and the caller still commits, rolls back and closes.
 * PageData loads only the rows of the pager's current page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using Wuqi.Webdiyer;

namespace DataOper
{
    /// <summary>
    /// 数据库访问类
    /// </summary>
    public class SqlHelper
    {
        /// <summary>
        /// web.config 中的连接字符串 ConnStr
        /// </summary>
        public static string conn = ConfigurationManager.ConnectionStrings["ConnStr"].ConnectionString;

        //构造命令，空值转为DBNull
        private static SqlCommand PrepareCommand(SqlConnection connection, SqlTransaction tran, CommandType cmdType, string cmdText, SqlParameter[] parameters)
        {
            SqlCommand cmd = new SqlCommand(cmdText, connection, tran);
            cmd.CommandType = cmdType;
            if (parameters != null)
            {
                foreach (SqlParameter p in parameters)
                {
                    // A parameter whose Value is null is treated by SqlClient as not supplied, so
                    // it is swapped for DBNull.Value to send SQL NULL instead.
                    if (p.Value == null) p.Value = DBNull.Value;
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }

        //执行命令后释放参数，以便同一参数再次使用
        private static T Run<T>(SqlConnection connection, SqlTransaction tran, CommandType cmdType, string cmdText, SqlParameter[] parameters, Func<SqlCommand, T> action)
        {
            using (SqlCommand cmd = PrepareCommand(connection, tran, cmdType, cmdText, parameters))
            {
                try
                {
                    return action(cmd);
                }
                finally
                {
                    // Runs even if the action throws; detaching the parameters lets the caller add
                    // the same SqlParameter objects to another command, since a parameter can
                    // belong to only one collection at a time.
                    cmd.Parameters.Clear();
                }
            }
        }

        private static T Run<T>(string connectionString, CommandType cmdType, string cmdText, SqlParameter[] parameters, Func<SqlCommand, T> action)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                // The result is fully computed before the using block disposes the connection;
                // DataTable results stay usable because Fill has already loaded every row into
                // memory.
                return Run(connection, null, cmdType, cmdText, parameters, action);
            }
        }

        /// <summary>
        /// 执行命令，返回受影响的行数
        /// </summary>
        public static int ExecuteNonQuery(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] parameters)
        {
            return Run(connectionString, cmdType, cmdText, parameters, c => c.ExecuteNonQuery());
        }

        public static int ExecuteNonQuery(SqlTransaction tran, CommandType cmdType, string cmdText, params SqlParameter[] parameters)
        {
            // The command runs on the transaction's own connection, which must already be open.
            return Run(tran.Connection, tran, cmdType, cmdText, parameters, c => c.ExecuteNonQuery());
        }

        /// <summary>
        /// 执行命令，返回第一行第一列
        /// </summary>
        public static object ExecuteScalar(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] parameters)
        {
            return Run(connectionString, cmdType, cmdText, parameters, c => c.ExecuteScalar());
        }

        public static object ExecuteScalar(SqlTransaction tran, CommandType cmdType, string cmdText, params SqlParameter[] parameters)
        {
            return Run(tran.Connection, tran, cmdType, cmdText, parameters, c => c.ExecuteScalar());
        }

        /// <summary>
        /// 执行查询，返回数据表
        /// </summary>
        public static DataTable DataTable(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] parameters)
        {
            return Run(connectionString, cmdType, cmdText, parameters, c => Fill(c, 0, 0));
        }

        /// <summary>
        /// 分页查询，只返回分页控件当前页的数据
        /// </summary>
        public static DataTable PageData(string connectionString, CommandType cmdType, string cmdText, AspNetPager pager, params SqlParameter[] parameters)
        {
            // Pages are 1-based: page 3 with PageSize 20 gives start 40, so rows 41 to 60 are
            // returned.
            int start = (pager.CurrentPageIndex - 1) * pager.PageSize;
            // A page index of 0 or less would make start negative, so it is clamped to 0.
            return Run(connectionString, cmdType, cmdText, parameters, c => Fill(c, start < 0 ? 0 : start, pager.PageSize));
        }

        private static DataTable Fill(SqlCommand cmd, int start, int max)
        {
            DataSet ds = new DataSet();
            SqlDataAdapter adapter = new SqlDataAdapter(cmd);
            // A max of 0 means no paging, which is how DataTable loads every row; with paging, the
            // rows before start are still read from the server and then discarded.
            if (max > 0)
                adapter.Fill(ds, start, max, "Table");
            else
                adapter.Fill(ds, "Table");
            // Only the first result set is returned; any further result sets go into Table1,
            // Table2 and so on and are dropped.
            return ds.Tables["Table"];
        }
    }
}

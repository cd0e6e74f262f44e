/*
 * Data access for the records attached to a project: payments in J1_Payment, after-sales service
 * dates in J1_ProjectService, and the sales and programmer staff lists. Methods that take a
 * SqlTransaction write on the caller's transaction and write no log entry, so the caller commits
 * them together with its own work. The other writes use SqlHelper.conn and push an AdminLog entry
 * only when rows are affected. ProjectEmployee holds the shared staff logic and reads the table
 * name and log label from two abstract properties. ProjectSales and ProjectProgrammer supply those
 * properties for two tables that share the CID, PID, EID layout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DataOper
{
    /// <summary>
    /// 项目收款（J1_Payment）
    /// </summary>
    public class Payment
    {
        /// <summary>
        /// Shared by both Insert overloads so the column list and parameter order live in one
        /// place.
        /// </summary>
        private const string InsertSql = "INSERT INTO [J1_Payment] ([PID],[Payment],[IDate],[Beizhu]) VALUES (@PID,@Payment,@IDate,@Beizhu)";

        /// <summary>
        /// Builds the four parameters in the INSERT's order: a blank payment becomes NULL through
        /// ValueHelper.EmptyToNull, and a missing date becomes the current time through DateOrNow.
        /// </summary>
        private static SqlParameter[] Parameters(object PID, object payment, object IDate, object Beizhu)
        {
            SqlParameter pidParameter = new SqlParameter("@PID", SqlDbType.Int); pidParameter.Value = PID;
            SqlParameter paymentParameter = new SqlParameter("@Payment", SqlDbType.Decimal); paymentParameter.Value = ValueHelper.EmptyToNull(payment);
            SqlParameter dateParameter = new SqlParameter("@IDate", SqlDbType.DateTime); dateParameter.Value = ValueHelper.DateOrNow(IDate);
            SqlParameter beizhuParameter = new SqlParameter("@Beizhu", SqlDbType.NVarChar); beizhuParameter.Value = Beizhu;
            return new SqlParameter[] { pidParameter, paymentParameter, dateParameter, beizhuParameter };
        }

        //录入一笔收款（日期为空时取今天）
        public bool Insert(object PID, object payment, object IDate, object Beizhu)
        {
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, InsertSql, Parameters(PID, payment, IDate, Beizhu)) > 0)
            {
                AdminLog.Push("项目信息 -录入项目收款");
                return true;
            }
            return false;
        }

        //项目定金，在调用方的事务中录入，日期为今天
        public bool Insert(object PID, object payment, object Beizhu, SqlTransaction tran)
        {
            // Passes null as the date so DateOrNow stamps the current time. No log is written, and
            // commit or rollback is left entirely to the caller.
            return SqlHelper.ExecuteNonQuery(tran, CommandType.Text, InsertSql, Parameters(PID, payment, null, Beizhu)) > 0;
        }

        /// <summary>
        /// Only the amount and remark change, while PID and IDate keep their stored values. A blank
        /// amount is saved as NULL, and false means no payment has that CID.
        /// </summary>
        public bool Update(object payment, object Beizhu, object CID)
        {
            string strSql = "UPDATE [J1_Payment] SET [Payment]=@Payment,[Beizhu]=@Beizhu WHERE [CID]=@CID";
            SqlParameter paymentParameter = new SqlParameter("@Payment", SqlDbType.Decimal); paymentParameter.Value = ValueHelper.EmptyToNull(payment);
            SqlParameter beizhuParameter = new SqlParameter("@Beizhu", SqlDbType.NVarChar); beizhuParameter.Value = Beizhu;
            SqlParameter cidParameter = new SqlParameter("@CID", SqlDbType.Int); cidParameter.Value = CID;
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, paymentParameter, beizhuParameter, cidParameter) > 0)
            {
                AdminLog.Push("项目信息 -编辑项目收款");
                return true;
            }
            return false;
        }

        //某项目的所有收款
        public DataTable ProjectPayment(object PID)
        {
            // Ties between equal dates are broken by CID so the order of the list is stable.
            string strSql = "Select [CID],[PID],[Payment],[IDate],[Beizhu] From [J1_Payment] where [PID]=@PID Order by [IDate],[CID]";
            SqlParameter pidParameter = new SqlParameter("@PID", SqlDbType.Int); pidParameter.Value = PID;
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, pidParameter);
        }

        public bool DeleteIn(string ids)
        {
            // The IN list is formatted into the text from Customer.ToIdList's result; no
            // SqlParameter is used for it.
            string strSql = "DELETE FROM [J1_Payment] WHERE [CID] in({0})";
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, string.Format(strSql, Customer.ToIdList(ids))) > 0)
            {
                AdminLog.Push("项目信息 -删除项目收款");
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 项目售后服务（J1_ProjectService）
    /// </summary>
    public class ProjectService
    {
        //在调用方的事务中录入服务日期
        public bool Insert(object PID, object IDate, object Beizhu, SqlTransaction tran)
        {
            // Runs on the caller's transaction with no log entry, and a null or blank IDate is
            // replaced by the current time.
            string strSql = "INSERT INTO [J1_ProjectService] ([PID],[IDate],[Beizhu]) VALUES (@PID,@IDate,@Beizhu)";
            SqlParameter pidParameter = new SqlParameter("@PID", SqlDbType.Int); pidParameter.Value = PID;
            SqlParameter dateParameter = new SqlParameter("@IDate", SqlDbType.DateTime); dateParameter.Value = ValueHelper.DateOrNow(IDate);
            SqlParameter beizhuParameter = new SqlParameter("@Beizhu", SqlDbType.NVarChar); beizhuParameter.Value = Beizhu;
            return SqlHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, pidParameter, dateParameter, beizhuParameter) > 0;
        }

        //一条服务提醒及其项目名称
        public DataRow SelectProjectService(object CID)
        {
            // The inner join means a service row whose PID has no J1_Project match yields null,
            // the same as an unknown CID.
            string strSql = "Select PS.[CID],PS.[PID],P.[PName],PS.[IDate],PS.[Beizhu] From J1_ProjectService as PS inner join J1_Project as P on PS.PID = P.CID where PS.[CID]=@CID";
            SqlParameter cidParameter = new SqlParameter("@CID", SqlDbType.Int); cidParameter.Value = CID;
            DataTable dt = SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, cidParameter);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }
    }

    /// <summary>
    /// 项目人员安排（销售 J1_ProjectSales、程序员 J1_Project_Programmer，均为 CID, PID, EID）
    /// </summary>
    public abstract class ProjectEmployee
    {
        /// <summary>
        /// Spliced into every statement of this class; each subclass returns a fixed constant.
        /// </summary>
        protected abstract string Table { get; }
        /// <summary>
        /// Appended to the log text of UpdateEmp and DeleteEmp to tell the staff kinds apart.
        /// </summary>
        protected abstract string LogName { get; }

        //在调用方的事务中录入项目人员
        public void Insert(string[] eids, object PID, SqlTransaction tran)
        {
            string strSql = "INSERT INTO [" + Table + "] ([PID],[EID]) VALUES (@PID,@EID)";
            foreach (string s in eids)
            {
                int eid;
                // Blank or non-numeric pieces are skipped silently, so " 3, ,x,7" inserts rows for
                // 3 and 7 only. Repeated ids are inserted as often as they appear.
                if (!int.TryParse(s.Trim(), out eid)) continue;
                SqlParameter pidParameter = new SqlParameter("@PID", SqlDbType.Int); pidParameter.Value = PID;
                SqlParameter eidParameter = new SqlParameter("@EID", SqlDbType.Int); eidParameter.Value = eid;
                // The affected-row count is ignored, and the method reports nothing back.
                SqlHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, pidParameter, eidParameter);
            }
        }

        //项目的人员（EID, Name），用于绑定列表
        protected DataTable SelectEmp(object PID)
        {
            // The inner join drops staff rows whose EID has no J1_Employee record.
            string strSql = "Select E.[EID],E.[Name] From [" + Table + "] as T inner join J1_Employee as E on T.EID = E.EID where T.[PID]=@PID Order by E.[Name]";
            SqlParameter pidParameter = new SqlParameter("@PID", SqlDbType.Int); pidParameter.Value = PID;
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, pidParameter);
        }

        //用新的人员列表（"id,id"）替换项目原有人员
        protected bool UpdateEmp(string eids, object PID)
        {
            // The delete and re-insert share one transaction on a dedicated connection. Either the
            // new list fully replaces the old one, or on any exception the old list remains.
            using (SqlConnection conn = new SqlConnection(SqlHelper.conn))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    SqlParameter pidParameter = new SqlParameter("@PID", SqlDbType.Int); pidParameter.Value = PID;
                    SqlHelper.ExecuteNonQuery(tran, CommandType.Text, "DELETE FROM [" + Table + "] WHERE [PID]=@PID", pidParameter);
                    // Splitting keeps empty and padded pieces for Insert to filter, so an empty
                    // string simply clears the staff list.
                    Insert(eids.Split(','), PID, tran);
                    tran.Commit();
                }
                catch (Exception)
                {
                    tran.Rollback();
                    // Rethrown after rollback, so callers get the exception rather than false.
                    throw;
                }
            }
            // Reached only after a commit. True is returned whenever no exception occurred, even
            // if both the old and new lists were empty.
            AdminLog.Push("项目信息 -编辑项目" + LogName);
            return true;
        }

        //删除项目的全部人员
        protected bool DeleteEmp(object PID)
        {
            SqlParameter pidParameter = new SqlParameter("@PID", SqlDbType.Int); pidParameter.Value = PID;
            // Returns false when the project had no staff rows, because nothing was deleted.
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, "DELETE FROM [" + Table + "] WHERE [PID]=@PID", pidParameter) > 0)
            {
                AdminLog.Push("项目信息 -删除项目" + LogName);
                return true;
            }
            return false;
        }
    }

    public class ProjectSales : ProjectEmployee
    {
        protected override string Table { get { return "J1_ProjectSales"; } }
        protected override string LogName { get { return "销售人员"; } }

        public DataTable SelectProjectSales(object PID) { return SelectEmp(PID); }
        public bool UpdateProjectSales(string sales, object PID) { return UpdateEmp(sales, PID); }
        public bool DeletePrjectEmp(object PID) { return DeleteEmp(PID); }
    }

    public class ProjectProgrammer : ProjectEmployee
    {
        protected override string Table { get { return "J1_Project_Programmer"; } }
        protected override string LogName { get { return "开发人员"; } }

        public DataTable SelectProjectProgrammer(object PID) { return SelectEmp(PID); }
        public bool UpdateProjectProgrammer(string programmers, object PID) { return UpdateEmp(programmers, PID); }
        public bool DeleteProjectEmp(object PID) { return DeleteEmp(PID); }
    }
}

/*
 * Manages intention projects and their two kinds of child record: follow-up visits in
 * J1_IntentionProjectHF and order-tracking notes in J1_OrderSupervisor, both tied to the project
 * by PID. Project inserts and edits share one parameter builder that passes the numeric lookup
 * fields through ValueHelper.EmptyToNull. List reads replace those ids with names from the
 * customer, product class and sales lead tables, and add a follow-up count and last follow-up
 * date. Deletion checks report whether child records exist, and a reminder query lists follow-ups
 * in a window around today, optionally for one salesperson's customers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Wuqi.Webdiyer;

namespace DataOper
{
    /// <summary>
    /// 意向项目（J1_IntentionProject）
    /// </summary>
    public class IntentionProject
    {
        //录入意向项目，返回新编号（在调用方的事务中）
        public object Insert(object PName, object ICustID, object PClass, object budgetAmount, object LinkMan, object LinkPost, object Others, object SalesLeads, object Beizhu, SqlTransaction tran)
        {
            // Like FunctionDemand.Insert, the batch returns SCOPE_IDENTITY(), so the result is the
            // new CID read inside the caller's transaction.
            string strSql = "INSERT INTO [J1_IntentionProject] ([PName],[ICustID],[PClass],[budgetAmount],[LinkMan],[LinkPost],[Others],[SalesLeads],[Beizhu]) "
                + "VALUES (@PName,@ICustID,@PClass,@budgetAmount,@LinkMan,@LinkPost,@Others,@SalesLeads,@Beizhu) SELECT SCOPE_IDENTITY() as ID;";
            // The AdminLog entry is pushed before the insert executes, independent of its outcome.
            AdminLog.Push("意向项目 -录入意向项目");
            return SqlHelper.ExecuteScalar(tran, CommandType.Text, strSql, Parameters(PName, ICustID, PClass, budgetAmount, LinkMan, LinkPost, Others, SalesLeads, Beizhu));
        }

        //编辑意向项目；ICustID 为空时保留原客户
        public bool Update(object PName, object ICustID, object PClass, object budgetAmount, object LinkMan, object LinkPost, object Others, object SalesLeads, object Beizhu, object CID)
        {
            // isnull(@ICustID,[ICustID]) keeps the stored customer when @ICustID is SQL NULL.
            // PClass, budgetAmount and SalesLeads get no such guard, so a NULL there overwrites
            // them.
            string strSql = "UPDATE [J1_IntentionProject] SET [PName]=@PName,[ICustID]=isnull(@ICustID,[ICustID]),[PClass]=@PClass,[budgetAmount]=@budgetAmount,"
                + "[LinkMan]=@LinkMan,[LinkPost]=@LinkPost,[Others]=@Others,[SalesLeads]=@SalesLeads,[Beizhu]=@Beizhu WHERE [CID]=@CID";
            // The nine shared parameters come first and @CID is appended; SqlClient binds
            // text-command parameters by name, so their order does not matter.
            List<SqlParameter> list = new List<SqlParameter>(Parameters(PName, ICustID, PClass, budgetAmount, LinkMan, LinkPost, Others, SalesLeads, Beizhu));
            SqlParameter cidParameter = new SqlParameter("@CID", SqlDbType.Int); cidParameter.Value = CID;
            list.Add(cidParameter);
            int i = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, list.ToArray());
            if (i > 0)
            {
                AdminLog.Push("意向项目 -编辑意向项目");
                return true;
            }
            return false;
        }

        private static SqlParameter[] Parameters(object PName, object ICustID, object PClass, object budgetAmount, object LinkMan, object LinkPost, object Others, object SalesLeads, object Beizhu)
        {
            SqlParameter PNameParameter = new SqlParameter("@PName", SqlDbType.NVarChar); PNameParameter.Value = PName;
            // Only ICustID, PClass, budgetAmount and SalesLeads pass through
            // ValueHelper.EmptyToNull; the text fields are sent as given.
            SqlParameter ICustIDParameter = new SqlParameter("@ICustID", SqlDbType.Int); ICustIDParameter.Value = ValueHelper.EmptyToNull(ICustID);
            SqlParameter PClassParameter = new SqlParameter("@PClass", SqlDbType.Int); PClassParameter.Value = ValueHelper.EmptyToNull(PClass);
            SqlParameter budgetAmountParameter = new SqlParameter("@budgetAmount", SqlDbType.Decimal); budgetAmountParameter.Value = ValueHelper.EmptyToNull(budgetAmount);
            SqlParameter LinkManParameter = new SqlParameter("@LinkMan", SqlDbType.NVarChar); LinkManParameter.Value = LinkMan;
            SqlParameter LinkPostParameter = new SqlParameter("@LinkPost", SqlDbType.NVarChar); LinkPostParameter.Value = LinkPost;
            SqlParameter OthersParameter = new SqlParameter("@Others", SqlDbType.NVarChar); OthersParameter.Value = Others;
            SqlParameter SalesLeadsParameter = new SqlParameter("@SalesLeads", SqlDbType.Int); SalesLeadsParameter.Value = ValueHelper.EmptyToNull(SalesLeads);
            SqlParameter BeizhuParameter = new SqlParameter("@Beizhu", SqlDbType.NVarChar); BeizhuParameter.Value = Beizhu;
            return new SqlParameter[] { PNameParameter, ICustIDParameter, PClassParameter, budgetAmountParameter, LinkManParameter, LinkPostParameter, OthersParameter, SalesLeadsParameter, BeizhuParameter };
        }

        //查询要修改的数据
        public DataRow SelectUpdate(object CID)
        {
            string strSql = "Select [CID],[PName],[ICustID],[PClass],[budgetAmount],[LinkMan],[LinkPost],[Others],[SalesLeads],[Beizhu] From [J1_IntentionProject] where [CID]=@CID";
            SqlParameter cidParameter = new SqlParameter("@CID", SqlDbType.Int); cidParameter.Value = CID;
            DataTable dt = SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, cidParameter);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        /// <summary>
        /// Each left outer join swaps an id for its name under the same column alias and keeps
        /// projects whose lookup id has no match. HFCount and LastHFDate are correlated subqueries
        /// run per project. A project with no follow-ups gives 0 and NULL, since max over no rows
        /// is NULL.
        /// </summary>
        private const string ListSql = "Select P.[CID],P.[PName],J1_Customer.CustName as ICustID,J1_ProductClass.[Type] as PClass,P.[budgetAmount],P.[LinkMan],P.[LinkPost],P.[Others],"
            + "J1_SalesLeads.[Type] as SalesLeads,P.[Beizhu],"
            + "(Select Count(*) From J1_IntentionProjectHF where PID = P.CID) as HFCount,"
            + "(Select max(IDate) From J1_IntentionProjectHF where PID = P.CID) as LastHFDate"
            + " From ((J1_IntentionProject as P left outer join J1_Customer on P.ICustID = J1_Customer.CID)"
            + " left outer join J1_ProductClass on P.PClass = J1_ProductClass.CID)"
            + " left outer join J1_SalesLeads on P.SalesLeads = J1_SalesLeads.CID";

        //分页列表，PName 为空时不筛选，否则按名称模糊查询
        public DataTable SelectAll(AspNetPager pager, string PName)
        {
            string strSql = ListSql;
            if (!string.IsNullOrEmpty(PName))
            {
                // Order by must follow the where, so it is appended in each branch rather than
                // kept in ListSql.
                strSql += " where P.PName like @Name Order by P.[CID] desc";
                // The name is wrapped in % on both sides for a contains match: "net" finds any
                // name with "net" anywhere in it.
                SqlParameter nameParameter = new SqlParameter("@Name", SqlDbType.NVarChar); nameParameter.Value = "%" + PName + "%";
                return SqlHelper.PageData(SqlHelper.conn, CommandType.Text, strSql, pager, nameParameter);
            }
            // Without a name the list is unfiltered.
            return SqlHelper.PageData(SqlHelper.conn, CommandType.Text, strSql + " Order by P.[CID] desc", pager);
        }

        public int SelectCount(string PName)
        {
            string strSql = "Select Count(*) From J1_IntentionProject";
            if (!string.IsNullOrEmpty(PName))
            {
                // Applies the same name filter as SelectAll, without the joins.
                strSql += " where PName like @Name";
                SqlParameter nameParameter = new SqlParameter("@Name", SqlDbType.NVarChar); nameParameter.Value = "%" + PName + "%";
                return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql, nameParameter));
            }
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql));
        }

        public bool DeleteIn(string ids)
        {
            string strSql = "DELETE FROM [J1_IntentionProject] WHERE [CID] in({0})";
            int i = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, string.Format(strSql, Customer.ToIdList(ids)));
            if (i > 0)
            {
                AdminLog.Push("意向项目 -删除意向项目");
                return true;
            }
            return false;
        }

        //是否存在回访记录或跟单记录
        public bool isExistInner(string ids)
        {
            // The id list is built once and placed into both subqueries through {0}.
            string idList = Customer.ToIdList(ids);
            // Sums follow-up and tracking rows for the ids, so any child row makes the result
            // true. Example: 0 follow-ups and 1 tracking note give 1.
            string strSql = string.Format("Select (Select Count(*) From J1_IntentionProjectHF where PID in({0})) + (Select Count(*) From J1_OrderSupervisor where PID in({0}))", idList);
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql)) > 0;
        }

        //回访提醒（管理员）：回访日期在6天前到3天后之间，不含已设置不提醒的回访编号
        public DataTable ProjectHFAlert(string NotAlert)
        {
            // A null user skips the salesperson filter, so follow-ups of every project are
            // considered.
            return ProjectHFAlert(null, NotAlert);
        }

        //回访提醒（销售员）：只含自己客户的意向项目
        public DataTable ProjectHFAlert(string user, string NotAlert)
        {
            string strSql = "Select HF.[CID],P.[PName],HF.[IDate],HF.[Beizhu] From J1_IntentionProject as P inner join J1_IntentionProjectHF as HF on P.CID = HF.PID"
                + " where HF.IDate >= @FromDate And HF.IDate < @ToDate";
            List<SqlParameter> list = new List<SqlParameter>();
            // The window runs from midnight six days before today up to, not including, midnight
            // four days ahead. With today as day 10, follow-ups from day 4 00:00 through the end
            // of day 13 qualify.
            SqlParameter fromParameter = new SqlParameter("@FromDate", SqlDbType.DateTime); fromParameter.Value = DateTime.Today.AddDays(-6);
            SqlParameter toParameter = new SqlParameter("@ToDate", SqlDbType.DateTime); toParameter.Value = DateTime.Today.AddDays(4);
            list.Add(fromParameter); list.Add(toParameter);
            // user is bound as an Int and matched against J1_Customer.Sales, keeping only projects
            // whose customer belongs to that salesperson.
            if (user != null)
            {
                strSql += " And P.ICustID in(Select CID From J1_Customer where Sales=@EID)";
                SqlParameter eidParameter = new SqlParameter("@EID", SqlDbType.Int); eidParameter.Value = user;
                list.Add(eidParameter);
            }
            string ids = Project.ToIdList(NotAlert);
            // When Project.ToIdList gives an empty string the NOT IN clause is left out, since an
            // empty in() would be invalid SQL.
            if (ids.Length > 0)
            {
                strSql += string.Format(" AND HF.[CID] NOT IN({0})", ids);
            }
            // Earliest follow-up first.
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql + " Order by HF.IDate", list.ToArray());
        }
    }

    /// <summary>
    /// 意向项目回访记录（J1_IntentionProjectHF）
    /// </summary>
    public class IndentionProjectHF
    {
        public bool Insert(object PID, object IDate, object Beizhu)
        {
            string strSql = "INSERT INTO [J1_IntentionProjectHF] ([PID],[IDate],[Beizhu]) VALUES (@PID,@IDate,@Beizhu)";
            SqlParameter pidParameter = new SqlParameter("@PID", SqlDbType.Int); pidParameter.Value = PID;
            SqlParameter dateParameter = new SqlParameter("@IDate", SqlDbType.DateTime); dateParameter.Value = ValueHelper.DateOrNow(IDate);
            SqlParameter beizhuParameter = new SqlParameter("@Beizhu", SqlDbType.NVarChar); beizhuParameter.Value = Beizhu;
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, pidParameter, dateParameter, beizhuParameter) > 0)
            {
                AdminLog.Push("意向项目 -录入回访记录");
                return true;
            }
            return false;
        }

        public bool Update(object IDate, object Beizhu, object CID)
        {
            string strSql = "UPDATE [J1_IntentionProjectHF] SET [IDate]=@IDate,[Beizhu]=@Beizhu WHERE [CID]=@CID";
            // IDate is rewritten through ValueHelper.DateOrNow just as in Insert; PID is not
            // changed.
            SqlParameter dateParameter = new SqlParameter("@IDate", SqlDbType.DateTime); dateParameter.Value = ValueHelper.DateOrNow(IDate);
            SqlParameter beizhuParameter = new SqlParameter("@Beizhu", SqlDbType.NVarChar); beizhuParameter.Value = Beizhu;
            SqlParameter cidParameter = new SqlParameter("@CID", SqlDbType.Int); cidParameter.Value = CID;
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, dateParameter, beizhuParameter, cidParameter) > 0)
            {
                AdminLog.Push("意向项目 -编辑回访记录");
                return true;
            }
            return false;
        }

        //某意向项目的所有回访记录
        public DataTable SelectAll(object PID)
        {
            // Sorted by visit date rather than by CID, newest first.
            string strSql = "Select [CID],[PID],[IDate],[Beizhu] From [J1_IntentionProjectHF] where [PID]=@PID Order by [IDate] desc";
            SqlParameter pidParameter = new SqlParameter("@PID", SqlDbType.Int); pidParameter.Value = PID;
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, pidParameter);
        }

        //一条回访记录及其项目名称
        public DataRow SelectItem(object CID)
        {
            // The inner join drops a follow-up whose project row is missing, so null comes back
            // for it just as for an unknown CID.
            string strSql = "Select HF.[CID],HF.[PID],P.[PName],HF.[IDate],HF.[Beizhu] From J1_IntentionProjectHF as HF inner join J1_IntentionProject as P on HF.PID = P.CID where HF.[CID]=@CID";
            SqlParameter cidParameter = new SqlParameter("@CID", SqlDbType.Int); cidParameter.Value = CID;
            DataTable dt = SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, cidParameter);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        public bool DeleteIn(string ids)
        {
            string strSql = "DELETE FROM [J1_IntentionProjectHF] WHERE [CID] in({0})";
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, string.Format(strSql, Customer.ToIdList(ids))) > 0)
            {
                AdminLog.Push("意向项目 -删除回访记录");
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 意向项目跟单（J1_OrderSupervisor）
    /// </summary>
    public class OrderSupervisor
    {
        /// <summary>
        /// Shared by both Insert overloads, so the plain and transactional paths write the same
        /// columns.
        /// </summary>
        private const string InsertSql = "INSERT INTO [J1_OrderSupervisor] ([PID],[OrderSupervisor],[Beizhu]) VALUES (@PID,@OrderSupervisor,@Beizhu)";

        private static SqlParameter[] Parameters(object PID, object orderSupervisor, object Beizhu)
        {
            SqlParameter pidParameter = new SqlParameter("@PID", SqlDbType.Int); pidParameter.Value = PID;
            SqlParameter supervisorParameter = new SqlParameter("@OrderSupervisor", SqlDbType.NVarChar); supervisorParameter.Value = orderSupervisor;
            SqlParameter beizhuParameter = new SqlParameter("@Beizhu", SqlDbType.NVarChar); beizhuParameter.Value = Beizhu;
            return new SqlParameter[] { pidParameter, supervisorParameter, beizhuParameter };
        }

        public bool Insert(object PID, object orderSupervisor, object Beizhu)
        {
            // Runs on SqlHelper.conn and logs on success; the overload below runs on the caller's
            // transaction instead.
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, InsertSql, Parameters(PID, orderSupervisor, Beizhu)) > 0)
            {
                AdminLog.Push("意向项目 -录入跟单信息");
                return true;
            }
            return false;
        }

        //在调用方的事务中录入
        public bool Insert(object PID, object orderSupervisor, object Beizhu, SqlTransaction tran)
        {
            // Returns whether a row was inserted; no AdminLog entry on this path.
            return SqlHelper.ExecuteNonQuery(tran, CommandType.Text, InsertSql, Parameters(PID, orderSupervisor, Beizhu)) > 0;
        }

        public bool Update(object orderSupervisor, object Beizhu, object CID)
        {
            // PID is not in the SET list, so a note stays with its project.
            string strSql = "UPDATE [J1_OrderSupervisor] SET [OrderSupervisor]=@OrderSupervisor,[Beizhu]=@Beizhu WHERE [CID]=@CID";
            SqlParameter supervisorParameter = new SqlParameter("@OrderSupervisor", SqlDbType.NVarChar); supervisorParameter.Value = orderSupervisor;
            SqlParameter beizhuParameter = new SqlParameter("@Beizhu", SqlDbType.NVarChar); beizhuParameter.Value = Beizhu;
            SqlParameter cidParameter = new SqlParameter("@CID", SqlDbType.Int); cidParameter.Value = CID;
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, supervisorParameter, beizhuParameter, cidParameter) > 0)
            {
                AdminLog.Push("意向项目 -编辑跟单信息");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Paged through pager, newest note first by CID.
        /// </summary>
        public DataTable SelectAll(AspNetPager pager, object PID)
        {
            string strSql = "Select [CID],[PID],[OrderSupervisor],[Beizhu] From [J1_OrderSupervisor] where [PID]=@PID Order by [CID] desc";
            SqlParameter pidParameter = new SqlParameter("@PID", SqlDbType.Int); pidParameter.Value = PID;
            return SqlHelper.PageData(SqlHelper.conn, CommandType.Text, strSql, pager, pidParameter);
        }

        /// <summary>
        /// Counts the same PID-filtered rows that SelectAll pages through.
        /// </summary>
        public int SelectCount(object PID)
        {
            string strSql = "Select Count(*) From [J1_OrderSupervisor] where [PID]=@PID";
            SqlParameter pidParameter = new SqlParameter("@PID", SqlDbType.Int); pidParameter.Value = PID;
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql, pidParameter));
        }

        public bool DeleteIn(string ids)
        {
            string strSql = "DELETE FROM [J1_OrderSupervisor] WHERE [CID] in({0})";
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, string.Format(strSql, Customer.ToIdList(ids))) > 0)
            {
                AdminLog.Push("意向项目 -删除跟单信息");
                return true;
            }
            return false;
        }
    }
}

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
            string strSql = "INSERT INTO [J1_IntentionProject] ([PName],[ICustID],[PClass],[budgetAmount],[LinkMan],[LinkPost],[Others],[SalesLeads],[Beizhu]) "
                + "VALUES (@PName,@ICustID,@PClass,@budgetAmount,@LinkMan,@LinkPost,@Others,@SalesLeads,@Beizhu) SELECT SCOPE_IDENTITY() as ID;";
            AdminLog.Push("意向项目 -录入意向项目");
            return SqlHelper.ExecuteScalar(tran, CommandType.Text, strSql, Parameters(PName, ICustID, PClass, budgetAmount, LinkMan, LinkPost, Others, SalesLeads, Beizhu));
        }

        //编辑意向项目；ICustID 为空时保留原客户
        public bool Update(object PName, object ICustID, object PClass, object budgetAmount, object LinkMan, object LinkPost, object Others, object SalesLeads, object Beizhu, object CID)
        {
            string strSql = "UPDATE [J1_IntentionProject] SET [PName]=@PName,[ICustID]=isnull(@ICustID,[ICustID]),[PClass]=@PClass,[budgetAmount]=@budgetAmount,"
                + "[LinkMan]=@LinkMan,[LinkPost]=@LinkPost,[Others]=@Others,[SalesLeads]=@SalesLeads,[Beizhu]=@Beizhu WHERE [CID]=@CID";
            List<SqlParameter> list = new List<SqlParameter>(Parameters(PName, ICustID, PClass, budgetAmount, LinkMan, LinkPost, Others, SalesLeads, Beizhu));
            SqlParameter cid = new SqlParameter("@CID", SqlDbType.Int); cid.Value = CID;
            list.Add(cid);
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
            SqlParameter p1 = new SqlParameter("@PName", SqlDbType.NVarChar); p1.Value = PName;
            SqlParameter p2 = new SqlParameter("@ICustID", SqlDbType.Int); p2.Value = IdHelper.EmptyToNull(ICustID);
            SqlParameter p3 = new SqlParameter("@PClass", SqlDbType.Int); p3.Value = IdHelper.EmptyToNull(PClass);
            SqlParameter p4 = new SqlParameter("@budgetAmount", SqlDbType.Decimal); p4.Value = IdHelper.EmptyToNull(budgetAmount);
            SqlParameter p5 = new SqlParameter("@LinkMan", SqlDbType.NVarChar); p5.Value = LinkMan;
            SqlParameter p6 = new SqlParameter("@LinkPost", SqlDbType.NVarChar); p6.Value = LinkPost;
            SqlParameter p7 = new SqlParameter("@Others", SqlDbType.NVarChar); p7.Value = Others;
            SqlParameter p8 = new SqlParameter("@SalesLeads", SqlDbType.Int); p8.Value = IdHelper.EmptyToNull(SalesLeads);
            SqlParameter p9 = new SqlParameter("@Beizhu", SqlDbType.NVarChar); p9.Value = Beizhu;
            return new SqlParameter[] { p1, p2, p3, p4, p5, p6, p7, p8, p9 };
        }

        //查询要修改的数据
        public DataRow SelectUpdate(object CID)
        {
            string strSql = "Select [CID],[PName],[ICustID],[PClass],[budgetAmount],[LinkMan],[LinkPost],[Others],[SalesLeads],[Beizhu] From [J1_IntentionProject] where [CID]=@CID";
            SqlParameter cid = new SqlParameter("@CID", SqlDbType.Int); cid.Value = CID;
            DataTable dt = SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, cid);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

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
                strSql += " where P.PName like @Name Order by P.[CID] desc";
                SqlParameter name = new SqlParameter("@Name", SqlDbType.NVarChar); name.Value = "%" + PName + "%";
                return SqlHelper.PageData(SqlHelper.conn, CommandType.Text, strSql, pager, name);
            }
            return SqlHelper.PageData(SqlHelper.conn, CommandType.Text, strSql + " Order by P.[CID] desc", pager);
        }

        public int SelectCount(string PName)
        {
            string strSql = "Select Count(*) From J1_IntentionProject";
            if (!string.IsNullOrEmpty(PName))
            {
                strSql += " where PName like @Name";
                SqlParameter name = new SqlParameter("@Name", SqlDbType.NVarChar); name.Value = "%" + PName + "%";
                return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql, name));
            }
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql));
        }

        public bool DeleteIn(string ids)
        {
            string strSql = "DELETE FROM [J1_IntentionProject] WHERE [CID] in({0})";
            int i = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, string.Format(strSql, IdHelper.ToIdList(ids)));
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
            string idList = IdHelper.ToIdList(ids);
            string strSql = string.Format("Select (Select Count(*) From J1_IntentionProjectHF where PID in({0})) + (Select Count(*) From J1_OrderSupervisor where PID in({0}))", idList);
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql)) > 0;
        }

        //回访提醒（管理员）：回访日期在6天前到3天后之间，不含已设置不提醒的回访编号
        public DataTable ProjectHFAlert(string NotAlert)
        {
            return ProjectHFAlert(null, NotAlert);
        }

        //回访提醒（销售员）：只含自己客户的意向项目
        public DataTable ProjectHFAlert(string user, string NotAlert)
        {
            string strSql = "Select HF.[CID],P.[PName],HF.[IDate],HF.[Beizhu] From J1_IntentionProject as P inner join J1_IntentionProjectHF as HF on P.CID = HF.PID"
                + " where HF.IDate >= @FromDate And HF.IDate < @ToDate";
            List<SqlParameter> list = new List<SqlParameter>();
            SqlParameter from = new SqlParameter("@FromDate", SqlDbType.DateTime); from.Value = DateTime.Today.AddDays(-6);
            SqlParameter to = new SqlParameter("@ToDate", SqlDbType.DateTime); to.Value = DateTime.Today.AddDays(4);
            list.Add(from); list.Add(to);
            if (user != null)
            {
                strSql += " And P.ICustID in(Select CID From J1_Customer where Sales=@EID)";
                SqlParameter eid = new SqlParameter("@EID", SqlDbType.Int); eid.Value = user;
                list.Add(eid);
            }
            string ids = IdHelper.CleanIdList(NotAlert);
            if (ids.Length > 0)
            {
                strSql += string.Format(" AND HF.[CID] NOT IN({0})", ids);
            }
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
            SqlParameter pid = new SqlParameter("@PID", SqlDbType.Int); pid.Value = PID;
            SqlParameter date = new SqlParameter("@IDate", SqlDbType.DateTime); date.Value = IdHelper.DateOrNow(IDate);
            SqlParameter bz = new SqlParameter("@Beizhu", SqlDbType.NVarChar); bz.Value = Beizhu;
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, pid, date, bz) > 0)
            {
                AdminLog.Push("意向项目 -录入回访记录");
                return true;
            }
            return false;
        }

        public bool Update(object IDate, object Beizhu, object CID)
        {
            string strSql = "UPDATE [J1_IntentionProjectHF] SET [IDate]=@IDate,[Beizhu]=@Beizhu WHERE [CID]=@CID";
            SqlParameter date = new SqlParameter("@IDate", SqlDbType.DateTime); date.Value = IdHelper.DateOrNow(IDate);
            SqlParameter bz = new SqlParameter("@Beizhu", SqlDbType.NVarChar); bz.Value = Beizhu;
            SqlParameter cid = new SqlParameter("@CID", SqlDbType.Int); cid.Value = CID;
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, date, bz, cid) > 0)
            {
                AdminLog.Push("意向项目 -编辑回访记录");
                return true;
            }
            return false;
        }

        //某意向项目的所有回访记录
        public DataTable SelectAll(object PID)
        {
            string strSql = "Select [CID],[PID],[IDate],[Beizhu] From [J1_IntentionProjectHF] where [PID]=@PID Order by [IDate] desc";
            SqlParameter pid = new SqlParameter("@PID", SqlDbType.Int); pid.Value = PID;
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, pid);
        }

        //一条回访记录及其项目名称
        public DataRow SelectItem(object CID)
        {
            string strSql = "Select HF.[CID],HF.[PID],P.[PName],HF.[IDate],HF.[Beizhu] From J1_IntentionProjectHF as HF inner join J1_IntentionProject as P on HF.PID = P.CID where HF.[CID]=@CID";
            SqlParameter cid = new SqlParameter("@CID", SqlDbType.Int); cid.Value = CID;
            DataTable dt = SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, cid);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        public bool DeleteIn(string ids)
        {
            string strSql = "DELETE FROM [J1_IntentionProjectHF] WHERE [CID] in({0})";
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, string.Format(strSql, IdHelper.ToIdList(ids))) > 0)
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
        private const string InsertSql = "INSERT INTO [J1_OrderSupervisor] ([PID],[OrderSupervisor],[Beizhu]) VALUES (@PID,@OrderSupervisor,@Beizhu)";

        private static SqlParameter[] Parameters(object PID, object orderSupervisor, object Beizhu)
        {
            SqlParameter pid = new SqlParameter("@PID", SqlDbType.Int); pid.Value = PID;
            SqlParameter os = new SqlParameter("@OrderSupervisor", SqlDbType.NVarChar); os.Value = orderSupervisor;
            SqlParameter bz = new SqlParameter("@Beizhu", SqlDbType.NVarChar); bz.Value = Beizhu;
            return new SqlParameter[] { pid, os, bz };
        }

        public bool Insert(object PID, object orderSupervisor, object Beizhu)
        {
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
            return SqlHelper.ExecuteNonQuery(tran, CommandType.Text, InsertSql, Parameters(PID, orderSupervisor, Beizhu)) > 0;
        }

        public bool Update(object orderSupervisor, object Beizhu, object CID)
        {
            string strSql = "UPDATE [J1_OrderSupervisor] SET [OrderSupervisor]=@OrderSupervisor,[Beizhu]=@Beizhu WHERE [CID]=@CID";
            SqlParameter os = new SqlParameter("@OrderSupervisor", SqlDbType.NVarChar); os.Value = orderSupervisor;
            SqlParameter bz = new SqlParameter("@Beizhu", SqlDbType.NVarChar); bz.Value = Beizhu;
            SqlParameter cid = new SqlParameter("@CID", SqlDbType.Int); cid.Value = CID;
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, os, bz, cid) > 0)
            {
                AdminLog.Push("意向项目 -编辑跟单信息");
                return true;
            }
            return false;
        }

        public DataTable SelectAll(AspNetPager pager, object PID)
        {
            string strSql = "Select [CID],[PID],[OrderSupervisor],[Beizhu] From [J1_OrderSupervisor] where [PID]=@PID Order by [CID] desc";
            SqlParameter pid = new SqlParameter("@PID", SqlDbType.Int); pid.Value = PID;
            return SqlHelper.PageData(SqlHelper.conn, CommandType.Text, strSql, pager, pid);
        }

        public int SelectCount(object PID)
        {
            string strSql = "Select Count(*) From [J1_OrderSupervisor] where [PID]=@PID";
            SqlParameter pid = new SqlParameter("@PID", SqlDbType.Int); pid.Value = PID;
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql, pid));
        }

        public bool DeleteIn(string ids)
        {
            string strSql = "DELETE FROM [J1_OrderSupervisor] WHERE [CID] in({0})";
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, string.Format(strSql, IdHelper.ToIdList(ids))) > 0)
            {
                AdminLog.Push("意向项目 -删除跟单信息");
                return true;
            }
            return false;
        }
    }
}

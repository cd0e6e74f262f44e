/*
 * Builds and runs SQL Server statements for the J1_Project table and its related customer, product
 * class, payment, function-demand, programmer and service tables. Results come back as scalars,
 * single rows or DataTables. Every statement goes through SqlHelper, either on SqlHelper.conn or,
 * for Insert and VerifyNotComplete, on a SqlTransaction supplied by the caller. Filters use
 * SqlParameter values, except comma-separated ID lists, which ToIdList first reduces to integer
 * text before they are formatted into the SQL. Each paged list method hands an AspNetPager to
 * SqlHelper.PageData and has a matching count method, and several methods write an AdminLog entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using Jayrock.Json.Conversion;
using Wuqi.Webdiyer;

namespace DataOper
{
    /// <summary>
    ///项目信息的数据操作接口
    /// </summary>
    public class Project
    {

        #region 数据库操作的接口

        /// <summary>
        ///录入项目信息
        /// </summary>
        /// <param name="PName">项目名称</param>
        /// <param name="Amount">价格</param>
        /// <param name="CustID">客户</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="PClass">产品类型</param>
        /// <param name="LinkMan">项目联系人</param>
        /// <param name="LinkManPost">项目联系人职位</param>
        /// <param name="Others">配套设备</param>
        /// <param name="RebateBudget">返点预算</param>
        /// <param name="BeiZhu">备注</param>
        /// <param name="tran">事务</param>
        public object Insert(object PName, object Amount, object CustID, object beginDate, object endDate, object PClass, object LinkMan, object LinkManPost, object Others, object RebateBudget, object BeiZhu, SqlTransaction tran)
        {
            // SCOPE_IDENTITY() runs in the same batch, so ExecuteScalar returns the identity
            // created by this INSERT and not one from a trigger or another session. SQL Server
            // types that value as numeric, so callers should convert the returned object rather
            // than cast it straight to int.
            string strSql = " INSERT INTO [J1_Project] " +
                "([PName], [Amount], [CustID], [beginDate], [endDate], [PClass], [LinkMan], [LinkManPost], [Others], [RebateBudget], [BeiZhu]) " +
                "VALUES (@PName, @Amount, @CustID, @beginDate, @endDate, @PClass,  @LinkMan, @LinkManPost, @Others,@RebateBudget, @BeiZhu) SELECT SCOPE_IDENTITY() as ID; ";

            // Each argument goes in as object. For an empty column, pass DBNull.Value rather than
            // null, because ADO.NET treats a parameter whose Value is null as not supplied.
            SqlParameter PNameParameter = new SqlParameter("@PName", SqlDbType.NVarChar);
            PNameParameter.Value = PName;

            SqlParameter AmountParameter = new SqlParameter("@Amount", SqlDbType.Int);
            AmountParameter.Value = Amount;

            SqlParameter CustIDParameter = new SqlParameter("@CustID", SqlDbType.Int);
            CustIDParameter.Value = CustID;

            SqlParameter beginDateParameter = new SqlParameter("@beginDate", SqlDbType.DateTime);
            beginDateParameter.Value = beginDate;

            SqlParameter endDateParameter = new SqlParameter("@endDate", SqlDbType.DateTime);
            endDateParameter.Value = endDate;

            SqlParameter PClassParameter = new SqlParameter("@PClass", SqlDbType.Int);
            PClassParameter.Value = PClass;

            SqlParameter LinkManParameter = new SqlParameter("@LinkMan", SqlDbType.NVarChar);
            LinkManParameter.Value = LinkMan;

            SqlParameter LinkManPostParameter = new SqlParameter("@LinkManPost", SqlDbType.NVarChar);
            LinkManPostParameter.Value = LinkManPost;

            SqlParameter OthersParameter = new SqlParameter("@Others", SqlDbType.NVarChar);
            OthersParameter.Value = Others;

            SqlParameter RebateBudgetParameter = new SqlParameter("@RebateBudget", SqlDbType.Int);
            RebateBudgetParameter.Value = RebateBudget;

            SqlParameter BeiZhuParameter = new SqlParameter("@BeiZhu", SqlDbType.NVarChar);
            BeiZhuParameter.Value = BeiZhu;

            // The log entry is pushed before the INSERT runs, so it is recorded even if the
            // statement then fails. Update and DeleteIn log only after a row was affected.
            AdminLog.Push("项目信息 -录入项目信息");
            // Runs on the caller's transaction, so the new row becomes permanent only when the
            // caller commits, and a rollback removes it.
            return SqlHelper.ExecuteScalar(tran, CommandType.Text, strSql,
                PNameParameter, AmountParameter, CustIDParameter, beginDateParameter, endDateParameter, PClassParameter, LinkManParameter, LinkManPostParameter, OthersParameter, RebateBudgetParameter, BeiZhuParameter);
        }

        /// <summary>
        /// 更新项目信息
        /// </summary>
        /// <param name="PName">项目名称</param>
        /// <param name="Amount">价格</param>
        /// <param name="CustID">客户</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="PClass">产品类型</param>
        /// <param name="LinkMan">项目联系人</param>
        /// <param name="LinkManPost">项目联系人职位</param>
        /// <param name="Others">配套设备</param>
        /// <param name="RebateBudget">返点预算</param>
        /// <param name="BeiZhu">备注</param>
        /// <param name="CID">项目id</param>
        /// <returns></returns>
        public bool Update(object PName, object Amount, object CustID, object beginDate, object endDate, object PClass, object LinkMan, object LinkManPost, object Others, object RebateBudget, object BeiZhu, object CID)
        {
            // Every column is overwritten, so callers must pass current values for fields they
            // leave unchanged. SelectUpdate returns exactly these eleven columns.
            string updatestring = " UPDATE [J1_Project] SET [PName] = @PName, [Amount] = @Amount, [CustID] = @CustID,"
                                    + " [beginDate] = @beginDate, [endDate] = @endDate, [PClass] = @PClass, [LinkMan] = @LinkMan, [LinkManPost] = @LinkManPost, "
                                    + " [Others] = @Others, [RebateBudget] = @RebateBudget, [BeiZhu] = @BeiZhu WHERE [CID] = @CID";


            SqlParameter PNameParameter = new SqlParameter("@PName", SqlDbType.NVarChar);
            PNameParameter.Value = PName;

            SqlParameter AmountParameter = new SqlParameter("@Amount", SqlDbType.Int);
            AmountParameter.Value = Amount;

            SqlParameter CustIDParameter = new SqlParameter("@CustID", SqlDbType.Int);
            CustIDParameter.Value = CustID;

            SqlParameter beginDateParameter = new SqlParameter("@beginDate", SqlDbType.DateTime);
            beginDateParameter.Value = beginDate;

            SqlParameter endDateParameter = new SqlParameter("@endDate", SqlDbType.DateTime);
            endDateParameter.Value = endDate;

            SqlParameter PClassParameter = new SqlParameter("@PClass", SqlDbType.Int);
            PClassParameter.Value = PClass;

            SqlParameter LinkManParameter = new SqlParameter("@LinkMan", SqlDbType.NVarChar);
            LinkManParameter.Value = LinkMan;

            SqlParameter LinkManPostParameter = new SqlParameter("@LinkManPost", SqlDbType.NVarChar);
            LinkManPostParameter.Value = LinkManPost;

            SqlParameter OthersParameter = new SqlParameter("@Others", SqlDbType.NVarChar);
            OthersParameter.Value = Others;

            SqlParameter RebateBudgetParameter = new SqlParameter("@RebateBudget", SqlDbType.Int);
            RebateBudgetParameter.Value = RebateBudget;

            SqlParameter BeiZhuParameter = new SqlParameter("@BeiZhu", SqlDbType.NVarChar);
            BeiZhuParameter.Value = BeiZhu;

            SqlParameter CIDParameter = new SqlParameter("@CID", SqlDbType.Int);
            CIDParameter.Value = CID;

            // Runs on SqlHelper.conn rather than a caller transaction, so this update stands on
            // its own.
            int result = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, updatestring,
                PNameParameter, AmountParameter, CustIDParameter, beginDateParameter, endDateParameter, PClassParameter, LinkManParameter, LinkManPostParameter, OthersParameter,RebateBudgetParameter, BeiZhuParameter, CIDParameter);
            // A CID with no matching row affects 0 rows, so the method returns false and writes no
            // log entry.
            if (result > 0)
            {
                AdminLog.Push("项目信息 -编辑项目信息");
                return true;
            }
            return false;
        }

        /// <summary>
        /// 查询更新记录操作返回记录集
        /// </summary>
        /// <param name="CID"></param>
        /// <returns></returns>
        public DataRow SelectUpdate(object CID)
        {
            // Returns the raw IDs in CustID and PClass. The list queries put the customer name and
            // product type text under those same column names instead.
            string selectstr = "Select [PName], [Amount],[CustID], [beginDate], [endDate], [PClass],[LinkMan], [LinkManPost], [Others],[RebateBudget], [BeiZhu]"
                                + " from J1_Project  where CID=@CID";

            SqlParameter CIDParameter = new SqlParameter("@CID", SqlDbType.Int);
            CIDParameter.Value = CID;

            DataTable dtresult = SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, selectstr, CIDParameter);
            // Returns the first matching row, or null when the CID is unknown, so callers must
            // check for null before reading columns.
            if (dtresult.Rows.Count > 0)
            {
                return dtresult.Rows[0];
            }
            return null;
        }

        /// <summary>
        ///据分页按[ID(int)]升序查询[J1_Project]的所有记录
        /// </summary>
        /// <returns>返回[J1_Project]的记录集</returns>
        public DataTable Select()
        {
            return null;
        }

        /// <summary>
        /// 查询所有项目（已经完成的项目）
        /// </summary>
        /// <param name="pager"></param>
        /// <returns></returns>
        public DataTable SelectAll(AspNetPager pager, string PName, object Complete)
        {
            // CustID and PClass are aliased to the customer name and product type text. The inner
            // join drops projects whose CustID has no J1_Customer row, while the left join keeps
            // projects with no product class and leaves PClass null. SumPayment uses isnull, so a
            // project with no payments shows 0 instead of null.
            string strSql = "Select J1_Project.CID,VerifyComplete, [PName], [Amount], J1_Customer.CustName as CustID, [beginDate], [endDate], "
                                        + "J1_ProductClass.Type as PClass, J1_Project.[LinkMan], [LinkManPost], [Others], [RebateBudget], [BeiZhu],"
                                        + " (Select isnull(sum(Payment),0) From J1_Payment where PID = J1_Project.CID) as SumPayment"
                                        + " from (J1_Project  inner join J1_Customer on  J1_Project.CustID = J1_Customer.CID )"
                                        + "left outer join J1_ProductClass on J1_ProductClass.CID = J1_Project.PClass where "
                                        + " VerifyComplete =@Complete ";
            SqlParameter CompleteParameter = new SqlParameter("@Complete", SqlDbType.Int);
            CompleteParameter.Value = Complete;

            SqlParameter PNameParameter;
            // A null or empty PName means no name filter. A given name must match exactly, unlike
            // the LIKE search in SelectProgrammerProject.
            if (!string.IsNullOrEmpty(PName))
            {
                strSql += " And PName=@PName";
                PNameParameter = new SqlParameter("@PName", SqlDbType.NVarChar);
                PNameParameter.Value = PName;
                AdminLog.Push("项目信息 -查看项目信息");
                // Parameter order doesn't matter because parameters are bound by name. A log entry
                // is written only on this filtered path.
                return SqlHelper.PageData(SqlHelper.conn, CommandType.Text, strSql, pager, PNameParameter, CompleteParameter);
            }
            return SqlHelper.PageData(SqlHelper.conn, CommandType.Text, strSql, pager, CompleteParameter);
        }

        /// <summary>
        /// 返回记录的数量
        /// </summary>
        /// <returns></returns>
        public int SelectCount(string PName, object Complete)
        {
            // Uses the same customer join and the same filters as SelectAll, so the count matches
            // the rows SelectAll pages through.
            string strSql = "Select Count(*) From J1_Project inner join J1_Customer on J1_Project.CustID = J1_Customer.CID where   VerifyComplete =@Complete  ";

            SqlParameter CompleteParameter = new SqlParameter("@Complete", SqlDbType.Int);
            CompleteParameter.Value = Complete;
            SqlParameter PNameParameter;
            if (!string.IsNullOrEmpty(PName))
            {
                strSql += " And PName=@PName";
                PNameParameter = new SqlParameter("@PName", SqlDbType.NVarChar);
                PNameParameter.Value = PName;

                return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql, PNameParameter, CompleteParameter));
            }
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql, CompleteParameter));
        }

       /// <summary>
       /// 批量删除项目信息
       /// </summary>
       /// <param name="idList">ID列表</param>
       /// <returns>布尔值</returns>
        public bool DeleteIn(string idList)
        {
            // {0} is filled with integer text from ToIdList rather than a parameter, because one
            // parameter cannot supply several values to an IN list.
            string deleteSql = "DELETE FROM [J1_Project] WHERE [CID] in({0})";

            string ids = ToIdList(idList);
            // If nothing in idList parses as an integer, this returns false before running anything,
            // because "in()" with an empty list is a SQL syntax error.
            if (ids.Length == 0)
            {
                return false;
            }
            // result is the number of deleted rows. For example, with idList "2,5,9" where only 2
            // and 9 exist, 2 rows are deleted and the method returns true.
            int result = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, string.Format(deleteSql, ids));
            if (result > 0)
            {
                AdminLog.Push("项目信息 -删除项目信息");
                return true;
            }
            return false;
        }

        /// <summary>
        /// 自动补齐提示，搜索姓名
        /// </summary>
        /// <param name="keywords"></param>
        /// <returns></returns>
        public DataTable autoCompleteName(string keywords)
        {
            // The keyword is wrapped in % on both sides, so it matches anywhere in the name: "abc"
            // finds "xabcx". Projects with the same name come back as repeated rows.
            string sql = "Select [PName] From [J1_Project] where PName like @Name";
            SqlParameter PNameParameter = new SqlParameter("@Name", SqlDbType.NVarChar);
            PNameParameter.Value = "%" + keywords + "%";
            
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, sql, PNameParameter);

        }

        /// <summary>
        /// 是否与选择的项目名、项目负责人相同
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public bool isExistInner(string cid)
        {
            return false;
        }
        #endregion

        #region  一些特别的查询

        /// <summary>
        /// 查询出所有不足全额项目的数量
        /// </summary>
        /// <returns></returns>
        public int NotFullPaymentCount()
        {
            // A project counts as not fully paid when Amount exceeds its summed payments, and
            // isnull makes no payments count as 0. Amount 1000 with payments of 400 and 500 (900)
            // counts, a total of 1000 does not, and a project with no payments counts whenever
            // Amount is above 0.
            string strSql = "Select count(*) From J1_Project where Amount > (select isnull(sum(Payment),0) From J1_Payment where PID = J1_Project.CID)";
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql));
        }

        /// <summary>
        /// 查询为全额付款的项目
        /// </summary>
        /// <returns></returns>
        public DataTable NotFullPayment(AspNetPager pager)
        {
            // Uses the same not-fully-paid condition as NotFullPaymentCount, plus the customer and
            // product class joins and the SumPayment column that SelectAll uses.
            string strSql = "Select J1_Project.CID, [PName], [Amount], J1_Customer.CustName as CustID, [beginDate],[endDate], J1_ProductClass.Type as PClass, J1_Project.[LinkMan], [LinkManPost], [Others],[RebateBudget], [BeiZhu],(select isnull(sum(Payment),0) From J1_Payment where PID = J1_Project.CID) as SumPayment from (J1_Project  inner join J1_Customer on  J1_Project.CustID = J1_Customer.CID ) left outer join J1_ProductClass on J1_ProductClass.CID = J1_Project.PClass where Amount > (select isnull(sum(Payment),0) From J1_Payment where PID = J1_Project.CID)";
            
            AdminLog.Push("项目信息 -查看为全额付款的项目");
            return SqlHelper.PageData(SqlHelper.conn, CommandType.Text, strSql, pager);
        }

        /// <summary>
        /// Unpaged variant that returns only ID, name, amount and paid total. noAlertID lists
        /// project CIDs to leave out, so "4,7" adds NOT IN(4,7). An empty or unparsable list keeps
        /// every row.
        /// </summary>
        public DataTable NotFullPayment(string noAlertID)
        {
            string strSql = "Select J1_Project.[CID],[PName],[Amount],(select isnull(sum(Payment),0) From J1_Payment where PID = J1_Project.CID) as SumPayment From J1_Project where Amount > (select isnull(sum(Payment),0) From J1_Payment where PID = J1_Project.CID)";
            string ids = ToIdList(noAlertID);
            if (ids.Length > 0)
            {
                strSql += string.Format(" AND J1_Project.[CID] NOT IN({0})", ids);
            }
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql);
        }

        /// <summary>
        /// 查询为完成的项目
        /// </summary>
        /// <param name="pager"></param>
        /// <returns></returns>
        public DataTable NotComplete(AspNetPager pager)
        {
            // A project is not complete while at least one of its J1_FunctionDemand rows has
            // Complete=0. A project with no demand rows counts 0 and is therefore excluded.
            string strSql = "Select J1_Project.CID, [PName], [Amount], J1_Customer.CustName as CustID, [beginDate],[endDate], J1_ProductClass.Type as PClass, J1_Project.[LinkMan], [LinkManPost], [Others],[RebateBudget], [BeiZhu],(select isnull(sum(Payment),0) From J1_Payment where PID = J1_Project.CID) as SumPayment from (J1_Project  inner join J1_Customer on  J1_Project.CustID = J1_Customer.CID ) left outer join J1_ProductClass on J1_ProductClass.CID = J1_Project.PClass where (Select Count(*) From J1_FunctionDemand where PID = J1_Project.CID And Complete=0)>0 ";

            AdminLog.Push("项目信息 -查看为完成的项目");
            return SqlHelper.PageData(SqlHelper.conn, CommandType.Text, strSql, pager);
        }

        /// <summary>
        /// 返回未完成的项目数量
        /// </summary>
        /// <returns></returns>
        public int NotCompleteCount()
        {
            // Counts with the same open-demand condition as NotComplete but without the customer
            // join.
            string strSql = "Select Count(*) From J1_Project where  (Select Count(*) From J1_FunctionDemand where PID = J1_Project.CID And Complete=0)>0 ";
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql));
        }


        /// <summary>
        /// 获取相关程序员的项目(isComplete 表示查询完成还是未完成)
        /// </summary>
        /// <returns></returns>
        public DataTable SelectProgrammerProject(AspNetPager pager, object PName, object isComplete, object eid)
        {
            string strSql;
            // Any isComplete value other than "1" takes the unfinished branch, and a null
            // isComplete throws on ToString. The finished branch requires zero open demands, so it
            // also includes projects that have no demand rows at all.
            if (isComplete.ToString() == "1")
            {
                // Only projects linked to the employee through J1_Project_Programmer are returned.
                // Because IN is used rather than a join, a project linked to the same EID more
                // than once still appears once.
                strSql = "Select J1_Project.[CID], PName,J1_ProductClass.[Type] as [PClass],beginDate,endDate,beizhu From J1_Project left outer join J1_ProductClass on J1_Project.PClass = J1_ProductClass.CID where J1_Project.CID in(Select PID  From J1_Project_Programmer where EID=@EID) AND (Select Count(*) From J1_FunctionDemand where PID = J1_Project.CID And Complete=0)=0";
            }
            else
            {
                strSql = "Select J1_Project.[CID],PName,J1_ProductClass.[Type] as [PClass],beginDate,endDate,beizhu From J1_Project left outer  join J1_ProductClass on J1_Project.PClass = J1_ProductClass.CID where J1_Project.CID in(Select PID  From J1_Project_Programmer where EID=@EID) AND (Select Count(*) From J1_FunctionDemand where PID = J1_Project.CID And Complete=0)>0";
            }
            SqlParameter eidParameter = new SqlParameter("@EID", SqlDbType.Int);
            eidParameter.Value = eid;
            // The name filter is a contains match, so "ab" matches "xaby". A null or empty PName
            // skips it.
            if (PName != null && PName.ToString() != "")
            {
                strSql += " AND PName like @Name";
                SqlParameter nameparameter = new SqlParameter("@Name", SqlDbType.NVarChar);
                nameparameter.Value = "%" + PName + "%";
                return SqlHelper.PageData(SqlHelper.conn, CommandType.Text, strSql, pager, eidParameter, nameparameter);
            }
            return SqlHelper.PageData(SqlHelper.conn, CommandType.Text, strSql, pager, eidParameter);
        }
        /// <summary>
        /// Unpaged list of the employee's projects that still have open demands, leaving out the
        /// CIDs in NotAlert. It uses the same open-demand rule as the unfinished branch of
        /// SelectProgrammerProject.
        /// </summary>
        public DataTable SelectNotCompleteProgrammerProject(object eid, string NotAlert)
        {
            SqlParameter eidParameter = new SqlParameter("@EID", SqlDbType.Int);
            eidParameter.Value = eid;

            string selectString = "Select J1_Project.[CID],PName,beginDate,endDate From J1_Project left outer  join J1_ProductClass on J1_Project.PClass = J1_ProductClass.CID where J1_Project.CID in(Select PID  From J1_Project_Programmer where EID=@EID) AND (Select Count(*) From J1_FunctionDemand where PID = J1_Project.CID And Complete=0)>0";
            string ids = ToIdList(NotAlert);
            if (ids.Length > 0)
            {
                selectString += string.Format(" AND J1_Project.[CID] NOT IN({0})", ids);
            }
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, selectString, eidParameter);
        }


        /// <summary>
        /// 管理员看到没有完成的项目
        /// </summary>
        /// <returns></returns>
        public DataTable SelectNotCompleteAdminLook(string NotAlert)
        {
            // Unlike NotComplete, this also requires VerifyComplete=0, then drops the CIDs listed
            // in NotAlert.
            string selectString = "Select [CID], [PName],[beginDate],[endDate]  From J1_Project Where VerifyComplete =0 And (Select Count(*) From J1_FunctionDemand where PID = J1_Project.CID And Complete=0)>0";
            string ids = ToIdList(NotAlert);
            if (ids.Length > 0)
            {
                selectString += string.Format(" AND J1_Project.[CID] NOT IN({0})", ids);
            }
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, selectString);
        }
        /// <summary>
        /// 返回程序员项目的总数量
        /// </summary>
        /// <param name="PName"></param>
        /// <returns></returns>
        public int SelectProgrammerProjectCount(object PName, object isComplete, object eid)
        {
            string strSql;
            // Mirrors SelectProgrammerProject branch for branch, including treating every value
            // except "1" as unfinished, so the count agrees with its pages.
            if (isComplete.ToString() == "1")
            {
                strSql = "Select COUNT(*) From J1_Project where CID in(Select PID  From J1_Project_Programmer where EID=@EID) AND (Select Count(*) From J1_FunctionDemand where PID = J1_Project.CID And Complete=0)=0";
            }
            else
            {
                strSql = "Select COUNT(*) From J1_Project where CID in(Select PID  From J1_Project_Programmer where EID=@EID) AND (Select Count(*) From J1_FunctionDemand where PID = J1_Project.CID And Complete=0)>0 ";
            }
            SqlParameter eidParameter = new SqlParameter("@EID", SqlDbType.Int);
            eidParameter.Value = eid;
            if (PName != null && PName.ToString() != "")
            {
                strSql += " AND PName like @Name";
                SqlParameter nameparameter = new SqlParameter("@Name", SqlDbType.NVarChar);
                nameparameter.Value = "%" + PName + "%";
                return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql, eidParameter, nameparameter));
            }
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql, eidParameter));
        }
       

        /// <summary>
        /// 查询未审核的项目(或查询审核实时)
        /// </summary>
        /// <returns></returns>
        public DataTable NotVerify(AspNetPager PagerButtom)
        {
            // Lists projects awaiting verification: VerifyComplete is still 0 but no function
            // demand is open. This includes projects with no demand rows.
            string strSql = "Select J1_Project.CID, [PName], [Amount], J1_Customer.CustName as CustID,[beginDate],[endDate], J1_ProductClass.Type as PClass, J1_Project.[LinkMan], [LinkManPost],[Others],[RebateBudget], [BeiZhu],(select isnull(sum(Payment),0) From J1_Payment where PID = J1_Project.CID) as SumPayment from (J1_Project  inner join J1_Customer on  J1_Project.CustID = J1_Customer.CID ) left outer join J1_ProductClass on J1_ProductClass.CID = J1_Project.PClass  where VerifyComplete =0 And (Select Count(*) From J1_FunctionDemand where PID = J1_Project.CID And Complete=0)=0";
            AdminLog.Push("项目信息 -查询未审核的项目");
            return SqlHelper.PageData(SqlHelper.conn, CommandType.Text, strSql, PagerButtom);
        }

        /// <summary>
        /// 查询未审核的项目
        /// </summary>
        /// <returns></returns>
        public DataTable NotVerity(string NotAlert)
        {
            // Same waiting-for-verification rule as NotVerify, but unpaged, returning only ID,
            // name and dates, with the NotAlert CIDs excluded.
            string strSql = "Select J1_Project.CID,[PName],[beginDate],[endDate]  from J1_Project where VerifyComplete =0 And (Select Count(*) From J1_FunctionDemand where PID = J1_Project.CID And Complete=0)=0";
            string ids = ToIdList(NotAlert);
            if (ids.Length > 0)
            {
                strSql += string.Format(" AND J1_Project.[CID] NOT IN({0})",ids);
            }
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql);
        }


        /// <summary>
        /// 查询未确定完成项目记录数
        /// </summary>
        /// <returns></returns>
        public int NotVerifyCount()
        {
            // Counts the same rows that NotVerity returns when NotAlert is empty.
            string strSql = "Select Count(*) from J1_Project where VerifyComplete =0 And (Select Count(*) From J1_FunctionDemand where PID = J1_Project.CID And Complete=0)=0";
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql));
        }

        /// <summary>
        /// 审核为未完成
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public bool VerifyNotComplete(object cid, SqlTransaction tran)
        {
            // Runs inside the caller's transaction and writes no AdminLog entry. Returns false
            // when no project has this CID.
            string updateSql = "Update J1_Project set VerifyComplete=0 where CID=@ID ";
            SqlParameter CIDParameter = new SqlParameter("@ID", SqlDbType.Int);
            CIDParameter.Value = cid;

            int result = SqlHelper.ExecuteNonQuery(tran, CommandType.Text, updateSql, CIDParameter);
            if (result > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 审核确定该事项完成
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public bool VerifyComplete(object cid)
        {
            // Sets the flag read by every VerifyComplete filter in this class. For example, a
            // project set to 1 drops out of NotVerify and appears in SelectAll when Complete is 1.
            string updateSql = "Update J1_Project set VerifyComplete=1 where CID=@ID ";
            SqlParameter CIDParameter = new SqlParameter("@ID", SqlDbType.Int);
            CIDParameter.Value = cid;

            int result = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, updateSql, CIDParameter);
            if (result > 0)
            {
                AdminLog.Push("项目信息 -审核项目确定完成");
                return true;
            }
            return false;
        }


        /// <summary>
        /// 售后服务预警
        /// </summary>
        /// <returns></returns>
        public DataTable ServiseAlert(string NotAlert)
        {
            // A service row raises an alert when its IDate is before today but no more than six
            // days earlier, because DATEADD(day,6,IDate) must reach today. With today the 10th,
            // IDates from the 4th through the 9th match. NotAlert holds J1_ProjectService CIDs,
            // not project CIDs.
            string selectString = "Select PS.[CID],P.PName,PS.IDate,PS.Beizhu from J1_Project as P inner join J1_ProjectService as PS on P.CID = PS.pid where PS.IDate < @CurrentTime And DATEADD(day,6,PS.IDate) >=@DateTime";

            SqlParameter CurrentTimeParameter = new SqlParameter("@CurrentTime", SqlDbType.DateTime);
            // Both parameters get today's date with the time part dropped, so the window runs in
            // whole days from midnight.
            CurrentTimeParameter.Value = DateTime.Now.ToShortDateString();
            SqlParameter DateTimeParameter = new SqlParameter("@DateTime", SqlDbType.DateTime);
            DateTimeParameter.Value = DateTime.Now.ToShortDateString();
            string ids = ToIdList(NotAlert);
            if (ids.Length > 0)
            {
                selectString += string.Format(" AND PS.[CID] NOT IN({0})", ids);
            }
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, selectString, CurrentTimeParameter, DateTimeParameter);
        }


        /// <summary>
        /// 查询未确定完成项目的数量
        /// </summary>
        /// <returns></returns>
        public object SelectNotComplete(object username)
        {
            // Despite the object return type, returns a DataTable of projects awaiting
            // verification, chosen by the same rule as NotVerity with nothing excluded.
            string selectSql = "Select [CID], [PName],[beginDate],[endDate] From J1_Project Where  VerifyComplete =0 And (Select Count(*) From J1_FunctionDemand where PID = J1_Project.CID And Complete=0)=0";         

            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text,selectSql);
        }
        #endregion
        /// <summary>
        /// 查询已签订项目的总额，返回值是string类型
        /// </summary>
        /// <returns></returns>
        public string SelectSumAmount(string CompleteState)
        {
            // CompleteState is a string sent through an Int parameter, so it must hold integer
            // text such as "0" or "1". SUM over no matching rows gives NULL rather than 0.
            string strSql = "Select Sum(Amount) From J1_Project where  VerifyComplete =@VerifyComplete";
            SqlParameter VerifyParameter = new SqlParameter("@VerifyComplete", SqlDbType.Int);
            VerifyParameter.Value = CompleteState;

            // The scalar is converted with ToString, so a NULL sum reaches the caller as an empty
            // string if SqlHelper returns it as DBNull.
            return SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql, VerifyParameter).ToString();

        }

        /// <summary>
        /// 查询已回款总额，返回值是string类型
        /// </summary>
        /// <param name="CompleteState"></param>
        /// <returns></returns>
        public string SelectSumPayment(string CompleteState)
        {
            // The inner query computes each project's paid total, with isnull making unpaid
            // projects add 0, and the outer SUM adds those totals. Payments of 300 and 200 on one
            // project and none on another give 500.
            string strSql = "Select Sum(Payment)  From (Select (Select isnull(sum(Payment),0) From J1_Payment where PID = J1_Project.CID) as Payment From J1_Project where  VerifyComplete =@VerifyComplete ) as t";
            SqlParameter VerifyParameter = new SqlParameter("@VerifyComplete", SqlDbType.Int);
            VerifyParameter.Value = CompleteState;

            return SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql, VerifyParameter).ToString();
        }
        /// <summary>
        /// 查询已回款总额，返回值是string类型
        /// </summary>
        /// <param name="CompleteState"></param>
        /// <returns></returns>
        public string SelectSumHK(string CompleteState)
        {
            // Sums RebateBudget under the same VerifyComplete filter; SUM skips projects whose
            // RebateBudget is null.
            string strSql = "Select Sum(RebateBudget)  From J1_Project where  VerifyComplete =@VerifyComplete ";
            SqlParameter VerifyParameter = new SqlParameter("@VerifyComplete", SqlDbType.Int);
            VerifyParameter.Value = CompleteState;

            return SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql, VerifyParameter).ToString();
        }

        /// <summary>
        /// 把逗号分隔的ID列表整理为只含整数的列表
        /// </summary>
        /// <param name="ids">ID列表</param>
        /// <returns>整理后的ID列表</returns>
        internal static string ToIdList(string ids)
        {
            // Null or empty input returns an empty string, which every caller treats as no list.
            if (string.IsNullOrEmpty(ids))
            {
                return string.Empty;
            }
            List<string> list = new List<string>();
            foreach (string item in ids.Split(','))
            {
                int id;
                // Each piece is trimmed of spaces and single quotes, parsed, and rewritten from
                // the parsed int, so only integer text survives. " 3, '7',x,,12" becomes "3,7,12",
                // and "007" becomes "7". Duplicates and negative numbers are kept.
                if (int.TryParse(item.Trim(' ', '\''), out id))
                {
                    list.Add(id.ToString());
                }
            }
            // If no piece parses, the result is empty: DeleteIn then returns false, and the NOT IN
            // callers add no clause.
            return string.Join(",", list);
        }
    }
}

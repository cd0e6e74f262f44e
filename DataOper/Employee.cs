/*
 * Reads and writes employee rows in J1_Employee: login and password change hashed with Oper.MD5,
 * insert and edit through one shared parameter builder, single-row and paged reads, and deletion
 * by id list. The paged read joins the department, job, education and role tables to show names.
 * Other queries check whether employees are linked to projects, or list salespeople or developers
 * by State, optionally only those not yet on a given project. Paged lists and counts take
 * caller-built where text, which is placed into the SQL as is.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Wuqi.Webdiyer;

namespace DataOper
{
    /// <summary>
    /// 员工（J1_Employee）。State：1 销售人员，2 开发人员（EmployeeState）；Ps 为角色 J1_Role.CID。
    /// 新员工的口令为表的默认值 MD5("123456")。
    /// </summary>
    public class Employee
    {
        /// <summary>
        /// 员工登录（姓名、口令），成功返回含 EID、Name 的行，否则返回 null
        /// </summary>
        public DataRow Login(string name, string password)
        {
            // With top 1 ordered by EID, two employees sharing a name and password resolve to the
            // lower EID.
            string strSql = "Select top 1 [EID],[Name] From [J1_Employee] where [Name]=@Name And [Password]=@Password Order by [EID]";
            SqlParameter nameParameter = new SqlParameter("@Name", SqlDbType.NVarChar); nameParameter.Value = name;
            SqlParameter psParameter = new SqlParameter("@Password", SqlDbType.NVarChar); psParameter.Value = Oper.MD5(password ?? "");
            DataTable dt = SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, nameParameter, psParameter);
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            return null;
        }

        /// <summary>
        /// 修改员工口令
        /// </summary>
        public bool UpdatePs(string newPassword, object eid)
        {
            string strSql = "UPDATE [J1_Employee] SET [Password]=@Password WHERE [EID]=@EID";
            SqlParameter psParameter = new SqlParameter("@Password", SqlDbType.NVarChar); psParameter.Value = Oper.MD5(newPassword ?? "");
            SqlParameter eidParameter = new SqlParameter("@EID", SqlDbType.Int); eidParameter.Value = eid;
            int i = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, psParameter, eidParameter);
            // No row with that EID gives 0 and false, with no AdminLog entry.
            if (i > 0)
            {
                AdminLog.Push("登录口令 -修改员工口令");
                return true;
            }
            return false;
        }

        //员工资料的参数
        private static SqlParameter[] Parameters(object name, object sex, object state, object dmt, object ps, object job, object edu, object bdate,
            object idnumber, object homephone, object mphones, object address, object beizhu)
        {
            // The values array below is matched to these parameters by position, so reordering one
            // array without the other would put a value under the wrong column.
            SqlParameter[] p = {
                new SqlParameter("@Name", SqlDbType.NVarChar), new SqlParameter("@Sex", SqlDbType.NVarChar),
                new SqlParameter("@State", SqlDbType.Int), new SqlParameter("@Dmt", SqlDbType.Int),
                new SqlParameter("@Ps", SqlDbType.Int), new SqlParameter("@job", SqlDbType.Int),
                new SqlParameter("@edu", SqlDbType.Int), new SqlParameter("@BDate", SqlDbType.DateTime),
                new SqlParameter("@IDNumber", SqlDbType.NVarChar), new SqlParameter("@HomePhone", SqlDbType.NVarChar),
                new SqlParameter("@MPhones", SqlDbType.NVarChar), new SqlParameter("@Address", SqlDbType.NVarChar),
                new SqlParameter("@Beizhu", SqlDbType.NVarChar) };
            object[] values = { name, sex, state, dmt, ps, job, edu, bdate, idnumber, homephone, mphones, address, beizhu };
            for (int i = 0; i < p.Length; i++)
            {
                p[i].Value = values[i];
            }
            return p;
        }

        /// <summary>
        /// 录入员工，姓名为空时不录入
        /// </summary>
        public bool Insert(object name, object sex, object state, object dmt, object ps, object job, object edu, object bdate,
            object idnumber, object homephone, object mphones, object address, object beizhu)
        {
            // Convert.ToString turns null into an empty string, so a null, empty or all-space name
            // returns false before any SQL runs.
            if (Convert.ToString(name).Trim() == "")
            {
                return false;
            }
            // Password is not in the column list, so the new row takes the table's default.
            string strSql = "INSERT INTO [J1_Employee] ([Name],[Sex],[State],[Dmt],[Ps],[job],[edu],[BDate],[IDNumber],[HomePhone],[MPhones],[Address],[Beizhu])"
                + " VALUES (@Name,@Sex,@State,@Dmt,@Ps,@job,@edu,@BDate,@IDNumber,@HomePhone,@MPhones,@Address,@Beizhu)";
            int i = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql,
                Parameters(name, sex, state, dmt, ps, job, edu, bdate, idnumber, homephone, mphones, address, beizhu));
            if (i > 0)
            {
                AdminLog.Push("人员管理 -录入人员信息");
                return true;
            }
            return false;
        }

        /// <summary>
        /// 编辑员工（口令不变）
        /// </summary>
        public bool Update(object name, object sex, object state, object dmt, object ps, object job, object edu, object bdate,
            object idnumber, object homephone, object mphones, object address, object beizhu, object eid)
        {
            // Same blank-name rule as Insert; Password is not in the SET list, so an edit never
            // changes it.
            if (Convert.ToString(name).Trim() == "")
            {
                return false;
            }
            string strSql = "UPDATE [J1_Employee] SET [Name]=@Name,[Sex]=@Sex,[State]=@State,[Dmt]=@Dmt,[Ps]=@Ps,[job]=@job,[edu]=@edu,[BDate]=@BDate,"
                + "[IDNumber]=@IDNumber,[HomePhone]=@HomePhone,[MPhones]=@MPhones,[Address]=@Address,[Beizhu]=@Beizhu WHERE [EID]=@EID";
            SqlParameter[] p = Parameters(name, sex, state, dmt, ps, job, edu, bdate, idnumber, homephone, mphones, address, beizhu);
            SqlParameter eidParameter = new SqlParameter("@EID", SqlDbType.Int); eidParameter.Value = eid;
            // The thirteen shared parameters are copied into a longer array with @EID appended
            // last, keeping Parameters free of the key.
            SqlParameter[] all = new SqlParameter[p.Length + 1];
            p.CopyTo(all, 0);
            all[p.Length] = eidParameter;
            int i = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, all);
            if (i > 0)
            {
                AdminLog.Push("人员管理 -编辑人员信息");
                return true;
            }
            return false;
        }

        /// <summary>
        /// 要编辑的员工资料（编号列 Dmt、Ps、job、edu）；没有时返回 null
        /// </summary>
        public DataRow SelectUpdate(object eid)
        {
            string strSql = "Select [EID],[Name],[Sex],[State],[Dmt],[Ps],[job],[edu],[BDate],[IDNumber],[HomePhone],[MPhones],[Address],[Beizhu] From [J1_Employee] where [EID]=@EID";
            SqlParameter eidParameter = new SqlParameter("@EID", SqlDbType.Int); eidParameter.Value = eid;
            DataTable dt = SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, eidParameter);
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            return null;
        }

        /// <summary>
        /// 员工列表（当前页）；where 为页面构造的条件（含 where，可引用 Name），
        /// Dmt、Job、Edu、Ps 返回名称
        /// </summary>
        public DataTable SelectAll(AspNetPager pager, string where)
        {
            // Left outer joins keep employees whose lookup id has no match; the name column is
            // then null. The aliases reuse the id column names, so Dmt, Job, Edu and Ps hold names
            // instead of numbers.
            string strSql = "Select E.[EID],E.[Name],E.[Sex],E.[State],D.[Type] as Dmt,J.[Type] as Job,U.[Type] as Edu,R.[RoleName] as Ps,"
                + "E.[BDate],E.[IDNumber],E.[HomePhone],E.[MPhones],E.[Address],E.[Beizhu]"
                + " From J1_Employee as E left outer join J1_Department as D on E.Dmt = D.CID"
                + " left outer join J1_EmployeeJob as J on E.job = J.CID"
                + " left outer join J1_Edu as U on E.edu = U.CID"
                + " left outer join J1_Role as R on E.Ps = R.CID {0} Order by E.[EID] desc";
            // where goes in before Order by, so it must be empty or begin with a space and
            // "where", as ColumnParameter.Where produces. Columns may carry the E. prefix, since
            // the employee table is aliased E.
            return SqlHelper.PageData(SqlHelper.conn, CommandType.Text, string.Format(strSql, where), pager);
        }

        public int SelectCount(string where)
        {
            // The table has no alias here, so a where shared with SelectAll works in both only
            // with unqualified columns such as [Name].
            string strSql = "Select Count(*) From [J1_Employee] {0}";
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, string.Format(strSql, where)));
        }

        public bool DeleteIn(string eids)
        {
            // The text from Customer.ToIdList becomes the in() list; one AdminLog entry is pushed
            // per call whatever the number of rows deleted.
            string strSql = string.Format("DELETE FROM [J1_Employee] WHERE [EID] in({0})", Customer.ToIdList(eids));
            int i = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql);
            if (i > 0)
            {
                AdminLog.Push("人员管理 -删除人员信息");
                return true;
            }
            return false;
        }

        /// <summary>
        /// 选中的员工是否参与了项目（开发人员或销售人员）
        /// </summary>
        public bool isExistInner(string eids)
        {
            string ids = Customer.ToIdList(eids);
            // Both counts are added in one scalar, with {0} filled twice by the same list. Links
            // whose PID is no longer in J1_Project are not counted. Example: one developer link
            // and two sales links give 3, so the result is true.
            string strSql = string.Format("Select (Select Count(*) From J1_Project_Programmer where EID in({0}) and PID in (Select CID From J1_Project)) + (Select Count(*) From J1_ProjectSales where EID in({0}) and PID in (Select CID From J1_Project))", ids);
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql)) > 0;
        }

        /// <summary>
        /// 是否开发人员
        /// </summary>
        public bool isProgrammer(object eid)
        {
            int id;
            // A null or non-numeric eid yields false without a query.
            if (!int.TryParse(Convert.ToString(eid), out id))
            {
                return false;
            }
            string strSql = "Select Count(*) From [J1_Employee] where [EID]=@EID And [State]=@State";
            SqlParameter eidParameter = new SqlParameter("@EID", SqlDbType.Int); eidParameter.Value = id;
            // Compared with the int value of EmployeeState.developer, the same value FillProgrmmer
            // filters on.
            SqlParameter stateParameter = new SqlParameter("@State", SqlDbType.Int); stateParameter.Value = (int)EmployeeState.developer;
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql, eidParameter, stateParameter)) > 0;
        }

        //某种状态的员工：EID、Name
        private DataTable FillState(EmployeeState state)
        {
            string strSql = "Select [EID],[Name] From [J1_Employee] where [State]=@State Order by [Name]";
            // The enum is cast to int to match the State column; the result is sorted by Name.
            SqlParameter stateParameter = new SqlParameter("@State", SqlDbType.Int); stateParameter.Value = (int)state;
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, stateParameter);
        }

        /// <summary>
        /// 销售人员：EID、Name
        /// </summary>
        public DataTable FillSalesMan()
        {
            return FillState(EmployeeState.SalesMan);
        }

        /// <summary>
        /// 开发人员：EID、Name
        /// </summary>
        public DataTable FillProgrmmer()
        {
            return FillState(EmployeeState.developer);
        }

        //某种状态的员工中尚未加入该项目的：EID、Name
        private DataTable NotProjectEmp(EmployeeState state, string table, object pid)
        {
            // The link table name is joined into the SQL text, because a parameter cannot name a
            // table; the two callers pass fixed names. Employees already linked to pid are
            // excluded by the not in subquery.
            string strSql = "Select [EID],[Name] From [J1_Employee] where [State]=@State And [EID] not in(Select EID From [" + table + "] where PID=@PID) Order by [Name]";
            SqlParameter stateParameter = new SqlParameter("@State", SqlDbType.Int); stateParameter.Value = (int)state;
            // pid is used only inside the subquery, so a pid with no links excludes nobody and
            // every employee of that State is returned.
            SqlParameter pidParameter = new SqlParameter("@PID", SqlDbType.Int); pidParameter.Value = pid;
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, stateParameter, pidParameter);
        }

        /// <summary>
        /// 未加入该项目的开发人员
        /// </summary>
        public DataTable NotProjectProgrammer(object pid)
        {
            return NotProjectEmp(EmployeeState.developer, "J1_Project_Programmer", pid);
        }

        /// <summary>
        /// 未加入该项目的销售人员
        /// </summary>
        public DataTable NotProjectSales(object pid)
        {
            return NotProjectEmp(EmployeeState.SalesMan, "J1_ProjectSales", pid);
        }
    }
}

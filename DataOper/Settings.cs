/*
 * Shared operations for small lookup tables keyed by CID. The table name, log title, list columns,
 * sort order and reference-count query are all set once through the constructor. SetTable provides
 * paging, counting, deletion, the drop-down data and the in-use check. TypeSetTable adds insert
 * and rename of the Type column with a default newest-first order, and SortSetTable adds a sort
 * column and orders by it. SalesLeads builds on SetTable directly with its own Scale column, and
 * ValueHelper normalizes blank inputs before they become parameter values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Wuqi.Webdiyer;

namespace DataOper
{
    /// <summary>
    /// 基本设置表（J1_Department、J1_Edu 等只有 CID、Type 的表）的公共操作
    /// </summary>
    public abstract class SetTable
    {
        //表名
        protected readonly string table;
        //日志标题，如 "部门设置"
        protected readonly string title;
        //列表的列
        protected readonly string columns;
        //列表及下拉框的排序
        protected readonly string order;
        //统计引用该设置的记录数，{0} 为ID列表；为空表示没有表引用它
        protected readonly string innerSql;

        /// <summary>
        /// All five values are spliced into SQL text by the methods below. In the subclasses shown
        /// here, they come only from constant constructor arguments.
        /// </summary>
        protected SetTable(string table, string title, string columns, string order, string innerSql)
        {
            this.table = table;
            this.title = title;
            this.columns = columns;
            this.order = order;
            this.innerSql = innerSql;
        }

        /// <summary>
        /// 分页列表，只返回当前页
        /// </summary>
        public DataTable SelectAll(AspNetPager pager)
        {
            // With Department's settings this yields Select [CID],[Type] From [J1_Department]
            // Order by [CID] desc, which PageData cuts to the pager's current page.
            string strSql = string.Format("Select {0} From [{1}] Order by {2}", columns, table, order);
            return SqlHelper.PageData(SqlHelper.conn, CommandType.Text, strSql, pager);
        }

        /// <summary>
        /// 记录总数
        /// </summary>
        public int SelectCount()
        {
            string strSql = string.Format("Select Count(*) From [{0}]", table);
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql));
        }

        /// <summary>
        /// 删除选中的项（逗号分隔的ID）
        /// </summary>
        public bool DeleteIn(string ids)
        {
            string strSql = string.Format("DELETE FROM [{0}] WHERE [CID] in({1})", table, Customer.ToIdList(ids));
            return Execute(strSql, "删除" + title);
        }

        /// <summary>
        /// 是否有记录引用了选中的项
        /// </summary>
        public bool isExistInner(string ids)
        {
            // Tables with no referencing table pass null, as CustomerStage and CustomerEvent do,
            // so this check never reports them as in use.
            if (string.IsNullOrEmpty(innerSql))
            {
                //没有表引用该设置
                return false;
            }
            // Every {0} in the query is filled with the same list, which lets ProductClass count
            // two tables in one call.
            string strSql = string.Format(innerSql, Customer.ToIdList(ids));
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSql)) > 0;
        }

        /// <summary>
        /// 下拉框数据：CID、Type
        /// </summary>
        public DataTable Fill()
        {
            // The drop-down uses the same order as the list, so sort-numbered tables appear by
            // sort, then CID.
            string strSql = string.Format("Select [CID],[Type] From [{0}] Order by {1}", table, order);
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql);
        }

        //执行更新，有记录受影响时写日志
        protected bool Execute(string strSql, string log, params SqlParameter[] parameters)
        {
            // All writes in these classes go through here. The entry is logged under this table's
            // title only when at least one row changed, and false is returned otherwise.
            int i = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, parameters);
            if (i > 0)
            {
                AdminLog.Push(title + " -" + log);
                return true;
            }
            return false;
        }

        protected static SqlParameter Param(string name, SqlDbType type, object value)
        {
            SqlParameter p = new SqlParameter(name, type);
            p.Value = value;
            return p;
        }
    }

    /// <summary>
    /// 只有一个名称（Type）的设置
    /// </summary>
    public abstract class TypeSetTable : SetTable
    {
        /// <summary>
        /// Defaults the columns to CID and Type and lists the newest CID first.
        /// </summary>
        protected TypeSetTable(string table, string title, string innerSql)
            : this(table, title, "[CID],[Type]", "[CID] desc", innerSql)
        {
        }

        protected TypeSetTable(string table, string title, string columns, string order, string innerSql)
            : base(table, title, columns, order, innerSql)
        {
        }

        /// <summary>
        /// 录入，名称为空时不录入
        /// </summary>
        public bool Insert(object type)
        {
            // Null or whitespace-only names return false before any query. A valid name is stored
            // untrimmed.
            if (Convert.ToString(type).Trim() == "")
            {
                return false;
            }
            string strSql = string.Format("INSERT INTO [{0}] ([Type]) VALUES (@Type)", table);
            return Execute(strSql, "录入" + title, Param("@Type", SqlDbType.NVarChar, type));
        }

        /// <summary>
        /// 修改名称
        /// </summary>
        public bool Update(object type, object cid)
        {
            // The same blank check as Insert, so a rename cannot empty the name.
            if (Convert.ToString(type).Trim() == "")
            {
                return false;
            }
            string strSql = string.Format("UPDATE [{0}] SET [Type]=@Type WHERE [CID]=@CID", table);
            return Execute(strSql, "编辑" + title, Param("@Type", SqlDbType.NVarChar, type), Param("@CID", SqlDbType.Int, cid));
        }
    }

    /// <summary>
    /// 带排序号（sort）的设置，列表和下拉框按排序号排列
    /// </summary>
    public abstract class SortSetTable : TypeSetTable
    {
        /// <summary>
        /// Adds [sort] to the list and orders by sort, with CID breaking ties between equal sort
        /// values.
        /// </summary>
        protected SortSetTable(string table, string title, string innerSql)
            : base(table, title, "[CID],[Type],[sort]", "[sort],[CID]", innerSql)
        {
        }

        /// <summary>
        /// 修改排序号
        /// </summary>
        public bool UpdateSort(object cid, object sort)
        {
            int iSort;
            // Blank or non-integer text such as "2.5" returns false, while " 3 " is trimmed and
            // stored as 3.
            if (!int.TryParse(Convert.ToString(sort).Trim(), out iSort))
            {
                return false;
            }
            string strSql = string.Format("UPDATE [{0}] SET [sort]=@sort WHERE [CID]=@CID", table);
            return Execute(strSql, "修改排序", Param("@sort", SqlDbType.Int, iSort), Param("@CID", SqlDbType.Int, cid));
        }
    }

    /// <summary>
    /// 部门
    /// </summary>
    public class Department : TypeSetTable
    {
        /// <summary>
        /// The reference query counts employees whose Dmt is among the selected ids, so
        /// isExistInner reports departments still in use.
        /// </summary>
        public Department() : base("J1_Department", "部门设置", "Select Count(*) From J1_Employee where Dmt in({0})") { }
    }

    /// <summary>
    /// 员工职务
    /// </summary>
    public class EmployeeJob : TypeSetTable
    {
        public EmployeeJob() : base("J1_EmployeeJob", "员工职务", "Select Count(*) From J1_Employee where job in({0})") { }
    }

    /// <summary>
    /// 学历
    /// </summary>
    public class Edu : TypeSetTable
    {
        public Edu() : base("J1_Edu", "学历设置", "Select Count(*) From J1_Employee where edu in({0})") { }
    }

    /// <summary>
    /// 客户来源
    /// </summary>
    public class CustomerSourse : SortSetTable
    {
        public CustomerSourse() : base("J1_CustomerSourse", "客户来源", "Select Count(*) From J1_Customer where CustSourse in({0})") { }
    }

    /// <summary>
    /// 客户类型
    /// </summary>
    public class CustomerClass : SortSetTable
    {
        public CustomerClass() : base("J1_CustomerClass", "客户类型", "Select Count(*) From J1_Customer where CustClass in({0})") { }
    }

    /// <summary>
    /// 行业类型
    /// </summary>
    public class CustomerIndustry : SortSetTable
    {
        public CustomerIndustry() : base("J1_CustomerIndustry", "行业类型", "Select Count(*) From J1_Customer where CustIndustry in({0})") { }
    }

    /// <summary>
    /// 客户级别
    /// </summary>
    public class CustomerGrade : SortSetTable
    {
        public CustomerGrade() : base("J1_CustomerGrade", "客户级别", "Select Count(*) From J1_Customer where CustGrade in({0})") { }
    }

    /// <summary>
    /// 商品类型（项目、意向项目的 PClass）
    /// </summary>
    public class ProductClass : TypeSetTable
    {
        /// <summary>
        /// The two counts are added, so a class used only by projects or only by intention projects
        /// still counts as in use.
        /// </summary>
        public ProductClass() : base("J1_ProductClass", "商品类型",
            "Select (Select Count(*) From J1_Project where PClass in({0})) + (Select Count(*) From J1_IntentionProject where PClass in({0}))") { }
    }

    /// <summary>
    /// 客户阶段（没有表引用）
    /// </summary>
    public class CustomerStage : TypeSetTable
    {
        public CustomerStage() : base("J1_CustomerStage", "客户阶段", null) { }
    }

    /// <summary>
    /// 客户事件（没有表引用）
    /// </summary>
    public class CustomerEvent : TypeSetTable
    {
        public CustomerEvent() : base("J1_CustomerEvent", "客户事件", null) { }
    }

    /// <summary>
    /// 销售机会：类型和规模（意向项目的 SalesLeads）
    /// </summary>
    public class SalesLeads : SetTable
    {
        /// <summary>
        /// Derives from SetTable directly because its Insert and Update also write the Scale
        /// column.
        /// </summary>
        public SalesLeads() : base("J1_SalesLeads", "销售机会", "[CID],[Type],[Scale]", "[CID] desc",
            "Select Count(*) From J1_IntentionProject where SalesLeads in({0})") { }

        public bool Insert(object type, object scale)
        {
            // Only Type must be non-blank; Scale may be empty and is stored as given.
            if (Convert.ToString(type).Trim() == "")
            {
                return false;
            }
            string strSql = "INSERT INTO [J1_SalesLeads] ([Type],[Scale]) VALUES (@Type,@Scale)";
            return Execute(strSql, "录入销售机会", Param("@Type", SqlDbType.NVarChar, type), Param("@Scale", SqlDbType.NVarChar, scale));
        }

        public bool Update(object type, object scale, object cid)
        {
            if (Convert.ToString(type).Trim() == "")
            {
                return false;
            }
            string strSql = "UPDATE [J1_SalesLeads] SET [Type]=@Type,[Scale]=@Scale WHERE [CID]=@CID";
            return Execute(strSql, "编辑销售机会", Param("@Type", SqlDbType.NVarChar, type), Param("@Scale", SqlDbType.NVarChar, scale), Param("@CID", SqlDbType.Int, cid));
        }
    }

    /// <summary>
    /// 参数值整理：空值的存储形式
    /// </summary>
    internal static class ValueHelper
    {
        //空字符串作为 NULL 存储（数值、编号列）
        public static object EmptyToNull(object value)
        {
            // Whitespace-only text also counts as empty, so "  " and DBNull become DBNull while
            // "0" is passed on unchanged.
            return value == null || Convert.ToString(value).Trim() == "" ? DBNull.Value : value;
        }

        //空日期取当前时间
        public static object DateOrNow(object value)
        {
            // Null, DBNull or blank text become DateTime.Now, including its time part. Any other
            // value, even text that is not a date, is passed through unchanged.
            return value == null || value == DBNull.Value || Convert.ToString(value).Trim() == "" ? DateTime.Now : value;
        }
    }
}

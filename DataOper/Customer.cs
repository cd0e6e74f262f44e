/*
 * Reads and writes customer records in J1_Customer through SqlHelper, building each statement as
 * SQL text with typed SqlParameter values. Insert, Update and DeleteIn push an AdminLog entry
 * after a write, and SelectAll pushes one when the listing is viewed. Listing and paging queries
 * left-join J1_Customer to the source, class, grade, industry and employee tables, so results show
 * lookup Type names and the sales employee's Name in place of stored ids. Caller-supplied where
 * clauses are spliced into that joined query and must use its aliases. The PageInfo overloads
 * first get a row count, from SelectCount or from the caller, and pass it to the five-argument
 * overload, which builds a nested TOP query for one page. Id lists for deletes and project checks
 * pass through ToIdList, so only integers reach an IN clause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Wuqi.Webdiyer;
using System.Data.SqlClient;
using System.Data;

namespace DataOper
{
    /// <summary>
    /// Has no fields, so each call stands alone and any instance serves as well as another.
    /// </summary>
    public class Customer
    {
        /// <summary>
        /// Inserts one customer and returns the value of SCOPE_IDENTITY(), which SqlClient hands
        /// back as a decimal object rather than an int, so callers must convert it. The three
        /// lookup ids and sales are typed Int and IDate is DateTime; every other field goes as
        /// NVarChar. The log entry is pushed after the insert whatever value comes back.
        /// </summary>
        public object Insert(object CustName, object CustIndustry,object CustSourse,object CustGrade, object CustClass, object CustPhone, object CustUrl, object CustAddress, object CustEMAIL, object CustQQ, object CustWW, object IDate, object linkMan, object linkManPhone, object sales, object city, object BZ)
        {

            // The trailing SELECT SCOPE_IDENTITY() runs in the same batch and scope as the INSERT,
            // so it returns this row's new identity rather than one produced by a trigger or
            // another session.
            string InsertSQL = " INSERT INTO [J1_Customer] ([CustName],[CustIndustry],[CustSourse],[CustGrade],[CustClass], [CustPhone], [CustUrl], [CustAddress], [CustEMAIL], [CustQQ],[CustWW],[IDate],[LinkMan],[LinkManPhone],[Sales],[City], [BZ]) VALUES (@CustName,@CustIndustry,@CustSourse,@CustGrade,@CustClass, @CustPhone, @CustUrl, @CustAddress, @CustEMAIL, @CustQQ,@CustWW,@IDate,@LinkMan,@LinkManPhone,@Sales,@City, @BZ)  SELECT SCOPE_IDENTITY() as ID;";
            SqlParameter CustName1 = new SqlParameter("@CustName", SqlDbType.NVarChar); CustName1.Value = CustName;
            SqlParameter CustSourse1 = new SqlParameter("@CustSourse", SqlDbType.Int); CustSourse1.Value = CustSourse;
            SqlParameter CustIndustry1 = new SqlParameter("@CustIndustry", SqlDbType.Int); CustIndustry1.Value = CustIndustry;
            SqlParameter CustClass1 = new SqlParameter("@CustClass", SqlDbType.Int); CustClass1.Value = CustClass;
            SqlParameter CustWW1 = new SqlParameter("@CustWW", SqlDbType.NVarChar); CustWW1.Value = CustWW;
            SqlParameter CustGrade1 = new SqlParameter("@CustGrade", SqlDbType.Int); CustGrade1.Value = CustGrade;
            SqlParameter CustPhone1 = new SqlParameter("@CustPhone", SqlDbType.NVarChar); CustPhone1.Value = CustPhone;
            SqlParameter CustUrl1 = new SqlParameter("@CustUrl", SqlDbType.NVarChar); CustUrl1.Value = CustUrl;
            SqlParameter CustAddress1 = new SqlParameter("@CustAddress", SqlDbType.NVarChar); CustAddress1.Value = CustAddress;
            SqlParameter CustEMAIL1 = new SqlParameter("@CustEMAIL", SqlDbType.NVarChar); CustEMAIL1.Value = CustEMAIL;
            SqlParameter CustQQ1 = new SqlParameter("@CustQQ", SqlDbType.NVarChar); CustQQ1.Value = CustQQ;
            SqlParameter IDate1 = new SqlParameter("@IDate", SqlDbType.DateTime); IDate1.Value = IDate;
            SqlParameter BZ1 = new SqlParameter("@BZ", SqlDbType.NVarChar);SqlParameter LinkMan1 = new SqlParameter("@LinkMan", SqlDbType.NVarChar);
            LinkMan1.Value = linkMan;
            SqlParameter linkManPhone1 = new SqlParameter("@LinkManPhone", SqlDbType.NVarChar); linkManPhone1.Value = linkManPhone; 
            BZ1.Value = BZ;
            SqlParameter sales1 = new SqlParameter("@Sales", SqlDbType.Int);  sales1.Value = sales;
            SqlParameter city1 = new SqlParameter("@City", SqlDbType.NVarChar); city1.Value = city;
           // Parameters bind by name, so their order here need not follow the column list in
           // InsertSQL. Each @name in the SQL still needs a matching parameter.
           object o= SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, InsertSQL,CustName1,CustIndustry1,CustSourse1,
               CustClass1,CustGrade1,CustPhone1, CustUrl1, CustAddress1, CustEMAIL1, CustQQ1,CustWW1,IDate1,LinkMan1,linkManPhone1,sales1,city1, BZ1);
           AdminLog.Push("客户信息 -录入客户信息");
           return o;         
        }
        /// <summary>
        /// Overwrites every listed column of the row whose CID matches, so callers must pass
        /// current values for fields they do not mean to change. Returns true and logs only when at
        /// least one row was affected. A CID that matches no row gives false and no log entry.
        /// </summary>
        public bool Update(object CustName, object CustIndustry, object CustSourse,object CustGrade, object CustClass, object CustPhone, object CustUrl, 
            object CustAddress, object CustEMAIL, object CustQQ, object BZ,object CustWW,object IDate,object linkMan,object linkManPhone,object sales,object city, object CID)
        {

            string UpdateSQL = " UPDATE [J1_Customer] SET [CustName] = @CustName,[CustIndustry] = @CustIndustry,[CustWW]=@CustWW,[CustSourse]=@CustSourse,[CustGrade]=@CustGrade,[CustClass]=@CustClass, [CustPhone] = @CustPhone, [CustUrl] = @CustUrl, [CustAddress] = @CustAddress, [CustEMAIL] = @CustEMAIL, [CustQQ] = @CustQQ,[IDate]=@IDate,[LinkMan]=@LinkMan,[linkManPhone]=@linkManPhone,[Sales]=@Sales,[City]=@City, [BZ] = @BZ WHERE [CID] = @CID";
            SqlParameter CustName1 = new SqlParameter("@CustName", SqlDbType.NVarChar); CustName1.Value = CustName;
            SqlParameter CustSourse1 = new SqlParameter("@CustSourse", SqlDbType.Int); CustSourse1.Value = CustSourse;
            SqlParameter CustClass1 = new SqlParameter("@CustClass", SqlDbType.Int); CustClass1.Value = CustClass;
            SqlParameter CustGrade1 = new SqlParameter("@CustGrade", SqlDbType.Int); CustGrade1.Value = CustGrade;
            SqlParameter CustIndustry1 = new SqlParameter("@CustIndustry", SqlDbType.Int); CustIndustry1.Value = CustIndustry;
            SqlParameter CustWW1 = new SqlParameter("@CustWW", SqlDbType.NVarChar); CustWW1.Value = CustWW;
            SqlParameter CustPhone1 = new SqlParameter("@CustPhone", SqlDbType.NVarChar); CustPhone1.Value = CustPhone;
            SqlParameter CustUrl1 = new SqlParameter("@CustUrl", SqlDbType.NVarChar); CustUrl1.Value = CustUrl;
            SqlParameter CustAddress1 = new SqlParameter("@CustAddress", SqlDbType.NVarChar); CustAddress1.Value = CustAddress;
            SqlParameter CustEMAIL1 = new SqlParameter("@CustEMAIL", SqlDbType.NVarChar); CustEMAIL1.Value = CustEMAIL;
            SqlParameter CustQQ1 = new SqlParameter("@CustQQ", SqlDbType.NVarChar); CustQQ1.Value = CustQQ;
            SqlParameter BZ1 = new SqlParameter("@BZ", SqlDbType.NVarChar); BZ1.Value = BZ;
            SqlParameter IDate1 = new SqlParameter("@IDate", SqlDbType.DateTime); IDate1.Value = IDate;
            SqlParameter CID1 = new SqlParameter("@CID", SqlDbType.Int); CID1.Value = CID;
            SqlParameter LinkMan1 = new SqlParameter("@LinkMan", SqlDbType.NVarChar);LinkMan1.Value=linkMan;
            SqlParameter linkManPhone1 = new SqlParameter("@LinkManPhone", SqlDbType.NVarChar); linkManPhone1.Value = linkManPhone;
            SqlParameter sales1 = new SqlParameter("@Sales", SqlDbType.Int); sales1.Value = sales;
            SqlParameter city1 = new SqlParameter("@City", SqlDbType.NVarChar);  city1.Value = city;
            int i = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, UpdateSQL, CustName1, CustIndustry1, CustSourse1, CustClass1, CustGrade1, CustPhone1, CustUrl1, CustAddress1, CustEMAIL1, CustQQ1, BZ1, CustWW1,IDate1,LinkMan1,linkManPhone1,sales1,city1,CID1);                                               
            if (i > 0)
            {
                AdminLog.Push("客户信息 -编辑客户信息");
                return true;   
            }else{
                return false;
            }
        }
        //查询要修改的数据
        public DataRow SelectUpdate(object id)
        {
            // Selects the same 17 columns that Update writes, leaving out CID itself. Returns the
            // first row when found and null when no customer has that id, so callers must check
            // for null before reading fields.
            string strSQL = "SELECT [CustName],[CustIndustry],[CustSourse],[CustGrade],[CustClass],[CustPhone], [CustUrl], [CustAddress], [CustEMAIL], [CustQQ],[CustWW],[IDate],[LinkMan],[LinkManPhone],[Sales],[City],  [BZ] FROM [J1_Customer]where [CID]=@ID";
            SqlParameter Id = new SqlParameter("@ID", SqlDbType.Int); Id.Value = id;
            DataTable dt = SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSQL, Id);
            if (dt.Rows.Count > 0)
            {

                return dt.Rows[0];
            }
            return null;               

        }
        public DataTable Select()
        {
            return null;  
        }
        /// <summary>
        /// Returns one page of the joined customer list, newest CID first, with lookup ids replaced
        /// by their Type names and Sales by the employee Name. Left outer joins keep customers
        /// whose lookup ids match nothing, showing null in those columns. The where text replaces
        /// {0} verbatim, so it must be empty or begin with WHERE and refer to columns through the
        /// aliases in the FROM clause. Its parameters travel to SqlHelper.PageData together with
        /// the pager.
        /// </summary>
        public DataTable SelectAll(AspNetPager pager, string where, params SqlParameter[] paramenters)
        {
            string sql = " SELECT Cust.[CID], J1_CustomerIndustry.[Type] as [CustIndustry],[CustWW],[CustName],CustSourse.[Type] as [CustSourse],J1_CustomerGrade.[Type] as [CustGrade],J1_CustomerClass.[Type] as [CustClass],"
            + " [CustPhone], [CustUrl], [CustAddress], [CustEMAIL], [CustQQ],[IDate],[LinkMan],[LinkManPhone],J1_Employee.[Name] as Sales,[City], [BZ]" +
                " FROM "
                + "((("
                + "([J1_Customer] as Cust left outer join J1_CustomerSourse as CustSourse on  Cust.CustSourse =CustSourse.CID)"
              + " left outer join J1_CustomerClass on Cust.CustClass= J1_CustomerClass.CID)"
          + " left outer join J1_CustomerGrade on Cust.CustGrade=J1_CustomerGrade.cid)"
           + " left outer join J1_CustomerIndustry  on J1_CustomerIndustry.cid = Cust.CustIndustry)"
           + " left outer join J1_Employee on Cust.Sales = J1_Employee.EID"
                              + "  {0} Order by Cust.[CID] desc";
            // The view is logged before the query runs, so a query that then fails still leaves a
            // log entry.
            AdminLog.Push("客户信息 -查看客户信息");
            return SqlHelper.PageData(SqlHelper.conn, CommandType.Text, string.Format(sql, where), pager, paramenters);

        }
        //该方法已过时，请用SelectCount(string whereClauses,params SqlParameter[] paramenters)方法替换。
        public int SelectCountOld(string where, params SqlParameter[] paramenters)
        {
            // Counts J1_Customer alone, without the joins, so a where clause written for SelectAll
            // or PageInfo that names joined tables or the Cust alias will not work here.
            string strSQl = "Select Count(*) From J1_Customer {0}";
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, string.Format(strSQl, where), paramenters));
        }//删除指定的公司资料
        /// <summary>
        /// Deletes every customer whose CID appears in the comma-separated value after ToIdList
        /// keeps only the integer entries. If none survive, the statement reads IN(NULL), deletes
        /// nothing and returns false with no log entry. True means at least one row was removed.
        /// </summary>
        public bool DeleteIn(object CID)
        {
            string strSQL = " DELETE FROM [J1_Customer] WHERE CID in({0})";
            int i = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, string.Format(strSQL, ToIdList(CID)));
            if (i > 0)
            {
                AdminLog.Push("客户信息 -删除客户信息");
                return true;
            }
            else
            {
                return false;
            }


        }
        //是否存在项目
        public bool isExistInner(string cid)
        {
            // Reports whether any J1_Project row has a CustID in the given list. The list is
            // filtered by ToIdList as for deletes, so an input with no integer ids yields false.
            string sql = "Select Count(*) From J1_Project where CustID in({0})";
            int result = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, string.Format(sql, ToIdList(cid))));
            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public DataTable Fill()
        {
            // Returns id and name pairs for every customer, sorted by name.
            string strSQL = "Select CID,CustName From [J1_Customer] Order by CustName ";
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSQL);
        }

        //插入带返回标识
        public object InsertReturnID(object CustName, object CustPhone, object CustUrl, object CustAddress, object CustEMAIL, object CustQQ, object BZ, SqlTransaction tran)
        {


            // Runs on the caller's transaction, so the row and its returned identity persist only
            // if the caller commits. Only seven columns are written, so lookup ids, dates,
            // contacts, sales and city take whatever the table supplies. No AdminLog entry is
            // pushed here.
            string InsertSQL = " INSERT INTO [J1_Customer] ([CustName], [CustPhone], [CustUrl], [CustAddress], [CustEMAIL], [CustQQ], [BZ]) VALUES (@CustName, @CustPhone, @CustUrl, @CustAddress, @CustEMAIL, @CustQQ, @BZ) SELECT SCOPE_IDENTITY() as ID;";
            SqlParameter CustName1 = new SqlParameter("@CustName", SqlDbType.NVarChar); CustName1.Value = CustName;
            SqlParameter CustPhone1 = new SqlParameter("@CustPhone", SqlDbType.NVarChar); CustPhone1.Value = CustPhone;
            SqlParameter CustUrl1 = new SqlParameter("@CustUrl", SqlDbType.NVarChar); CustUrl1.Value = CustUrl;
            SqlParameter CustAddress1 = new SqlParameter("@CustAddress", SqlDbType.NVarChar); CustAddress1.Value = CustAddress;
            SqlParameter CustEMAIL1 = new SqlParameter("@CustEMAIL", SqlDbType.NVarChar); CustEMAIL1.Value = CustEMAIL;
            SqlParameter CustQQ1 = new SqlParameter("@CustQQ", SqlDbType.NVarChar); CustQQ1.Value = CustQQ;
            SqlParameter BZ1 = new SqlParameter("@BZ", SqlDbType.NVarChar); BZ1.Value = BZ;
            return SqlHelper.ExecuteScalar(tran, CommandType.Text, InsertSQL, CustName1, CustPhone1, CustUrl1, CustAddress1, CustEMAIL1, CustQQ1, BZ1);
        }

        //根据查询的列名或者客户名，自动补全
        public DataTable autoComplete(string queryClass, string keywords)
        {
            string sql = "";
            SqlParameter keyword = new SqlParameter("@value", SqlDbType.NVarChar);
            // queryClass "1" searches CustQQ and "2" searches CustWW by prefix, while any other
            // value, null included, searches CustName by substring. For example, keywords "12"
            // becomes "12%" for QQ but "%12%" for names. At most 15 distinct values of the
            // searched column come back.
            switch (queryClass)
            {
                case "1":
                    sql = "Select distinct top 15  CustQQ From J1_Customer where CustQQ like @value ";
                    keyword.Value = "" + keywords + "%";
                    break;
                case "2":
                    sql = "Select distinct top 15  CustWW From J1_Customer where CustWW like @value ";
                    keyword.Value = "" + keywords + "%";
                    break;

                default:
                    sql = "Select distinct top 15  CustName From J1_Customer where CustName like @value ";
                    keyword.Value = "%" + keywords + "%";
                    break;
            
            }
            
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, sql, keyword);


        }
        public DataTable SelectCustClass()
        {
            // Lists only the customer classes used by at least one customer, not every row of
            // J1_CustomerClass.
            string strsql = "Select [CID],[Type] From J1_CustomerClass where CID in(Select distinct CustClass From J1_Customer)";
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strsql);
           
        }
        public bool isExistCustName(object custname)
        {
            // Exact-match check on CustName: true when one or more customers already carry the
            // name.
            string sql = "Select Count(*) From J1_Customer where CustName=@CustName";
            SqlParameter paracustname = new SqlParameter("@CustName", SqlDbType.NVarChar); paracustname.Value = custname;
            int count = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, sql, paracustname));
            if (count > 0)
            {
                return true;
            }
            else
                return false;
     }
        public bool isExistCustQQ(object custqq)
        {
            // Same exact-match count as isExistCustName, applied to CustQQ.
            string sql = "Select Count(*) From J1_Customer where CustQQ=@CustQQ";
            SqlParameter paraCustQQ = new SqlParameter("@CustQQ", SqlDbType.NVarChar); paraCustQQ.Value = custqq;
            int count = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, sql, paraCustQQ));
            if (count > 0)
            {
                return true;
            }
            else
                return false;
        }

     #region 根据当前页，获取指定页的内容 （迭代方法）
	   /// <summary>
	   /// 根据当前页，获取指定页的内容 （迭代方法）
	   /// </summary>
	    public DataTable PageInfo(int pageindex, int pageSize)
	    {
	        // Counts all customers with no filter, so this overload pages the whole table.
	        int c = SelectCount();
	        return PageInfo(c, pageindex, pageSize, "", null);
	    }

        /// <summary>
        /// 根据当前页，获取指定页的内容 （迭代方法）
        /// </summary>
        public DataTable PageInfo(int pageindex, int pageSize,int querycount)
        {
            
            // Takes the total from the caller instead of querying it, so the count must match the
            // unfiltered table for the last-page size to come out right.
            return PageInfo(querycount, pageindex, pageSize, "", null);
        }
		/// <summary>
        /// 根据当前页，获取指定页的内容 （迭代方法）
        /// </summary>
        public DataTable PageInfo(int pageindex, int pageSize, string whereClauses, SqlParameter[] paramenters)
        {
            // The count uses the same joins and where text as the page query, so both see the same
            // set of rows.
            int c = SelectCount(whereClauses, paramenters);
            return PageInfo(c, pageindex, pageSize, whereClauses, paramenters);
                 }
		/// <summary>
        /// 根据当前页，获取指定页的内容 （迭代方法）
        /// </summary>
        public DataTable PageInfo(int queryCount, int pageindex, int pageSize, string whereClauses, SqlParameter[] paramenters)
        {
            // pageindex counts from 1, and size ends up as the number of rows on the requested
            // page. With queryCount 23 and pageSize 10, page 2 gives tempCount 20 and size 10, and
            // page 3 gives tempCount 30 and size 10 - 7 = 3. Page 4 gives size -7, which returns
            // an empty DataTable with no columns instead of querying.
            int count = queryCount;
            int size = pageSize;
            int tempCount = pageSize * pageindex;
            if (count < tempCount)
            {
                size -= (tempCount - count);
            }
            if (size > 0)
            {
                // The inner query takes the first pageSize*pageindex rows by ascending CID, and
                // the outer query keeps the last size of them by sorting descending. For page 3
                // above, that is inner TOP 30 (all 23 rows) and outer TOP 3, the three highest
                // CIDs. Pages therefore advance from the lowest CID, but rows within a page come
                // back in descending order.
                string strSQL = "Select Top {0} * From  (Select Top {1} {2} FROM {3} {4} {5} ) AS T {6}";
                // IDate is converted with style 23 to a yyyy-mm-dd string. BZ is not selected
                // here, unlike in SelectAll.
                string q = "Cust.[CID], J1_CustomerIndustry.[Type] as [CustIndustry],[CustWW],[CustName],CustSourse.[Type] as [CustSourse],J1_CustomerGrade.[Type] as [CustGrade],J1_CustomerClass.[Type] as [CustClass],"
            + " [CustPhone], [CustUrl], [CustAddress], [CustEMAIL], [CustQQ],CONVERT(varchar(20),[IDate], 23) as IDate,[LinkMan],[LinkManPhone],J1_Employee.[Name] as Sales,[City]" ;
                string t = "((("
                      + "([J1_Customer] as Cust left outer join J1_CustomerSourse as CustSourse on  Cust.CustSourse =CustSourse.CID)"
                    + " left outer join J1_CustomerClass on Cust.CustClass= J1_CustomerClass.CID)"
                + " left outer join J1_CustomerGrade on Cust.CustGrade=J1_CustomerGrade.cid)"
                 + " left outer join J1_CustomerIndustry  on J1_CustomerIndustry.cid = Cust.CustIndustry)"
                 + " left outer join J1_Employee on Cust.Sales = J1_Employee.EID ";

                // whereClauses sits between the joins and the inner ORDER BY, so it must be empty
                // or start with WHERE and use the join aliases. The outer ORDER BY names plain CID
                // because only the derived table T is visible there.
                string w = whereClauses;
                string orderByASC = "Order by Cust.[CID]";
                string orderByDESC = "Order by CID desc";

                
                strSQL = string.Format(strSQL, size, pageSize * pageindex, q, t, w, orderByASC, orderByDESC);
                return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSQL, paramenters);
            }
            else
            {
                return new DataTable();
            }
        }

      /// <summary>
		/// 统计总数
		/// </summary>
        public int SelectCount()
        {
            // Counts every customer row directly, with no filter and no joins.
            string strSQL = "Select Count(*) From J1_Customer ";

            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSQL));
        }
	
		/// <summary>
        /// 查询单据的条数
        /// </summary>
        public int SelectCount(string whereClauses, SqlParameter[] paramenters)
        {
            // Builds the same FROM clause as the five-argument PageInfo, so a where clause valid
            // there is valid here and the count matches the rows being paged.
            string strSQL = "Select Count(*) From {0} {1}";
            
             string t=  "((("
                      + "([J1_Customer] as Cust left outer join J1_CustomerSourse as CustSourse on  Cust.CustSourse =CustSourse.CID)"
                    + " left outer join J1_CustomerClass on Cust.CustClass= J1_CustomerClass.CID)"
                + " left outer join J1_CustomerGrade on Cust.CustGrade=J1_CustomerGrade.cid)"
                 + " left outer join J1_CustomerIndustry  on J1_CustomerIndustry.cid = Cust.CustIndustry)"
                 + " left outer join J1_Employee on Cust.Sales = J1_Employee.EID ";
            string w=whereClauses;
            strSQL = string.Format(strSQL,t,w);
            
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, strSQL, paramenters));
        }
        #endregion
		/// <summary>
      /// 删除选中的项
      /// </summary>
        public int Delete(string idlist)
        {
            // Filters ids the same way as DeleteIn but returns the number of rows deleted, 0 when
            // no id survives ToIdList, and pushes no log entry.
            string strSQL = " DELETE FROM [J1_Customer] WHERE CID in({0})";
            int i = SqlHelper.ExecuteNonQuery(SqlHelper.conn,CommandType.Text,string.Format( strSQL,ToIdList(idlist)));
            return i;
        }

        //把以逗号分隔的编号整理为只含整数的列表
        internal static string ToIdList(object ids)
        {
            // Splits on commas, trims whitespace and then single quotes from each piece, and keeps
            // only pieces that parse as int, re-formatted by ToString. For example, "3, '07',x,-2"
            // gives "3,7,-2". Null or an input with no valid number gives "NULL", so IN(NULL)
            // matches no row instead of leaving an empty IN list that would not parse.
            List<string> list = new List<string>();
            foreach (string s in Convert.ToString(ids).Split(','))
            {
                int id;
                if (int.TryParse(s.Trim().Trim('\''), out id))
                {
                    list.Add(id.ToString());
                }
            }
            return list.Count > 0 ? string.Join(",", list) : "NULL";
        }



    }
}

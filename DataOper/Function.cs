/*
 * Stores a project's functional requirements together with the attachments, code packages and
 * progress entries of each; FID in the child tables refers to J1_FunctionDemand.CID. Requirement
 * and attachment inserts run on a transaction the caller passes in, so a requirement and its files
 * can be written together, and those two push no AdminLog entry. The direct-connection changes
 * push one after success. A progress of 100 or more also sets the requirement's Complete flag, and
 * the requirement list shows each one's latest progress.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataOper
{
    /// <summary>
    /// 项目功能需求（J1_FunctionDemand）
    /// </summary>
    public class FunctionDemand
    {
        //在调用方的事务中录入需求，返回新编号
        public object Insert(object PID, object Content, object IDate, object Beizhu, SqlTransaction tran)
        {
            // The batch ends with SELECT SCOPE_IDENTITY(), so the scalar read back is the new CID,
            // usable as FID for FunctionAccessory.Insert on the same transaction. SQL Server types
            // this value as numeric, not int.
            string strSql = "INSERT INTO [J1_FunctionDemand] ([PID],[Content],[IDate],[Beizhu]) VALUES (@PID,@Content,@IDate,@Beizhu) SELECT SCOPE_IDENTITY() as ID;";
            SqlParameter pidParameter = new SqlParameter("@PID", SqlDbType.Int); pidParameter.Value = PID;
            SqlParameter contentParameter = new SqlParameter("@Content", SqlDbType.NVarChar); contentParameter.Value = Content;
            SqlParameter dateParameter = new SqlParameter("@IDate", SqlDbType.DateTime); dateParameter.Value = ValueHelper.DateOrNow(IDate);
            SqlParameter beizhuParameter = new SqlParameter("@Beizhu", SqlDbType.NVarChar); beizhuParameter.Value = Beizhu;
            // No AdminLog entry is pushed here, unlike Update.
            return SqlHelper.ExecuteScalar(tran, CommandType.Text, strSql, pidParameter, contentParameter, dateParameter, beizhuParameter);
        }

        public bool Update(object Content, object Beizhu, object CID)
        {
            // Only Content and Beizhu change; PID, IDate and Complete keep their stored values.
            string strSql = "UPDATE [J1_FunctionDemand] SET [Content]=@Content,[Beizhu]=@Beizhu WHERE [CID]=@CID";
            SqlParameter contentParameter = new SqlParameter("@Content", SqlDbType.NVarChar); contentParameter.Value = Content;
            SqlParameter beizhuParameter = new SqlParameter("@Beizhu", SqlDbType.NVarChar); beizhuParameter.Value = Beizhu;
            SqlParameter cidParameter = new SqlParameter("@CID", SqlDbType.Int); cidParameter.Value = CID;
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, contentParameter, beizhuParameter, cidParameter) > 0)
            {
                AdminLog.Push("项目信息 -编辑功能需求");
                return true;
            }
            return false;
        }

        //一条需求
        public DataRow SelectRow(object CID)
        {
            // Returns null when no row has that CID; Complete is included so the caller can see
            // whether a full progress was recorded.
            string strSql = "Select [CID],[PID],[Content],[IDate],[Beizhu],[Complete] From [J1_FunctionDemand] where [CID]=@CID";
            SqlParameter cidParameter = new SqlParameter("@CID", SqlDbType.Int); cidParameter.Value = CID;
            DataTable dt = SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, cidParameter);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        //某项目的需求列表：CID, PID, Beizhu（标题）, IDate, Complete, Progress（最近一次进度，没有为0）
        public DataTable SelectProjectFunction(object PID)
        {
            // The latest progress is picked by highest progress CID, not by IDate. Rows CID 5 with
            // 30 and CID 9 with 60 give 60, even if CID 5 has a later date. A requirement with no
            // progress rows gets 0 through isnull.
            string strSql = "Select FD.[CID],FD.[PID],FD.[Beizhu],FD.[IDate],FD.[Complete],"
                + "isnull((Select Progress From J1_FunctionProgress where CID = (Select max(CID) From J1_FunctionProgress where FID = FD.CID)),0) as Progress"
                + " From [J1_FunctionDemand] as FD where FD.[PID]=@PID Order by FD.[CID]";
            SqlParameter pidParameter = new SqlParameter("@PID", SqlDbType.Int); pidParameter.Value = PID;
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, pidParameter);
        }
    }

    /// <summary>
    /// 需求附件（J1_FunctionAccessory，文件在 ~/ProjectAccessory/）
    /// </summary>
    public class FunctionAccessory
    {
        //在调用方的事务中录入：FileName 为上传时的文件名，SaveFileName 为 ~/ProjectAccessory/ 下的文件名
        public bool Insert(object FID, object FileName, object SaveFileName, SqlTransaction tran)
        {
            string strSql = "INSERT INTO [J1_FunctionAccessory] ([FID],[FileName],[SaveFileName]) VALUES (@FID,@FileName,@SaveFileName)";
            SqlParameter fidParameter = new SqlParameter("@FID", SqlDbType.Int); fidParameter.Value = FID;
            SqlParameter fileNameParameter = new SqlParameter("@FileName", SqlDbType.NVarChar); fileNameParameter.Value = FileName;
            SqlParameter saveFileNameParameter = new SqlParameter("@SaveFileName", SqlDbType.NVarChar); saveFileNameParameter.Value = SaveFileName;
            // Returns whether a row was inserted; no AdminLog entry, since the call runs on the
            // caller's transaction.
            return SqlHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, fidParameter, fileNameParameter, saveFileNameParameter) > 0;
        }

        //需求的附件
        public DataTable SelectDemandAccessory(object FID)
        {
            // Ordered by CID, so attachments come back in insert order.
            string strSql = "Select [CID],[FID],[FileName],[SaveFileName] From [J1_FunctionAccessory] where [FID]=@FID Order by [CID]";
            SqlParameter fidParameter = new SqlParameter("@FID", SqlDbType.Int); fidParameter.Value = FID;
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, fidParameter);
        }
    }

    /// <summary>
    /// 需求的代码包（J1_FunctionCode，文件在 ~/ProjectCode/）
    /// </summary>
    public class FunctionCode
    {
        public bool Insert(object FID, object FileName, object Beizhu, object IDate)
        {
            string strSql = "INSERT INTO [J1_FunctionCode] ([FID],[FileName],[Beizhu],[IDate]) VALUES (@FID,@FileName,@Beizhu,@IDate)";
            SqlParameter fidParameter = new SqlParameter("@FID", SqlDbType.Int); fidParameter.Value = FID;
            SqlParameter fileNameParameter = new SqlParameter("@FileName", SqlDbType.NVarChar); fileNameParameter.Value = FileName;
            SqlParameter beizhuParameter = new SqlParameter("@Beizhu", SqlDbType.NVarChar); beizhuParameter.Value = Beizhu;
            SqlParameter dateParameter = new SqlParameter("@IDate", SqlDbType.DateTime); dateParameter.Value = ValueHelper.DateOrNow(IDate);
            // The AdminLog entry is pushed only after the insert reports a row.
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, fidParameter, fileNameParameter, beizhuParameter, dateParameter) > 0)
            {
                AdminLog.Push("项目开发 -上传代码");
                return true;
            }
            return false;
        }

        //替换代码包文件
        public bool UpdateFile(object FileName, object CID)
        {
            // Replacing the file also stamps IDate with DateTime.Now, the application's local
            // clock; FID and Beizhu stay unchanged.
            string strSql = "UPDATE [J1_FunctionCode] SET [FileName]=@FileName,[IDate]=@IDate WHERE [CID]=@CID";
            SqlParameter fileNameParameter = new SqlParameter("@FileName", SqlDbType.NVarChar); fileNameParameter.Value = FileName;
            SqlParameter dateParameter = new SqlParameter("@IDate", SqlDbType.DateTime); dateParameter.Value = DateTime.Now;
            SqlParameter cidParameter = new SqlParameter("@CID", SqlDbType.Int); cidParameter.Value = CID;
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, fileNameParameter, dateParameter, cidParameter) > 0)
            {
                AdminLog.Push("项目信息 -替换代码文件");
                return true;
            }
            return false;
        }

        public DataTable SelectFunctionCode(object FID)
        {
            // Newest first by CID, so the latest package heads the list.
            string strSql = "Select [CID],[FID],[FileName],[Beizhu],[IDate] From [J1_FunctionCode] where [FID]=@FID Order by [CID] desc";
            SqlParameter fidParameter = new SqlParameter("@FID", SqlDbType.Int); fidParameter.Value = FID;
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, fidParameter);
        }

        public bool DeleteIn(string ids)
        {
            string strSql = "DELETE FROM [J1_FunctionCode] WHERE [CID] in({0})";
            // Only table rows are deleted; this method does not touch files under ~/ProjectCode/.
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, string.Format(strSql, Customer.ToIdList(ids))) > 0)
            {
                AdminLog.Push("项目信息 -删除代码文件");
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 需求的开发进度（J1_FunctionProgress）
    /// </summary>
    public class FunctionProgress
    {
        //录入进度；进度为100时该需求完成（J1_FunctionDemand.Complete=1）
        public bool Insert(object FID, object IDate, int Progress)
        {
            string strSql = "INSERT INTO [J1_FunctionProgress] ([FID],[IDate],[Progress]) VALUES (@FID,@IDate,@Progress)";
            SqlParameter fidParameter = new SqlParameter("@FID", SqlDbType.Int); fidParameter.Value = FID;
            SqlParameter dateParameter = new SqlParameter("@IDate", SqlDbType.DateTime); dateParameter.Value = ValueHelper.DateOrNow(IDate);
            SqlParameter progressParameter = new SqlParameter("@Progress", SqlDbType.Int); progressParameter.Value = Progress;
            // If the insert affects no row, false is returned and the requirement's Complete flag
            // is left alone.
            if (SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, fidParameter, dateParameter, progressParameter) == 0)
            {
                return false;
            }
            // Example: 100 or 120 marks the requirement complete, 99 does not. Complete is only
            // ever set to 1 here, so a later lower progress does not clear it.
            if (Progress >= 100)
            {
                SqlParameter cidParameter = new SqlParameter("@CID", SqlDbType.Int); cidParameter.Value = FID;
                // The completion update is a separate command after the insert, not in one
                // transaction, and its row count is ignored; the method still logs and returns
                // true.
                SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, "UPDATE [J1_FunctionDemand] SET [Complete]=1 WHERE [CID]=@CID", cidParameter);
            }
            AdminLog.Push("项目开发 -录入开发进度");
            return true;
        }

        public DataTable SelectFunctionProgress(object FID)
        {
            // Newest first by CID, the same ordering SelectProjectFunction uses to pick the
            // current progress.
            string strSql = "Select [CID],[FID],[IDate],[Progress] From [J1_FunctionProgress] where [FID]=@FID Order by [CID] desc";
            SqlParameter fidParameter = new SqlParameter("@FID", SqlDbType.Int); fidParameter.Value = FID;
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, fidParameter);
        }
    }
}

/*
 * Stores, reads and purges per-user alert suppressions in J1_NotAlert. Insert normalizes a
 * comma-separated id list with Project.ToIdList and saves it with an end date. SelectNotAlert
 * joins the lists of the rows still in force for one alert type. DeleteOldItem removes the user's
 * rows whose end date has passed. A row counts as active only while its EndDate is later than
 * today, so for one user the select and the delete divide the dated rows between them with no
 * overlap.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DataOper
{
    /// <summary>
    /// 不再提醒的项目（J1_NotAlert）：某用户在某日期之前不再看到的提醒编号
    /// </summary>
    public class NotAlert
    {
        /// <summary>
        /// Casts the enum to its int value and defers to the integer overload, so both overloads
        /// store the same AlertType.
        /// </summary>
        public bool Insert(NotAlertType type, string user, string ids, object endDate)
        {
            return Insert((int)type, user, ids, endDate);
        }

        /// <summary>
        /// 记录不再提醒的编号（逗号分隔），到 endDate 为止
        /// </summary>
        public bool Insert(int type, string user, string ids, object endDate)
        {
            // An id list that normalizes to an empty string is rejected with false before any
            // database call.
            string list = Project.ToIdList(ids);
            if (list.Length == 0)
            {
                return false;
            }
            DateTime date;
            // endDate is turned into text and then parsed, so a DateTime or a date string passes
            // the same check, while null or unparsable text returns false.
            if (!DateTime.TryParse(Convert.ToString(endDate), out date))
            {
                return false;
            }
            string strSql = "INSERT INTO [J1_NotAlert] ([AlertType],[UserName],[AlertID],[EndDate]) VALUES (@AlertType,@UserName,@AlertID,@EndDate)";
            SqlParameter typeParameter = new SqlParameter("@AlertType", SqlDbType.Int); typeParameter.Value = type;
            SqlParameter userParameter = new SqlParameter("@UserName", SqlDbType.NVarChar); userParameter.Value = user;
            SqlParameter idParameter = new SqlParameter("@AlertID", SqlDbType.NVarChar); idParameter.Value = list;
            // Only the date part is stored. With the EndDate > today filter in SelectNotAlert, an
            // end date of the 10th keeps the alert hidden through the 9th and shows it again on
            // the 10th.
            SqlParameter dateParameter = new SqlParameter("@EndDate", SqlDbType.DateTime); dateParameter.Value = date.Date;
            int i = SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, typeParameter, userParameter, idParameter, dateParameter);
            // The log entry is written only when a row was actually inserted.
            if (i > 0)
            {
                AdminLog.Push("提醒 -设置不再提醒");
                return true;
            }
            return false;
        }

        /// <summary>
        /// 该用户当前不提醒的编号，逗号分隔的整数列表（没有时为空串）
        /// </summary>
        public string SelectNotAlert(int type, string user)
        {
            string strSql = "Select [AlertID] From [J1_NotAlert] where [AlertType]=@AlertType And [UserName]=@UserName And [EndDate] > @Today";
            SqlParameter typeParameter = new SqlParameter("@AlertType", SqlDbType.Int); typeParameter.Value = type;
            SqlParameter userParameter = new SqlParameter("@UserName", SqlDbType.NVarChar); userParameter.Value = user;
            SqlParameter todayParameter = new SqlParameter("@Today", SqlDbType.DateTime); todayParameter.Value = DateTime.Today;
            DataTable dt = SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql, typeParameter, userParameter, todayParameter);
            List<string> list = new List<string>();
            // Each row carries its own id list, which is normalized again; empty ones are dropped
            // so the join adds no stray commas. For example, rows normalizing to "1,2" and "5"
            // give "1,2,5", and ids repeated across rows are not merged.
            foreach (DataRow row in dt.Rows)
            {
                string ids = Project.ToIdList(Convert.ToString(row[0]));
                if (ids.Length > 0)
                {
                    list.Add(ids);
                }
            }
            // With no active rows this returns the empty string, not null.
            return string.Join(",", list);
        }

        /// <summary>
        /// 删除该用户已过期的记录
        /// </summary>
        public int DeleteOldItem(string user)
        {
            // Uses <= today, the complement of SelectNotAlert's filter. AlertType is ignored, so
            // expired rows of every type for this user are removed, and the number deleted is
            // returned.
            string strSql = "DELETE FROM [J1_NotAlert] WHERE [UserName]=@UserName And [EndDate] <= @Today";
            SqlParameter userParameter = new SqlParameter("@UserName", SqlDbType.NVarChar); userParameter.Value = user;
            SqlParameter todayParameter = new SqlParameter("@Today", SqlDbType.DateTime); todayParameter.Value = DateTime.Today;
            return SqlHelper.ExecuteNonQuery(SqlHelper.conn, CommandType.Text, strSql, userParameter, todayParameter);
        }
    }
}

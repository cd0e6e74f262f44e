/*
 * Helpers for ASP.NET Web Forms pages and an admin log table. Oper writes script into the response
 * to alert, redirect, reload or go back. It also binds DataTables to list controls, joins
 * conditions into a WHERE clause, collects checked row keys into comma lists, hashes passwords,
 * exports DataSets as HTML tables served as .xls, and saves uploads after size and extension
 * checks. AdminLog's Push overloads chain, each filling one missing argument from the current
 * request before the four-argument form runs a parameterized INSERT; its queries read the rows
 * back through SqlHelper. Several Oper methods call Response.End, so no caller code after them
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using Jayrock.Json.Conversion;
using Jayrock.Json;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.UI;
using System.IO;

namespace DataOper
{
    #region "消息处理类"

    /// <summary>
    /// 系统内所有的的消息处理类
    /// </summary>
    public class Oper
    {
        /// <summary>
        /// 系统消息框
        /// </summary>
        /// <param name="page"></param>
        /// <param name="message"></param>
        public static void MessagePop(System.Web.UI.Page page, string message)
        {
            // Registered under the page type and the fixed key "a"; the last argument makes
            // ASP.NET add the script tags. A second call with the same type and key in one request
            // is ignored, so only the first message of a request is shown.
            page.ClientScript.RegisterStartupScript(page.GetType(), "a", "alert('" + message + "');", true);
        }


        //返回上一页
        public static void BackPage(System.Web.UI.Page page)
        {
            // Writes the script straight into the response, then ends it, so the rest of the page
            // lifecycle does not run and the browser steps back one history entry.
            page.Response.Write("<script>history.back();</script>");
            page.Response.End();
        }

        //退出系统
        public static void UserExit(System.Web.UI.Page page)
        {
            //清空Cookie
            HttpContext.Current.Response.Cookies["@UserName"].Value = "";
            // A past expiry date makes the browser drop the cookie; blanking the value first means
            // the response carries no stale name.
            HttpContext.Current.Response.Cookies["@UserName"].Expires = DateTime.Now.AddDays(-1);
            // Removes the forms authentication ticket, so later requests are no longer signed in.
            System.Web.Security.FormsAuthentication.SignOut();
            // Navigates window.top rather than window, so the whole browser window leaves, not
            // just the frame this page may be loaded in.
            HttpContext.Current.Response.Write("<script>window.top.location.href='Default.aspx';</script>");
            HttpContext.Current.Response.End();
        }


        /// <summary>
        /// 刷新当前页 并弹出消息
        /// </summary>
        /// <param name="page"></param>
        /// <param name="message"></param>
        /// <param name="param"></param>
        public static void Reload(System.Web.UI.Page page, string message = null, params string[] param)
        {
            // The alert text goes in double quotes and the URL in single quotes; the URL is
            // JavaScript-encoded below, so either quote style holds it.
            string scriptWithMessage = "<script>alert(\"{0}\");window.location.href='{1}';</script>";
            string scriptWithoutMessage = "<script>window.location.href=\"{0}\";</script>";
            // OriginalString keeps the current query string, so the reload keeps the page's
            // existing parameters.
            string returnUrl = page.Request.Url.OriginalString;
            if (param != null && param.Length > 0)
            {
                // With an existing query string every extra pair is joined with '&'. For example
                // "List.aspx?id=3" with {"p=2"} becomes "List.aspx?id=3&p=2", while "List.aspx"
                // with {"a=1","b=2"} becomes "List.aspx?a=1&b=2".
                if (page.Request.Url.OriginalString.IndexOf("?") != -1)
                {
                    for (int i = 0; i < param.Length; i++)
                    {
                        returnUrl += "&" + param[i];
                    }
                }
                else
                {
                    for (int i = 0; i < param.Length; i++)
                    {
                        if (i == 0)
                            returnUrl += "?" + param[i];
                        else
                            returnUrl += "&" + param[i];
                    }
                }
            }
            // Escapes quotes, backslashes and control characters so the URL cannot end the script
            // string it is placed in.
            returnUrl = HttpUtility.JavaScriptStringEncode(returnUrl);
            string returnScript;
            // Null, the default, and "" both pick the redirect-only script, so no empty alert
            // appears.
            if (string.IsNullOrEmpty(message))
            {
                returnScript = string.Format(scriptWithoutMessage, returnUrl);
            }
            else
            {
                returnScript = string.Format(scriptWithMessage, message, returnUrl);
            }
            page.Response.Write(returnScript);

            // Ends the response so only the script reaches the browser and nothing after this call
            // runs.
            page.Response.End();

        }


        //跳转页面 并弹出消息
        public static void Location(System.Web.UI.Page page, string url, string message, params string[] param)
        {
            string scriptWithMessage = "<script>alert(\"{0}\");window.location.href='{1}';</script>";
            string scriptWithoutMessage = "<script>window.location.href=\"{0}\";</script>";
            // Unlike Reload, the first pair always starts with '?', so url must have no query
            // string of its own when param is given. For example "Edit.aspx" with {"id=5","t=1"}
            // gives "Edit.aspx?id=5&t=1".
            if (param != null && param.Length > 0)
            {
                for (int i = 0; i < param.Length; i++)
                {
                    if (i == 0)
                        url += "?" + param[i];
                    else
                        url += "&" + param[i];
                }
            }

            string returnScript;
            // An empty or null message skips the alert and only redirects.
            if (string.IsNullOrEmpty(message))
            {

                returnScript = string.Format(scriptWithoutMessage, url);
            }
            else
            {
                returnScript = string.Format(scriptWithMessage, message, url);
            }

            page.Response.Write(returnScript);


            // Ends the response after the script, as Reload does.
            page.Response.End();
        }

        /// <summary>
        /// 绑定下拉框
        /// </summary>
        /// <param name="data">数据源  其中第一列为值，第二列为text</param>
        /// <param name="ddlist">下拉框</param>
        public static void FillDwList(System.Data.DataTable data, ListControl ddlist, bool isInsertSelect)
        {
            // Binding the DefaultView keeps any Sort or RowFilter already set on the table.
            DataView dv = data.DefaultView;

            // Caption falls back to ColumnName when unset, so column 0 supplies values and column
            // 1 supplies text; the table needs at least two columns.
            ddlist.DataValueField = dv.Table.Columns[0].Caption;
            ddlist.DataTextField = dv.Table.Columns[1].Caption;
            ddlist.DataSource = dv;
            ddlist.DataBind();
            // The placeholder is added after DataBind, so it is the last item. Setting Text to "0"
            // selects the first item whose value is "0", which is a data row instead if one has
            // that value.
            if (isInsertSelect)
            {
                ddlist.Items.Add(new ListItem("选择", "0"));
                ddlist.Text = "0";
            }
        }


        /// <summary>
        /// 绑定下拉框用于子页面
        /// </summary>
        /// <param name="data">数据源  其中第一列为值，第二列为text</param>
        /// <param name="sb">输出的option内容</param>
        public static void FillSBDWList(System.Data.DataTable data, StringBuilder sb)
        {
            // Starts with an empty-valued, preselected placeholder. The builder is only appended
            // to, so the caller owns it and any content already in it stays.
            sb.Append("<option value='' selected='selected'>选择</option> ");
            foreach (DataRow dr in data.Rows)
            {
                // Column 0 becomes the option value and column 1 its text; dr[0] is converted to
                // text by string concatenation.
                sb.AppendLine("<option value='" + dr[0] + "' >" + dr[1].ToString() + "</option>");
            }

        }


        /// <summary>
        /// java Script提示
        /// </summary>
        public static void ExeScript(System.Web.UI.Page page, string script)
        {
            // This overload adds no script tags, so the tags are written here and a ';' is
            // appended after the caller's script. The fixed key means only the first call per
            // request is registered.
            page.ClientScript.RegisterStartupScript(page.GetType(), "消息", " <script>" + script + ";</script>");
        }

        //页面输出alert
        public static void ResponseMessagePop(string message)
        {
            // Writes at the current point of the output and does not end the response, so the page
            // keeps rendering after the script.
            System.Web.HttpContext.Current.Response.Write("<script>alert('" + message + "');</script>");
        }


        /// <summary>
        /// sql语句处理，返回构造条件
        /// </summary>
        /// <param name="list">条件</param>
        /// <returns>Where查询条件之后的语句 </returns>
        public static string concatWhere(List<string> list)
        {
            // Example: {"a=1","b=2"} gives " Where a=1 AND b=2", and an empty list gives "".
            // Callers can therefore format the result straight into a "{0}" slot, as
            // AdminLog.Select does.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                if (i == 0)
                {
                    sb.Append(" Where ");
                }
                sb.Append(list[i]);
                if (i != list.Count - 1)
                {
                    sb.Append(" AND ");
                }

            }
            return sb.ToString();
        }

        /// <summary>
        /// 获取一系列字符ID
        /// </summary>
        /// <returns></returns>
        public static string DateTimeID()
        {
            // A 17-digit stamp down to the millisecond; two calls in the same millisecond return
            // the same value.
            return DateTime.Now.ToString("yyyyMMddHHmmssfff");
        }



        /// <summary>
        /// 表ID加密
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string CodeID(int id)
        {
            // Appends the 8-digit yyMMddhh stamp to the decimal id, parses the digits as an Int64
            // and writes that in lower-case hex. The longest int id plus 8 digits stays within
            // long range, but a negative id gives a negative number, which base 16 prints as 16
            // two's-complement digits. hh is a 12-hour clock, so morning and afternoon hours
            // produce the same stamp.
            return Convert.ToString(Convert.ToInt64(id.ToString() + DateTime.Now.ToString("yyMMddhh")), 16);
        }

        /// <summary>
        /// 提取选中项的集合
        /// </summary>
        /// <param name="Gridview"></param>
        /// <returns></returns>
        public static string AllSelectItem(GridView Gridview, string chekName, string key, bool isChar = false)
        {
            StringBuilder sb = new StringBuilder();
            // Rows and DataKeys share the same row index. Each row must hold a CheckBox with ID
            // chekName, or the cast yields null and reading Checked throws.
            for (int i = 0; i < Gridview.Rows.Count; i++)
            {
                CheckBox chk = (CheckBox)(Gridview.Rows[i].FindControl(chekName));
                if (chk.Checked)
                {

                    // isChar wraps each key in single quotes, so checked keys 3 and 8 give
                    // "'3','8'" instead of "3,8", ready for an SQL IN list.
                    if (isChar)
                    {
                        sb.Append("'");
                        sb.Append(Gridview.DataKeys[i][key].ToString());
                        sb.Append("'");
                    }
                    else sb.Append(Gridview.DataKeys[i][key].ToString());


                    sb.Append(',');

                }

            }
            // Drops the trailing comma; with nothing checked the result stays "".
            return sb.ToString() == "" ? sb.ToString() : sb.ToString().Substring(0, sb.ToString().Length - 1);
        }

        /// <summary>
        /// 提取选中项的集合
        /// </summary>
        /// <param name="repeater"></param>
        /// <param name="chekName"></param>
        /// <param name="isChar"></param>
        /// <returns></returns>
        public static string AllSelectItem(Repeater repeater, string chekName, bool isChar)
        {

            StringBuilder sb = new StringBuilder();

            // Items holds only the data-bound items, not header or footer, so each item must
            // contain a server-side input checkbox with ID chekName.
            foreach (RepeaterItem rp in repeater.Items)
            {
                System.Web.UI.HtmlControls.HtmlInputCheckBox chk = (System.Web.UI.HtmlControls.HtmlInputCheckBox)(rp.FindControl(chekName));
                if (chk.Checked)
                {
                    if (isChar)
                    {
                        sb.Append("'");
                        // The value comes from the checkbox's own value attribute, not from data
                        // keys, so the template must set it.
                        sb.Append(chk.Value);
                        sb.Append("'");
                    }
                    else sb.Append(chk.Value);



                    sb.Append(',');

                }

            }
            // Same trailing-comma trim as the GridView overload; empty stays "".
            return sb.ToString() == "" ? sb.ToString() : sb.ToString().Substring(0, sb.ToString().Length - 1);
        }


        /// <summary>
        /// 密码加密32位
        /// </summary>
        /// <param name="Password">密码</param>
        /// <returns>密文</returns>
        public static string MD5(string Password)
        {
            // Returns the MD5 digest as 32 upper-case hex characters, so stored hashes must be
            // compared in the same case.
            return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(Password, "MD5");
        }

        /// <summary>
        /// DateSet转成EXCEl
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static string ExportTable(DataSet ds)
        {
            StringBuilder cssExcel = new StringBuilder();
            foreach (DataTable dt in ds.Tables)
            {
                // The table-level mso number format "@" asks Excel to keep cell contents as text.
                // Each DataTable is written as its own table, one after another.
                cssExcel.Append("<table cellspacing=\"0\" cellpadding=\"5\" rules=\"all\" border=\"1\" style=\"vnd.ms-excel.numberformat:@\">");
                cssExcel.Append("<tr style=\"font-weight: bold; white-space: nowrap;\">");
                foreach (DataColumn dc in dt.Columns)
                {
                    // The header row uses ColumnName, not Caption.
                    cssExcel.Append("<td>" + dc.ColumnName + "</td>");
                }
                cssExcel.Append("</tr>");
                foreach (DataRow dr in dt.Rows)
                {
                    cssExcel.Append("<tr>");
                    foreach (DataColumn dc in dt.Columns)
                    {
                        // The ID-number and registration-number columns also get the text format
                        // on each cell, so Excel keeps long digit strings and leading zeros
                        // intact.
                        if (dc.ColumnName.Equals("证件编号") || dc.ColumnName.Equals("报名编号"))
                            cssExcel.Append("<td style=\"vnd.ms-excel.numberformat:@\">" + dr[dc].ToString() + "</td>");
                        else
                            cssExcel.Append("<td>" + dr[dc].ToString() + "</td>");
                    }
                    cssExcel.Append("</tr>");
                }
                cssExcel.Append("</table>");
            }
            return cssExcel.ToString();
        }




        /// <summary>
        /// Dataset导出到EXCEL
        /// </summary>
        /// <param name="page">当前页面</param>
        /// <param name="fileName">下载文件名</param>
        /// <param name="ds">数据</param>
        public static void ExportDsToXls(System.Web.UI.Page page, string fileName, DataSet ds)
        {
            // Clear drops anything the page has already buffered, so the download holds only the
            // exported tables.
            page.Response.Clear();
            page.Response.Buffer = true;
            page.Response.Charset = "UTF-8";
            // Example: fileName "Log" gives "Log_" plus a yyMMdd_hhmm stamp plus ".xls". The name
            // is URL path-encoded so non-ASCII names survive the header, and "attachment" makes
            // the browser save the file rather than show it.
            page.Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpContext.Current.Server.UrlPathEncode(fileName) + DateTime.Now.ToString("_yyMMdd_hhmm") + ".xls");
            page.Response.ContentEncoding = System.Text.Encoding.GetEncoding("UTF-8");
            // The body is HTML, but the Excel content type and .xls name make Excel open it as a
            // sheet.
            page.Response.ContentType = "application/ms-excel";
            page.EnableViewState = false;
            page.Response.Write(ExportTable(ds));
            // Ends the response so no page markup follows the table.
            page.Response.End();
        }




        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="myFileUpload">FileUpload对象</param>
        /// <param name="allowExtensions">允许上传的后缀名数组</param>
        /// <param name="maxLength">允许上传文件的最大大小（M）</param>
        /// <param name="savePath">保存在服务器上的文件夹</param>
        /// <param name="saveName">保存文件的名称为空时以原名称保存</param>
        public static void Upload(FileUpload myFileUpload, string[] allowExtensions, int maxLength, string savePath, string saveName)
        {
            bool isAllowExtention = false;
            if (myFileUpload.HasFile)
            {
                // Integer division truncates to whole megabytes. With maxLength 2, a
                // 2,621,440-byte file counts as 2 and is rejected, while a 2,000,000-byte file
                // counts as 1 and passes, so accepted files are under maxLength MB.
                if (myFileUpload.PostedFile.ContentLength / 1024 / 1024 >= maxLength)
                {
                    throw new Exception("只能上传小于" + maxLength + "M的文件！");
                }
                else
                {
                    // GetExtension keeps the leading dot and ToLower normalizes case, so
                    // allowExtensions entries must be lower-case with a dot, such as ".jpg".
                    string extenionName = System.IO.Path.GetExtension(myFileUpload.FileName).ToLower();//获取文件的后缀名
                    string allExtention = "";
                    for (int i = 0; i < allowExtensions.Length; i++)
                    {
                        // Builds the comma list of allowed extensions only for the error message
                        // below.
                        allExtention += i != allowExtensions.Length - 1 ? allowExtensions[i] + "," : allowExtensions[i];
                        if (extenionName == allowExtensions[i])
                        {
                            isAllowExtention = true;
                        }
                    }
                    if (isAllowExtention)
                    {
                        try
                        {
                            // savePath is joined without a separator, so it must end with one.
                            // saveName must be "" rather than null to fall back to the uploaded
                            // name, since null leaves just the folder path.
                            string serverPath = savePath + (saveName == "" ? myFileUpload.FileName : saveName);

                            myFileUpload.SaveAs(serverPath);
                        }
                        catch (Exception e)
                        {
                            // Callers get a plain Exception carrying only the original message.
                            throw new Exception(e.Message);
                        }

                    }
                    else
                    {
                        throw new Exception("文件格式不符，可以上传的文件格式为：" + allExtention);
                    }

                }

            }
            else
            {
                // Every failure is an exception, so callers catch it and show its message.
                throw new Exception("请选择要上传的文件！");
            }

        }

    }


    #endregion


    #region "日志"

    /// <summary>
    /// 日志处理类
    /// </summary>
    public class AdminLog
    {
        /// <summary>
        /// All four values go in as parameters, not concatenated text.
        /// </summary>
        private static string InsertSql = "INSERT INTO [J1_Adminlog] ([UserName], [IDate], [IPNumber], [OperLog]) VALUES (@UserName, @IDate, @IPNumber, @OperLog)";
        /// <summary>
        /// 写表日志
        /// </summary>
        /// <param name="OperLog"></param>
        /// <param name="UserName"></param>
        /// <param name="IDate"></param>
        /// <param name="IPNumber"></param>
        /// <returns></returns>
        public static bool Push(string OperLog, string UserName, string IDate, string IPNumber)
        {
            // The user name is URL-decoded before storing.
            SqlParameter par_UserName = new SqlParameter("@UserName", SqlDbType.NVarChar);
            par_UserName.Value = System.Web.HttpContext.Current.Server.UrlDecode(UserName);
            SqlParameter par_IDate = new SqlParameter("@IDate", SqlDbType.DateTime);
            // A string goes into a DateTime parameter, so it must parse as a date when the command
            // executes.
            par_IDate.Value = IDate;
            SqlParameter par_IPNumber = new SqlParameter("@IPNumber", SqlDbType.NVarChar);
            par_IPNumber.Value = IPNumber;
            SqlParameter par_OperLog = new SqlParameter("@OperLog", SqlDbType.NVarChar);
            par_OperLog.Value = OperLog;
            using (SqlConnection conn = new SqlConnection(SqlHelper.conn))
            {
                conn.Open();
                SqlCommand comm = new SqlCommand();
                comm.Parameters.Add(par_UserName);
                comm.Parameters.Add(par_IDate);
                comm.Parameters.Add(par_IPNumber);
                comm.Parameters.Add(par_OperLog);
                comm.Connection = conn;
                comm.CommandText = InsertSql;
                comm.CommandType = CommandType.Text;
                // Returns true when the insert affected at least one row.
                int result = comm.ExecuteNonQuery();
                if (result > 0)
                {
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Fills the address from the current request's UserHostAddress.
        /// </summary>
        public static bool Push(string OperLog, string Username, string PIDate)
        {
            return Push(OperLog, Username, PIDate, System.Web.HttpContext.Current.Request.UserHostAddress);

        }

        /// <summary>
        /// Stamps the entry with the server's current time, formatted with the current culture and
        /// parsed back by the DateTime parameter.
        /// </summary>
        public static bool Push(string OperLog, string Username)
        {
            return Push(OperLog, Username, DateTime.Now.ToString());
        }


        public static bool Push(string OperLog)
        {
            return Push(OperLog, System.Web.HttpContext.Current.Request.Cookies["@Name"].Value);
        }



        /// <summary>
        /// 分页数据
        /// </summary>
        /// <param name="pager"></param>
        /// <param name="where"></param>
        /// <returns></returns>
        public DataTable Select(Wuqi.Webdiyer.AspNetPager pager, string where)
        {
            // where fills the {0} slot, usually from concatWhere; "" returns all rows, newest
            // first.
            string sql = "SELECT [CID],[UserName], [IDate], [IPNumber], [OperLog] FROM [J1_Adminlog]  {0}  Order by IDate Desc";

            // The formatted SQL and the pager are passed to SqlHelper.PageData, which returns the
            // page of rows.
            DataTable dt = SqlHelper.PageData(SqlHelper.conn, CommandType.Text, string.Format(sql, where), pager);
            // Each query writes its own log row under the "@Name" cookie user, so the cookie must
            // be present here too.
            AdminLog.Push("日志查询");
            return dt;


        }


        /// <summary>
        /// 统计日志数据
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public int SelectCount(string where)
        {
            string sql = "SELECT Count(*) FROM [J1_Adminlog]  {0} ";

            // Uses the same where as Select so a count and its pages agree.
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.conn, CommandType.Text, string.Format(sql, where)));
        }

        /// <summary>
        /// 列出登录IP
        /// </summary>
        /// <returns></returns>
        public DataTable IPNumberList()
        {
            // IPNumber is selected twice so the table fits FillDwList, which takes column 0 as
            // value and column 1 as text.
            string strSql = "Select IPNumber,IPNumber From [J1_Adminlog] group by IPNumber;";
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql);
        }

        /// <summary>
        /// 列出登录管理员
        /// </summary>
        /// <returns></returns>
        public DataTable FillUserName()
        {
            // UserName is selected twice for the same reason, one row per distinct name.
            string strSql = "Select [UserName],[UserName] From [J1_AdminLog] group by UserName;";
            return SqlHelper.DataTable(SqlHelper.conn, CommandType.Text, strSql);
        }


    }



    #endregion



    /// <summary>
    /// Every member has an explicit number, so adding or reordering members does not change
    /// existing values.
    /// </summary>
    public enum PurviewType
    {
        /// <summary>
        /// 部门查看
        /// </summary>
        DepartLook = 1,
        /// <summary>
        /// 部门添加
        /// </summary>
        DepartAdd = 2,
        /// <summary>
        /// 部门删除
        /// </summary>
        DepartDelete = 3,
        /// <summary>
        /// 部门修改
        /// </summary>
        DepartEdit = 4,
        /// <summary>
        /// 员工职位查看
        /// </summary>
        EmpJobLook = 5,
        /// <summary>
        /// 员工职位添加
        /// </summary>
        EmpJobAdd = 6,
        /// <summary>
        /// 员工职位删除
        /// </summary>
        EmpJobDelete = 7,
        /// <summary>
        /// 员工职位修改
        /// </summary>
        EmpJobEdit = 8,
        /// <summary>
        /// 员工学历查看
        /// </summary>
        EmpEduLook = 9,
        /// <summary>
        /// 员工学历添加
        /// </summary>
        EmpEduAdd = 10,
        /// <summary>
        /// 员工学历删除
        /// </summary>
        EmpEduDelete = 11,
        /// <summary>
        /// 员工学历修改
        /// </summary>
        EmpEduEdit = 12,
        /// <summary>
        /// 客户来源查看
        /// </summary>
        CustSourseLook = 13,
        /// <summary>
        /// 客户来源添加
        /// </summary>
        CustSourseAdd = 14,
        /// <summary>
        /// 客户人来源删除
        /// </summary>
        CustSourseDelete = 15,
        /// <summary>
        /// 客户来源修改
        /// </summary>
        CustSourseEidt = 16,
        /// <summary>
        /// 客户类型查看
        /// </summary>
        CustClassLook = 17,
        /// <summary>
        /// 客户类型添加
        /// </summary>
        CustClassAdd = 18,
        /// <summary>
        /// 客户类型删除
        /// </summary>
        CustClassDelete = 19,
        /// <summary>
        /// 客户类型修改
        /// </summary>
        CustClassEidt = 20,
        /// <summary>
        /// 客户阶段查看
        /// </summary>
        CustStageLook = 21,
        /// <summary>
        /// 客户阶段添加
        /// </summary>
        CustStageAdd = 22,
        /// <summary>
        /// 客户阶段删除
        /// </summary>
        CustStageDelete = 23,
        /// <summary>
        /// 客户阶段修改
        /// </summary>
        CustStageEdit = 24,
        /// <summary>
        /// 客户评级查看
        /// </summary>
        CustGradeLook = 25,
        /// <summary>
        /// 客户评级添加
        /// </summary>
        CustGradeAdd = 26,
        /// <summary>
        /// 客户评级删除
        /// </summary>
        CustGradeDelete = 27,
        /// <summary>
        /// 客户评级修改
        /// </summary>
        CustGradeEdit = 28,
        /// <summary>
        /// 销售线索查看
        /// </summary>
        SalesLeadsLook = 29,
        /// <summary>
        /// 销售线索添加
        /// </summary>
        SalesLeadsAdd = 30,
        /// <summary>
        /// 销售线索删除
        /// </summary>
        SalesLeadsDelete = 31,
        /// <summary>
        /// 销售线索修改
        /// </summary>
        SalesLeadsEdit = 32,
        /// <summary>
        /// 客户事件查看
        /// </summary>
        CustEventLook = 33,
        /// <summary>
        /// 客户事件添加
        /// </summary>
        CustEventAdd = 34,
        /// <summary>
        /// 客户事件删除
        /// </summary>
        CustEventDelete = 35,
        /// <summary>
        /// 客户事件修改
        /// </summary>
        CustEventEdit = 36,
        /// <summary>
        /// 员工列表查看
        /// </summary>
        EmpListLook = 37,
        /// <summary>
        /// 员工列表添加
        /// </summary>
        EmpListAdd = 38,
        /// <summary>
        /// 员工列表删除
        /// </summary>
        EmpListDelete = 39,
        /// <summary>
        /// 员工列表修改
        /// </summary>
        EmpListEdit = 40,
        /// <summary>
        /// 客户列表查看
        /// </summary>
        CustListLook = 41,
        /// <summary>
        /// 客户列表添加
        /// </summary>
        CustListAdd = 42,
        /// <summary>
        /// 客户列表删除
        /// </summary>
        CustListDelete = 43,
        /// <summary>
        /// 客户列表修改
        /// </summary>
        CustListEdit = 44,
        /// <summary>
        /// 项目添加
        /// </summary>
        ProjectAdd = 45,
        /// <summary>
        /// 收款情况添加
        /// </summary>
        ProjectPaymentAdd = 46,
        /// <summary>
        /// 未完成项目
        /// </summary>
        NotCompleteProjectLook = 47,
        /// <summary>
        /// 项目确认
        /// </summary>
        ProjectVerify = 48,
        /// <summary>
        /// 项目列表查看
        /// </summary>
        ProjectListLook = 49,
        /// <summary>
        /// 项目列表修改
        /// </summary>
        ProjectListEdit = 50,
        /// <summary>
        /// 项目列表删除
        /// </summary>
        ProjectListDelete = 51,
        /// <summary>
        /// 意向项目添加
        /// </summary>
        IntentionsProjectAdd = 52,
        /// <summary>
        /// 意向项目查看
        /// </summary>
        IntentionsProjectLook = 53,
        /// <summary>
        /// 意向项目删除
        /// </summary>
        IntentionsProjectDelete = 54,
        /// <summary>
        /// 意向项目修改
        /// </summary>
        IntentionsProjectEdit = 55,
        /// <summary>
        /// 地区查看
        /// </summary>
        AreaLook = 56,
        /// <summary>
        /// 地区添加
        /// </summary>
        AreaAdd = 57,
        /// <summary>
        /// 地区删除
        /// </summary>
        AreaDelete = 58,
        /// <summary>
        /// 地区修改
        /// </summary>
        AreaEdit = 59,
        /// <summary>
        /// 客户行业查看
        /// </summary>
        CustIndustryLook = 60,
        /// <summary>
        /// 客户行业添加
        /// </summary>
        CustIndustryAdd = 61,
        /// <summary>
        /// 客户行业删除
        /// </summary>
        CustIndustryDelete = 62,
        /// <summary>
        /// 客户行业修改
        /// </summary>
        CustIndustryEdit = 63,
        /// <summary>
        /// 产品查看
        /// </summary>
        PruductLook = 64,
        /// <summary>
        /// 产品添加
        /// </summary>
        PruductAdd = 65,
        /// <summary>
        /// 产品删除
        /// </summary>
        PruductDelete = 66,
        /// <summary>
        /// 产品修改
        /// </summary>
        PruductEdit = 67,
        /// <summary>
        /// 新建项目
        /// </summary>
        ProjectListFunctionNew = 68,
        /// <summary>
        /// 项目列表
        /// </summary>
        ProjectListFunctionList = 69,
        /// <summary>
        /// 收款录入
        /// </summary>
        ProjectListPaymentEdit = 70,
        /// <summary>
        /// 我的客户
        /// </summary>
        CustMyListLook=71,
        /// <summary>
        /// 意向客户回访添加
        /// </summary>
        IntentionsProjectHFInsert=72,
        /// <summary>
        /// 意向客户回访编辑
        /// </summary>
        IntentionsProjectHFEidt=73
    }


    /// <summary>
    /// 操作类型枚举
    /// </summary>
    public enum OperType
    {
        /// <summary>
        /// 新增
        /// </summary>
        Add=1,
        /// <summary>
        /// 更新
        /// </summary>
        Update = 2,
        /// <summary>
        /// 删除
        /// </summary>
        Delete = 3,
        /// <summary>
        /// 查询
        /// </summary>
        Select = 4,
        /// <summary>
        /// 分页查询
        /// </summary>
        Pager = 5,
    }


    /// <summary>
    /// 页面通知类型枚举
    /// </summary>
    public enum NotAlertType
    {
        /// <summary>
        /// 项目未审核
        /// </summary>
        NotVerifyProject = 1 ,

        /// <summary>
        /// 项目未完成
        /// </summary>
        NotCompleteProject = 2 ,
        /// <summary>
        /// 收款情况
        /// </summary>
        NotPayment = 3 ,
        /// <summary>
        /// 意向回访
        /// </summary>
        IProjectTimeAlert = 4  , 

        /// <summary>
        /// 售后通知
        /// </summary>
        ServiseAlert = 5
    }

    //职位类型
    public enum EmployeeState
    {
        /// <summary>
        /// Explicit numbers, as in the other enums, keep values fixed if members are reordered.
        /// </summary>
        SalesMan = 1,
        developer = 2
    }
    /// <summary>
    /// 筛选类型枚举
    /// </summary>
    public enum TermType
    {
        /// <summary>
        /// 等于=
        /// </summary>
        Equals = 1,
        /// <summary>
        /// 不等于<>
        /// </summary>
        NotEquals = 2,
        /// <summary>
        /// 包含like'%%'
        /// </summary>
        Include = 3,
        /// <summary>
        ///不包含like'%%'
        /// </summary>
        NotInclude = 4,
        /// <summary>
        ///大于
        /// </summary>
        GreaterThen = 5,
        /// <summary>
        ///小于
        /// </summary>
        LessThen = 6,
    }
}

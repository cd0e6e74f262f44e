/*
 * Serves the customer list's JSON requests for paging, searching, adding, updating and deleting
 * customers. ProcessRequest first reads the caller's rights into instance fields through Purview,
 * then Run dispatches on the "oper" number. The helpers narrow every query to the caller's own
 * customers where needed, turn form fields into typed values and check for duplicate names and QQ
 * numbers. Every outcome, including rejected input raised as ArgumentException, ends as one JSON
 * object with an "ok" flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using Jayrock.Json;
using DataOper;

/// <summary>
/// 客户列表（NewCustomerList.aspx）的数据处理：分页、查询、新增、修改、删除，返回 JSON
/// </summary>
public class Admin_CustomerOper : IHttpHandler
{
    //可查询、可编辑的列：列名 → 类型（查找列以编号比较）
    private static readonly Dictionary<string, SqlDbType> Columns = new Dictionary<string, SqlDbType>
    {
        { "CID", SqlDbType.Int }, { "CustName", SqlDbType.NVarChar }, { "LinkMan", SqlDbType.NVarChar },
        { "LinkManPhone", SqlDbType.NVarChar }, { "CustPhone", SqlDbType.NVarChar }, { "CustQQ", SqlDbType.NVarChar },
        { "CustWW", SqlDbType.NVarChar }, { "CustEMAIL", SqlDbType.NVarChar }, { "CustUrl", SqlDbType.NVarChar },
        { "CustAddress", SqlDbType.NVarChar }, { "City", SqlDbType.NVarChar }, { "IDate", SqlDbType.DateTime },
        { "CustClass", SqlDbType.Int }, { "CustGrade", SqlDbType.Int }, { "CustIndustry", SqlDbType.Int },
        { "CustSourse", SqlDbType.Int }, { "Sales", SqlDbType.Int }
    };

    /// <summary>
    /// Per-request rights, set only by Purview; all start false, so a right missing from the role's
    /// list stays denied.
    /// </summary>
    private bool Look, MyCustLook, Insert, Delete, Update;
    private string user;

    public bool IsReusable
    {
        // The rights and user fields belong to a single request, so an instance must not serve a
        // second request.
        get { return false; }
    }

    public void ProcessRequest(HttpContext context)
    {
        context.Response.ContentType = "application/json";
        JsonObject result = new JsonObject();
        try
        {
            int oper;
            if (!Purview(context))
                Fail(result, "你还没有登录或登录超时！");
            else if (!int.TryParse(context.Request["oper"], out oper))
                Fail(result, "未知的操作！");
            else
                Run(context.Request, (OperType)oper, result);
        }
        catch (ArgumentException ex)
        {
            // Term and ToValue report bad column names, conditions, numbers and dates this way, so
            // their text reaches the client as "msg".
            Fail(result, ex.Message);
        }
        context.Response.Write(result.ToString());
    }

    //读取权限（与 CustomerList.aspx 相同）：41 查看，71 只看自己的客户，42 新增，43 删除，44 修改
    private bool Purview(HttpContext context)
    {
        HttpCookie cookie = context.Request.Cookies["@UserName"];
        if (cookie == null || cookie.Value == "" || cookie.Value != context.User.Identity.Name) return false;
        user = cookie.Value;
        // The administrator "-1" gets every right except MyCustLook, so Mine adds no sales filter
        // for it.
        if (user == "-1")
        {
            Look = Insert = Delete = Update = true;
            return true;
        }
        int eid;
        // Any other user must be a numeric employee id, which Mine later converts back with
        // Convert.ToInt32.
        if (!int.TryParse(user, out eid)) return false;
        object ps = new Role().UserPurview(user);
        foreach (string s in Convert.ToString(ps).Split(','))
        {
            switch (s.Trim())
            {
                case "41": Look = true; break;
                case "71": MyCustLook = true; break;
                case "42": Insert = true; break;
                case "43": Delete = true; break;
                case "44": Update = true; break;
            }
        }
        // A logged-in user with no matching numbers still passes here; each operation in Run then
        // refuses on its own flag.
        return true;
    }

    private void Run(HttpRequest req, OperType oper, JsonObject result)
    {
        Customer c = new Customer();
        switch (oper)
        {
            case OperType.Pager:
            case OperType.Select:
                {
                    if (!Look && !MyCustLook) { Fail(result, "没有权限！"); return; }
                    ColumnParameter where = Term(req["column"], req["term"], req["value"]);
                    // Page size defaults to 40 and is clamped to 1..200, so pagesize=500 gives 200
                    // and pagesize=0 gives 1; page index is at least 1.
                    int size = Math.Min(Math.Max(ToInt(req["pagesize"], 40), 1), 200);
                    int index = Math.Max(ToInt(req["pageindex"], 1), 1);
                    // The total is counted with the same condition first, because PageInfo takes
                    // the count along with the page index and size.
                    int count = c.SelectCount(where.Where, where.SqlParamenterList);
                    JsonArray rows = new JsonArray();
                    foreach (DataRow row in c.PageInfo(count, index, size, where.Where, where.SqlParamenterList).Rows)
                    {
                        JsonObject o = new JsonObject();
                        // Every column of each returned row is copied under its own name, so the
                        // JSON keys follow whatever PageInfo selects.
                        foreach (DataColumn col in row.Table.Columns) o.Accumulate(col.ColumnName, row[col]);
                        rows.Add(o);
                    }
                    result.Accumulate("ok", true);
                    result.Accumulate("count", count);
                    result.Accumulate("pageindex", index);
                    result.Accumulate("rows", rows);
                    return;
                }
            case OperType.Add:
                {
                    if (!Insert) { Fail(result, "没有权限！"); return; }
                    Dictionary<string, object> v = Values(req, null);
                    if (Exists(c, v, null, result)) return;
                    // The last argument is always passed as an empty string.
                    object id = c.Insert(v["CustName"], v["CustIndustry"], v["CustSourse"], v["CustGrade"], v["CustClass"], v["CustPhone"],
                        v["CustUrl"], v["CustAddress"], v["CustEMAIL"], v["CustQQ"], v["CustWW"], v["IDate"], v["LinkMan"],
                        v["LinkManPhone"], v["Sales"], v["City"], "");
                    result.Accumulate("ok", true);
                    result.Accumulate("cid", Convert.ToInt32(id));
                    result.Accumulate("msg", "已保存客户信息！");
                    return;
                }
            case OperType.Update:
                {
                    // A missing or non-numeric CID becomes 0, which then fails at the ownership
                    // check or as not found.
                    int cid = ToInt(req["CID"], 0);
                    if (!Update || !Own(c, cid.ToString())) { Fail(result, "没有权限！"); return; }
                    DataRow old = c.SelectUpdate(cid);
                    if (old == null) { Fail(result, "没有找到该客户！"); return; }
                    // Passing the stored row keeps every column the form did not submit, so a
                    // partial form updates only the sent fields.
                    Dictionary<string, object> v = Values(req, old);
                    if (Exists(c, v, old, result)) return;
                    // BZ is not editable here and is written back from the stored row unchanged.
                    bool ok = c.Update(v["CustName"], v["CustIndustry"], v["CustSourse"], v["CustGrade"], v["CustClass"], v["CustPhone"],
                        v["CustUrl"], v["CustAddress"], v["CustEMAIL"], v["CustQQ"], old["BZ"], v["CustWW"], v["IDate"], v["LinkMan"],
                        v["LinkManPhone"], v["Sales"], v["City"], cid);
                    if (ok) { result.Accumulate("ok", true); result.Accumulate("msg", "已修改客户信息！"); }
                    else Fail(result, "错误 信息保存失败！");
                    return;
                }
            case OperType.Delete:
                {
                    List<string> ids = new List<string>();
                    // Only parts that parse as integers are kept and re-joined, so "3,x,5" becomes
                    // "3,5" and the list holds only digits and commas.
                    foreach (string s in Convert.ToString(req["ids"]).Split(','))
                    {
                        int id;
                        if (int.TryParse(s, out id)) ids.Add(id.ToString());
                    }
                    string list = string.Join(",", ids.ToArray());
                    // The ownership check runs before the empty check; Own accepts an empty list,
                    // which then gets its own message.
                    if (!Delete || !Own(c, list)) { Fail(result, "没有权限！"); return; }
                    if (list == "") { Fail(result, "请选择要删除的客户！"); return; }
                    if (c.isExistInner(list)) { Fail(result, "要删除的客户中存在与项目信息相关者！ 无法删除！"); return; }
                    bool deleted = c.DeleteIn(list);
                    result.Accumulate("ok", deleted);
                    result.Accumulate("msg", deleted ? "已删除所选客户信息！" : "删除操作失败！");
                    return;
                }
        }
        Fail(result, "未知的操作！");
    }

    //只能查看自己客户的员工：条件为销售人员是自己，查询、修改、删除都限于自己的客户
    private ColumnParameter Mine()
    {
        ColumnParameter p = new ColumnParameter();
        // Only a user with MyCustLook and without Look is restricted to rows whose Sales equals
        // the user's own id.
        if (!Look && MyCustLook) p.Add("Cust.[Sales]", "=", "MySales", Convert.ToInt32(user), SqlDbType.Int);
        return p;
    }

    private ColumnParameter Term(string column, string term, string value)
    {
        // Starting from Mine keeps the own-customer restriction on every search, with or without a
        // condition.
        ColumnParameter p = Mine();
        if (string.IsNullOrEmpty(column) || value == null || value.Trim() == "") return p;
        SqlDbType type;
        // Only columns in Columns may be searched, so the name inserted into the condition always
        // comes from that fixed list.
        if (!Columns.TryGetValue(column, out type)) throw new ArgumentException("不能按该列查询！");
        string op;
        object v = ToValue(column, value.Trim(), type);
        switch ((TermType)ToInt(term, 0))
        {
            case TermType.Equals: op = "="; break;
            case TermType.NotEquals: op = "<>"; break;
            case TermType.LessThen: op = "<"; break;
            case TermType.GreaterThen: op = ">"; break;
            case TermType.Include: op = "like"; break;
            case TermType.NotInclude: op = "not like"; break;
            default: throw new ArgumentException("未知的查询条件！");
        }
        // Include and NotInclude apply only to text columns; the value is wrapped, so "abc"
        // becomes "%abc%".
        if (op.EndsWith("like"))
        {
            if (type != SqlDbType.NVarChar) throw new ArgumentException("该列不能按包含查询！");
            v = "%" + v + "%";
        }
        p.Add("Cust.[" + column + "]", op, "Q" + column, v, type);
        return p;
    }

    //所选客户是否都是自己的（仅限只能查看自己客户的员工）
    private bool Own(Customer c, string ids)
    {
        // Users who see all customers, and users with neither view right, skip the count.
        if (Look || !MyCustLook || ids == "") return true;
        ColumnParameter p = Mine();
        // The count of matching own rows must equal the number of ids; for "3,5" where only 3
        // belongs to the user, 1 is not 2 and the request is refused, and a repeated id such as
        // "3,3" is refused the same way.
        return c.SelectCount(p.Where + " and Cust.[CID] in(" + ids + ")", p.SqlParamenterList) == ids.Split(',').Length;
    }

    //客户名或 QQ 已被别的客户使用
    private bool Exists(Customer c, Dictionary<string, object> v, DataRow old, JsonObject result)
    {
        string name = v["CustName"].ToString(), qq = v["CustQQ"].ToString();
        if (name == "") { Fail(result, "请填写客户名！"); return true; }
        // The name is checked for duplicates only when adding or when it changed, so saving a
        // customer unchanged never matches itself.
        if ((old == null || old["CustName"].ToString() != name) && c.isExistCustName(name))
        { Fail(result, "已存在相同的客户名！"); return true; }
        // An empty QQ is allowed on many customers; a non-empty one is checked only when new or
        // changed.
        if (qq != "" && (old == null || old["CustQQ"].ToString() != qq) && c.isExistCustQQ(qq))
        { Fail(result, "已存在相同的QQ号！"); return true; }
        return false;
    }

    //读取提交的列值；未提交的列保留原值（新增时为空）
    private Dictionary<string, object> Values(HttpRequest req, DataRow old)
    {
        Dictionary<string, object> v = new Dictionary<string, object>();
        foreach (KeyValuePair<string, SqlDbType> col in Columns)
        {
            if (col.Key == "CID") continue;
            string s = req.Form[col.Key];
            // A field absent from the form keeps the stored value on update; on add it becomes ""
            // for text and DBNull for numbers and dates.
            if (s == null)
                v[col.Key] = old != null ? old[col.Key] : (col.Value == SqlDbType.NVarChar ? (object)"" : DBNull.Value);
            else if (s.Trim() == "" || (col.Value == SqlDbType.Int && s.Trim() == "0"))
                v[col.Key] = col.Value == SqlDbType.NVarChar ? (object)"" : DBNull.Value;
            else
                v[col.Key] = ToValue(col.Key, s.Trim(), col.Value);
        }
        // A missing or cleared date, including a stored DBNull on update, becomes today's date
        // without a time.
        if (v["IDate"] == DBNull.Value) v["IDate"] = DateTime.Now.Date;
        return v;
    }

    private static object ToValue(string column, string value, SqlDbType type)
    {
        int i;
        DateTime d;
        if (type == SqlDbType.Int)
        {
            if (!int.TryParse(value, out i)) throw new ArgumentException(column + " 须为数字！");
            return i;
        }
        if (type == SqlDbType.DateTime)
        {
            // DateTime.TryParse reads the text with the current thread's culture.
            if (!DateTime.TryParse(value, out d)) throw new ArgumentException("日期格式不正确！");
            return d;
        }
        return value;
    }

    private static int ToInt(string s, int def)
    {
        int i;
        return int.TryParse(s, out i) ? i : def;
    }

    private static void Fail(JsonObject result, string msg)
    {
        // Failures always carry ok=false with a message.
        result.Accumulate("ok", false);
        result.Accumulate("msg", msg);
    }
}

using System;
using System.Web;
using DataOper;

/// <summary>
/// Receives sendSort(cid, box, type) of the settings lists (Admin/Set/SortHandler.ashx):
/// stores the new sort number when the user is the administrator or holds the area's Update number.
/// </summary>
public class Admin_Set_SortHandler : IHttpHandler
{
    public bool IsReusable
    {
        get { return true; }
    }

    public void ProcessRequest(HttpContext context)
    {
        context.Response.ContentType = "text/plain";
        SortSetTable table;
        PurviewType update;
        switch (context.Request["type"])
        {
            case "sourse": table = new CustomerSourse(); update = PurviewType.CustSourseEidt; break;
            case "class": table = new CustomerClass(); update = PurviewType.CustClassEidt; break;
            case "industry": table = new CustomerIndustry(); update = PurviewType.CustIndustryEdit; break;
            case "grade": table = new CustomerGrade(); update = PurviewType.CustGradeEdit; break;
            default: context.Response.Write("类型错误！"); return;
        }

        // The administrator is "-1"; an employee needs the number in the role's list (UserPurview gives null for
        // anything that is not an employee id).
        HttpCookie user = context.Request.Cookies["@UserName"];
        bool allowed = user != null && user.Value == context.User.Identity.Name && (user.Value == "-1" || Array.IndexOf(
            Convert.ToString(new Role().UserPurview(user.Value)).Replace(" ", "").Split(','), ((int)update).ToString()) >= 0);
        if (!allowed)
        {
            context.Response.StatusCode = 403;
            context.Response.Write("您没有修改排序的权限！");
            return;
        }

        int cid, sort;
        if (!int.TryParse(context.Request["cid"], out cid) || !int.TryParse(context.Request["sort"], out sort))
        {
            context.Response.Write("排序请输入数字！");
            return;
        }
        context.Response.Write(table.UpdateSort(cid, sort) ? "ok" : "排序修改失败！");
    }
}

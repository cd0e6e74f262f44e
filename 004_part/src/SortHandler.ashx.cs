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
        string type = context.Request["type"];
        int update;
        switch (type)
        {
            case "sourse": update = (int)PurviewType.CustSourseEidt; break;
            case "class": update = (int)PurviewType.CustClassEidt; break;
            case "industry": update = (int)PurviewType.CustIndustryEdit; break;
            case "grade": update = (int)PurviewType.CustGradeEdit; break;
            default: context.Response.Write("类型错误！"); return;
        }

        HttpCookie user = context.Request.Cookies["@UserName"];
        bool allowed = false;
        if (user != null && user.Value == "-1")
        {
            allowed = true;
        }
        else if (user != null && user.Value != "")
        {
            object ps = new Role().UserPurview(user.Value);
            if (ps != null)
            {
                allowed = Array.IndexOf(ps.ToString().Replace(" ", "").Split(','), update.ToString()) >= 0;
            }
        }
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

        bool done;
        switch (type)
        {
            case "sourse": done = new CustomerSourse().UpdateSort(cid, sort); break;
            case "class": done = new CustomerClass().UpdateSort(cid, sort); break;
            case "industry": done = new CustomerIndustry().UpdateSort(cid, sort); break;
            default: done = new CustomerGrade().UpdateSort(cid, sort); break;
        }
        context.Response.Write(done ? "ok" : "排序修改失败！");
    }
}

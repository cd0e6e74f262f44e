/*
 * Checks who is logged in to an ASP.NET page by comparing the "@UserName" cookie with the forms
 * identity name, where "-1" marks the administrator and any other non-empty value an ordinary
 * user. The Login guards send the top window to ~/Default.aspx and end the response on failure,
 * while isAdmin and isUser only return the result.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class isLogin
{
    //判断是否有管理员登录
    public static bool isAdminLogin(Page page)
    {
        HttpCookie cookie = page.Request.Cookies["@UserName"];
        // Cookie "-1" alone is not enough: the identity name must also be "-1", so cookie "-1"
        // with identity "bob" fails.
        if (cookie != null && cookie.Value != "" && cookie.Value == "-1" && cookie.Value == page.User.Identity.Name)
        {
            //登录原则是如果用户名是管理员则为-1
            return true;
        }
        else
        {
            // Both confirm answers go to the same page, and ResolveUrl makes the path work from
            // any folder depth.
            page.Response.Write("<script Language='JavaScript'>if ( window.confirm('你还没有登录或登录超时！')) { top.location.href='" + page.ResolveUrl("~/Default.aspx") + "' }else{ top.location.href='" + page.ResolveUrl("~/Default.aspx") + "' } </script>");
            // Ending the response stops the rest of the calling page from running.
            page.Response.End();
            return false;
        }
    }

    //判断后台是否有用户登录
    public static bool isUserLogin(Page page)
    {
        HttpCookie cookie = page.Request.Cookies["@UserName"];
        // An administrator's "-1" fails here, so admins cannot pass user-only pages.
        if (cookie != null && cookie.Value != "" && cookie.Value != "-1" && cookie.Value == page.User.Identity.Name)
        {
            return true;
        }
        else
        {
            page.Response.Write("<Script Language='JavaScript'>if ( window.confirm('你还没有登录或登录超时！')) { top.location.href='" + page.ResolveUrl("~/Default.aspx") + "' }else{ top.location.href='" + page.ResolveUrl("~/Default.aspx") + "' } </script>");
            page.Response.End();
            return false;
        }
    }


    //判断是否有管理员登录
    public static bool isAdmin(Page page)
    {
        HttpCookie cookie = page.Request.Cookies["@UserName"];
        if (cookie != null && cookie.Value != "" && cookie.Value == "-1" && cookie.Value == page.User.Identity.Name)
        {
            //登录原则是如果用户名是管理员则为-1
            return true;
        }
        else
        {
            return false;
        }
    }

    //判断后台是否有用户登录
    public static bool isUser(Page page)
    {
        HttpCookie cookie = page.Request.Cookies["@UserName"];
        if (cookie != null && cookie.Value != "" && cookie.Value != "-1" && cookie.Value == page.User.Identity.Name)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    //用在login检查是否有用户或管理员登录了
    public static bool isLoginSystem(Page page)
    {
        HttpCookie cookie = page.Request.Cookies["@UserName"];
        // True means nobody is logged in, the opposite sense of the other checks; a cookie not
        // matching the identity counts as logged out.
        if (cookie == null || cookie.Value == "" || cookie.Value != page.User.Identity.Name)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //得到登录者
    public static string getUser()
    {
        HttpCookie cookie = HttpContext.Current.Request.Cookies["@UserName"];//cookie的应用
        // Not compared with the identity, so this returns the raw cookie value, or "" when the
        // cookie is absent.
        return cookie == null ? "" : cookie.Value;
    }

    public static void back(Page page)
    {
        page.Response.Write("<Script Language='JavaScript'>if ( window.confirm('你还没有登录或登录超时！')) { top.location.href='" + page.ResolveUrl("~/Default.aspx") + "' }else{ top.location.href='" + page.ResolveUrl("~/Default.aspx") + "' } </script>");
        page.Response.End();
    }
}

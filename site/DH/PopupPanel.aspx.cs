/*
 * Builds a reminder popup whose tabs and repeater lists depend on the signed-in role, and lets the
 * user store selected entries with a date a chosen number of days ahead. On the first load
 * bindView picks the role, appends tab links to sb, records a role marker in ViewState and binds
 * each repeater to a Project or IntentionProject query filtered by a NotAlert lookup for that
 * alert type and user. btnSubmit_Click later reads that marker to decide which repeaters' checked
 * rows go to NotAlert.Insert, then rebinds and calls DeleteOldItem.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using DataOper;

public partial class DH_PopupPanel : System.Web.UI.Page
{
    /// <summary>
    /// Tab list markup built by bindView; Page_Load copies it into litUl on the first request only.
    /// </summary>
    public StringBuilder sb = new StringBuilder();
    /// <summary>
    /// Link target for the not-complete list; it starts on the employee page and bindView switches
    /// it to the admin page for administrators. Public so the page markup can read it.
    /// </summary>
    public string url = "../Emp/NotCompleteProject.aspx";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding runs only on the first request; on postbacks the bound rows stay as they are
        // until btnSubmit_Click rebinds.
        if (!IsPostBack)
        {
            bindView();
            litUl.Text = sb.ToString();
        }
    }

    private void bindView()
    {
        Project project = new Project();
        string user = isLogin.getUser();
        NotAlert notAlert = new NotAlert();
        if (isLogin.isAdmin(this))
        {
            // Role marker read back by btnSubmit_Click: "-1" for administrators, "0" for
            // programmers, "1" for other users. It decides which repeaters are saved.
            ViewState["UserName"] = "-1";
            #region ul标签
            sb.AppendLine("<li><a href=\"#TrueOfFalse\">为审核的项目</a></li>");
            sb.AppendLine("<li><a href=\"#SF_TS\" >服务提示</a></li>");
            sb.AppendLine("<li><a href=\"#Single_Choice\" >未完成项目</a></li>");
            sb.AppendLine("<li><a href=\"#Multiple_Choice\" >意向项目回访提醒</a></li>");
            sb.AppendLine("<li><a href=\"#Fill\" >未全额付款项目</a></li>");
            #endregion
            // Each alert type follows the same two steps: SelectNotAlert returns a string for that
            // type and user, and that string is passed to the matching query, whose result becomes
            // the repeater rows.
            string notVerifyAlert = notAlert.SelectNotAlert((int)NotAlertType.NotVerifyProject, user);
            rptNotVerifyProject.DataSource = project.NotVerity(notVerifyAlert);
            rptNotVerifyProject.DataBind();
            string serviceAlert = notAlert.SelectNotAlert((int)NotAlertType.ServiseAlert, user);
            rptServiceTx.DataSource = project.ServiseAlert(serviceAlert);
            rptServiceTx.DataBind();
            string notCompleteAlert = notAlert.SelectNotAlert((int)NotAlertType.NotCompleteProject, user);
            rptNotCompleteProject.DataSource = project.SelectNotCompleteAdminLook(notCompleteAlert);
            rptNotCompleteProject.DataBind();
            string ihfAlert = notAlert.SelectNotAlert((int)NotAlertType.IProjectTimeAlert, user);
            IntentionProject iProject = new IntentionProject();
            rptIProjectHF.DataSource = iProject.ProjectHFAlert(ihfAlert);
            rptIProjectHF.DataBind();
            string paymentAlert = new NotAlert().SelectNotAlert((int)NotAlertType.NotPayment, user);
            rptNotPayment.DataSource = project.NotFullPayment(paymentAlert);
            rptNotPayment.DataBind();
            url = "../Admin/ProjectNotComplete.aspx";
        }
        else if (isLogin.isUser(this))
        {
            // Non-admin users get a single tab: programmers see their own not-complete projects,
            // and everyone else sees intention follow-up rows scoped to their user name.
            if (new Employee().isProgrammer(user))
            {
                ViewState["UserName"] = "0";
                sb.AppendLine("<li><a href=\"#Single_Choice\" >未完成项目</a></li>");
                string userAlert = new NotAlert().SelectNotAlert((int)NotAlertType.NotCompleteProject, user);
                rptNotCompleteProject.DataSource = project.SelectNotCompleteProgrammerProject(user, userAlert);
                rptNotCompleteProject.DataBind();
            }
            else
            {
                ViewState["UserName"] = "1";
                sb.AppendLine("<li><a href=\"#Multiple_Choice\" >意向项目回访提醒</a></li>");
                string ihfAlert = new NotAlert().SelectNotAlert((int)NotAlertType.IProjectTimeAlert, user);
                IntentionProject iProject = new IntentionProject();
                rptIProjectHF.DataSource = iProject.ProjectHFAlert(user, ihfAlert);
                rptIProjectHF.DataBind();
            }
        }
    }


    /// <summary>
    /// 返回格式化日期,如果不是日期直接返回
    /// </summary>
    /// <param name="date"></param>
    /// <returns></returns>
    public string FormatDate(string date)
    {
        // Null, empty and unparsable input all yield an empty string; a parsable value is cut down
        // to year-month-day with no time part. Parsing goes through Convert.ToDateTime with the
        // current culture.
        if (!String.IsNullOrEmpty(date))
        {
            try
            {
                return Convert.ToDateTime(date).ToString("yyyy-MM-dd");
            }
            catch (Exception)
            {
                return "";
            }
        }
        return "";
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        NotAlert notAlert = new NotAlert();
        // An empty selection means no interval was chosen, so the user is told and nothing is
        // saved.
        string setDay = rblSetDay.SelectedValue;
        if (setDay == "")
        {
            Oper.MessagePop(this, "没有设置间隔！");
            return;
        }
        // The selected value must be an integer string; it is added as days to the current time,
        // so a value of 3 saves a date three days ahead, written with ToShortDateString in the
        // current culture.
        int days = System.Convert.ToInt32(setDay);
        string user = isLogin.getUser();
        DateTime dt = DateTime.Now.AddDays(days);
        // The marker was set by bindView on the first load; each branch limits saving to the
        // repeaters that role was shown.
        if (ViewState["UserName"].ToString() == "-1")
        {
            // Each repeater's checked CBSelect rows come back as one string; an empty result skips
            // the insert for that alert type.
            string verifyValue = Oper.AllSelectItem(this.rptNotVerifyProject, "CBSelect", false);
            if (verifyValue != "")
            {
                notAlert.Insert(NotAlertType.NotVerifyProject, user, verifyValue, dt.ToShortDateString());
            }

            string serviceValue = Oper.AllSelectItem(this.rptServiceTx, "CBSelect", false);
            if (serviceValue != "")
            {
                notAlert.Insert(NotAlertType.ServiseAlert, user, serviceValue, dt.ToShortDateString());
            }

            string notCompleteValue = Oper.AllSelectItem(this.rptNotCompleteProject, "CBSelect", false);
            if (notCompleteValue != "")
            {
                notAlert.Insert(NotAlertType.NotCompleteProject, user, notCompleteValue, dt.ToShortDateString());
            }

            string ihfValue = Oper.AllSelectItem(this.rptIProjectHF, "CBSelect", false);
            if (ihfValue != "")
            {
                notAlert.Insert(NotAlertType.IProjectTimeAlert, user, ihfValue, dt.ToShortDateString());
            }
            string paymentValue = Oper.AllSelectItem(this.rptNotPayment, "CBSelect", false);
            if (paymentValue != "")
            {
                notAlert.Insert(NotAlertType.NotPayment, user, paymentValue, dt.ToShortDateString());
            }
            // Rebinds after all inserts so the lists are queried again with the NotAlert lookups
            // read afresh, then DeleteOldItem runs for the same user.
            this.bindView();
            notAlert.DeleteOldItem(user);
            return;
        }
        else if (ViewState["UserName"].ToString() == "0")
        {
            string notCompleteValue = Oper.AllSelectItem(this.rptNotCompleteProject, "CBSelect", false);
            if (notCompleteValue != "")
            {
                notAlert.Insert(NotAlertType.NotCompleteProject, user, notCompleteValue, dt.ToShortDateString());
                // Unlike the admin branch, rebinding and DeleteOldItem happen only when something
                // was selected; with nothing checked the click changes nothing.
                this.bindView();
                notAlert.DeleteOldItem(user);
                return;
            }
        }
        else if (ViewState["UserName"].ToString() == "1")
        {
            string ihfValue = Oper.AllSelectItem(this.rptIProjectHF, "CBSelect", false);
            if (ihfValue != "")
            {
                notAlert.Insert(NotAlertType.IProjectTimeAlert, user, ihfValue, dt.ToShortDateString());
                this.bindView();
                notAlert.DeleteOldItem(user);
            }
        }
    }
}

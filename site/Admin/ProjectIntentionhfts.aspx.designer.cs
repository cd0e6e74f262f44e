public partial class Admin_ProjectIntentionhfts {
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox txtPName;
    protected global::System.Web.UI.WebControls.TextBox txtServerIDate;
    protected global::System.Web.UI.WebControls.TextBox txtBeizhu;
}

public partial class Admin_IndentionProjectHFInsert {
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox txtHFDate;
    protected global::System.Web.UI.WebControls.TextBox txtBeizhu;
    protected global::System.Web.UI.WebControls.Button btnSubmit;
    protected global::System.Web.UI.WebControls.Button btnSaveBack;
    protected global::System.Web.UI.WebControls.Button btnBack;
}

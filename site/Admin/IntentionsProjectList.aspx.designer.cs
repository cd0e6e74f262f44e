public partial class Admin_IntentionsProjectList {
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox txtQuery;
    protected global::System.Web.UI.WebControls.Button btnQuery;
    protected global::System.Web.UI.WebControls.Button btnShowAll;
    protected global::System.Web.UI.WebControls.Literal litNew;
    protected global::System.Web.UI.WebControls.GridView TableView;
    protected global::System.Web.UI.WebControls.Button btnPTestAll;
    protected global::Wuqi.Webdiyer.AspNetPager PagerButtom;
}

public partial class DH_PopupPanel {
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Literal litUl;
    protected global::System.Web.UI.WebControls.Repeater rptNotVerifyProject;
    protected global::System.Web.UI.WebControls.Repeater rptServiceTx;
    protected global::System.Web.UI.WebControls.Repeater rptNotCompleteProject;
    protected global::System.Web.UI.WebControls.Repeater rptIProjectHF;
    protected global::System.Web.UI.WebControls.Repeater rptNotPayment;
    protected global::System.Web.UI.WebControls.RadioButtonList rblSetDay;
    protected global::System.Web.UI.WebControls.Button btnSubmit;
}

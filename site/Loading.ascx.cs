/*
 * Adds the CSS for a hidden, half-transparent, full-window overlay class to the page head each
 * time the control loads.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Loading : System.Web.UI.UserControl
{

    private const string STYLE = "<style>.overlay {width:100%; height:100%;filter:alpha(opacity=50);-moz-opacity:0.5;-khtml-opacity: 0.5;opacity: 0.5;background:#F6F6F6;position:absolute;top:0; left:0;z-index:9999999;display:none; }</style>";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Page.Header is null unless the page's head element has runat="server".
        this.Page.Header.Controls.Add(new LiteralControl(STYLE));
    }
}

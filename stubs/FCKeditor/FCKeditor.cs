// Stand-in for the FCKeditor.Net library (FredCK.FCKeditorV2.FCKeditor), written for this project.
// Only what the project's code uses: Value, kept in ViewState, edited in a plain <textarea>
// whose posted text becomes Value again.
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;

namespace FredCK.FCKeditorV2
{
    public class FCKeditor : Control, IPostBackDataHandler
    {
        public string Value
        {
            get { object o = ViewState["Value"]; return o == null ? "" : (string)o; }
            set { ViewState["Value"] = value; }
        }

        protected override void OnInit(System.EventArgs e)
        {
            base.OnInit(e);
            if (Page != null) Page.RegisterRequiresPostBack(this);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<textarea name=\"" + HttpUtility.HtmlAttributeEncode(UniqueID) + "\" id=\""
                + HttpUtility.HtmlAttributeEncode(ClientID) + "\" rows=\"12\" cols=\"80\">\r\n"
                + HttpUtility.HtmlEncode(Value) + "</textarea>");
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted != null) Value = posted;
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }
    }
}

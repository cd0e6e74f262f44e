// Stand-in for the AspNetPager library (Wuqi.Webdiyer.AspNetPager), written for this project.
// Only what the project's code and markup use: RecordCount, CurrentPageIndex (1-based),
// PageSize, PageChanged. Page links post back through __doPostBack(UniqueID, 'N').
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        private static readonly object EventPageChanged = new object();

        public int RecordCount
        {
            get { object o = ViewState["RecordCount"]; return o == null ? 0 : (int)o; }
            set { ViewState["RecordCount"] = value < 0 ? 0 : value; }
        }

        public int CurrentPageIndex
        {
            get { object o = ViewState["CurrentPageIndex"]; return o == null ? 1 : (int)o; }
            set { ViewState["CurrentPageIndex"] = value < 1 ? 1 : value; }
        }

        public int PageSize
        {
            get { object o = ViewState["PageSize"]; return o == null ? 10 : (int)o; }
            set { ViewState["PageSize"] = value < 1 ? 1 : value; }
        }

        public event EventHandler PageChanged
        {
            add { Events.AddHandler(EventPageChanged, value); }
            remove { Events.RemoveHandler(EventPageChanged, value); }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            int n;
            if (!int.TryParse(eventArgument, out n)) return;
            int count = Pages();
            if (n > count) n = count;
            CurrentPageIndex = n;
            EventHandler h = (EventHandler)Events[EventPageChanged];
            if (h != null) h(this, EventArgs.Empty);
        }

        private int Pages()
        {
            int count = (RecordCount + PageSize - 1) / PageSize;
            return count < 1 ? 1 : count;
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int count = Pages();
            int cur = CurrentPageIndex;
            if (cur > count) cur = count;
            writer.Write("<span>共 " + RecordCount + " 条记录</span>");
            if (count <= 1) return;
            if (Page != null) Page.VerifyRenderingInServerForm(this);

            writer.Write(" ");
            Link(writer, 1, "首页", cur);
            Link(writer, cur - 1 < 1 ? 1 : cur - 1, "上一页", cur);
            int first = cur - 5 < 1 ? 1 : cur - 5;
            int last = first + 9 > count ? count : first + 9;
            if (last - first < 9) first = last - 9 < 1 ? 1 : last - 9;
            for (int i = first; i <= last; i++)
                Link(writer, i, i.ToString(), cur);
            Link(writer, cur + 1 > count ? count : cur + 1, "下一页", cur);
            Link(writer, count, "尾页", cur);
            writer.Write(" <span>第 " + cur + "/" + count + " 页</span>");
        }

        private void Link(HtmlTextWriter writer, int page, string text, int cur)
        {
            if (page == cur)
            {
                writer.Write("<span>" + HttpUtility.HtmlEncode(text) + "</span> ");
                return;
            }
            string href = Page.ClientScript.GetPostBackClientHyperlink(this, page.ToString());
            writer.Write("<a href=\"" + HttpUtility.HtmlAttributeEncode(href) + "\">" + HttpUtility.HtmlEncode(text) + "</a> ");
        }
    }
}

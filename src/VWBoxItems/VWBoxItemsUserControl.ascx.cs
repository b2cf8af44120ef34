/*
 * Renders the items of a configured SharePoint list as clickable image blocks. CreateEditorParts
 * attaches the WPEdit panel, which writes the site URL and list GUID into the two shared
 * personalizable properties. OnInit builds the control tree containing Literal1 and wires
 * Page_Load to the Load event. On a first request, Page_Load reads those properties, queries the
 * list and writes the assembled HTML into Literal1.
 */
using Microsoft.SharePoint;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace RalteNix.VWBoxItems
{
    [ToolboxItemAttribute(false)]
    public partial class VWBoxItems : WebPart
    {
        public override EditorPartCollection CreateEditorParts()
        {
            var sampleEditorPartList = new List<EditorPart>();
            RalteNix.VWBoxItems.Code.WPEdit sampleEditorPart = new RalteNix.VWBoxItems.Code.WPEdit();
            // Deriving the ID from this part's own ID keeps the editor parts of several instances
            // on one page distinct.
            sampleEditorPart.ID = this.ID + "_sampleEditorPart";
            sampleEditorPart.Title = "انتخاب ستون های خواسته شده";
            sampleEditorPartList.Add(sampleEditorPart);

            // The framework's standard editor parts are merged with this one, so both appear in
            // the tool pane.
            return new System.Web.UI.WebControls.WebParts.EditorPartCollection(base.CreateEditorParts(), sampleEditorPartList);
        }



        //متغیر های تنظیم شده جهت نمایش در قالب
        [Personalizable(PersonalizationScope.Shared)]
        public string _SiteUrl { get; set; }
        [Personalizable(PersonalizationScope.Shared)]
        public string _ListName { get; set; }



        public VWBoxItems()
        {
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // InitializeControl adds Literal1 to the tree and subscribes Page_Load, so it must run
            // before Load fires.
            InitializeControl();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // On postbacks Literal1 keeps its text through view state, so the list is read
                // only on the first request.
                if (!Page.IsPostBack)
                {


                    using (SPSite site = new SPSite(_SiteUrl))
                    {
                        {
                            using (SPWeb web = site.OpenWeb())
                            {
                                // new Guid throws on a null or malformed _ListName, and the empty
                                // catch swallows that exception, leaving Literal1 with no text.
                                SPList list = web.Lists[new Guid(_ListName)];
                                string output = "";

                                SPQuery oQuery = new SPQuery();
                                // The items are sorted ascending by the list field whose internal
                                // name is OrderBy.
                                oQuery.Query = @"<OrderBy><FieldRef Name='OrderBy' Ascending='TRUE' /></OrderBy>";
                                SPListItemCollection items = list.GetItems(oQuery);
                                string link = "";
                                foreach (SPListItem item in items)
                                {

                                    // The click handler is added only when the Url column has a
                                    // value that WebLink.IsSafe accepts. That value is
                                    // JavaScript-encoded for the single-quoted string, then
                                    // attribute-encoded for the double-quoted onclick attribute.
                                    link = item["Url"] != null && WebLink.IsSafe(item["Url"].ToString()) ?
                                                  "onclick=\"document.location='" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(item["Url"].ToString())) + "'\"" : "";
                                    // The image source joins the web URL and the item's path with
                                    // a slash: web URL W and item path Lists/Pics/a.png give
                                    // W/Lists/Pics/a.png. The source and the title are
                                    // HTML-encoded.
                                    output = output +
                                        "<div " + link + " class='lp-content-block lp-content-advanced'><table  cellspacing='0' celppading='0' class='tdicond'><tr><td class='image-panel'><img src='" +
                                        HttpUtility.HtmlEncode(web.Url + "/" + item.Url) + "' class='lp-content-block img' /></td></tr><tr><td class='ng-binding'>" +
                                        HttpUtility.HtmlEncode(item.Title) + "</td></tr></table></div>";
                                }

                                Literal1.Text = output;
                            }
                        }

                    }
                }

            }
            catch
            {
            }
        }
    }
}

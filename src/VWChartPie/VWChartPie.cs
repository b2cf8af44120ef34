/*
 * Renders a pie-chart data series from a SharePoint list, with one entry per distinct Status value
 * and the number of items that carry it. Shared personalized properties hold the site URL and list
 * GUID, which the editor part from CreateEditorParts supplies. Page_Load reads those properties,
 * opens the site, groups the items, re-counts each group with a CAML query and writes the series
 * into Literal1 as JavaScript array fragments.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using System.Web.UI.WebControls;

using System.Data;
using System.Linq;
using RalteNix.VWChartPie.Code;

namespace RalteNix.VWChartPie
{
    [ToolboxItemAttribute(false)]
    public partial class VWChartPie : WebPart
    {
        /// <summary>
        /// Adds the project's own editor part after the built-in ones, giving it an ID built from
        /// this part's ID plus a fixed suffix.
        /// </summary>
        public override EditorPartCollection CreateEditorParts()
        {
            List<EditorPart> editorParts = new List<EditorPart>();
            Code.WPEdit customEditorPart = new Code.WPEdit();
            customEditorPart.ID = this.ID + "_sampleEditorPart";
            customEditorPart.Title = "انتخاب ستون های خواسته شده";
            editorParts.Add(customEditorPart);

            return new EditorPartCollection(base.CreateEditorParts(), editorParts);
        }
        [Personalizable(PersonalizationScope.Shared)]
        public string _SiteUrl { get; set; }
        [Personalizable(PersonalizationScope.Shared)]
        public string _ListName { get; set; }

        public VWChartPie()
        {

        }


        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            InitializeControl();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                using (SPSite site = new SPSite(_SiteUrl))
                {

                    using (SPWeb web = site.OpenWeb())
                    {
                        var list = web.Lists[new Guid(_ListName)];

                        var items = list.GetItems().Cast<SPListItem>().ToList();
                        SPQuery query=null;
                        SPListItemCollection citems = null;
                        // Items with a null Status fall into a placeholder key, so Status values
                        // A, A and empty give the groups A and the placeholder.
                        var groups = items.GroupBy(item => item["Status"] != null ? item["Status"].ToString():"خالی").ToList();
                        var _chart = "";

                        foreach (var g in groups)
                        {
                            query = new SPQuery();
                            // For the placeholder group the filter becomes IsNull OR equals the
                            // placeholder text, so the count includes items with an empty Status.
                            // Escape keeps XML characters in the key from breaking the CAML.
                            query.Query = @"<Where>" + (g.Key == "خالی" ? "<Or><IsNull><FieldRef Name='Status' /></IsNull>" : "") + @"
                                            <Eq>
                                              <FieldRef Name='Status' />
                                              <Value Type='Text'>" + System.Security.SecurityElement.Escape(g.Key) + @"</Value>
                                            </Eq>" + (g.Key == "خالی" ? "</Or>" : "") + @"
                                          </Where>
                                          <OrderBy>
                                            <FieldRef Name='Status' Ascending='TRUE' />
                                          </OrderBy>";



                            citems = list.GetItems(query);

                            // Each group appends a fragment like ['A',2], and a trailing comma
                            // follows the last one. The count comes from the query above, not from
                            // the in-memory group.
                            _chart += "['"+ System.Web.HttpUtility.JavaScriptStringEncode(g.Key) + "'," + citems.Count + "],";
                        }



                        Literal1.Text = _chart;
                    }
                }
            }
            catch { }
        }
    }
}

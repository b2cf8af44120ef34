/*
 * Builds the link list of a network graph from a SharePoint list. A fixed root node links to every
 * distinct item Title, and each Title links to the Branch2 value of every item that has that
 * Title. The site URL and list GUID come from shared properties set through WPEdit. Page_Load
 * opens the site, groups the items by Title, queries each group ordered by the OrderBy field and
 * writes the pairs into Literal1.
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
using RalteNix.VWGraphicNetwork.Code;

namespace RalteNix.VWGraphicNetwork
{
    [ToolboxItemAttribute(false)]
    public partial class VWGraphicNetwork : WebPart
    {
        public override EditorPartCollection CreateEditorParts()
        {
            List<EditorPart> editorParts = new List<EditorPart>();
            Code.WPEdit customEditorPart = new  Code.WPEdit();
            customEditorPart.ID = this.ID + "_sampleEditorPart";
            customEditorPart.Title = "انتخاب ستون های خواسته شده";
            editorParts.Add(customEditorPart);

            return new EditorPartCollection(base.CreateEditorParts(), editorParts);
        }
        [Personalizable(PersonalizationScope.Shared)]
        public string _SiteUrl { get; set; }
        [Personalizable(PersonalizationScope.Shared)]
        public string _ListName { get; set; }

        public VWGraphicNetwork()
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
                        // Grouping only yields the distinct titles. The items of each title are
                        // fetched again by the query below.
                        var groups = items.GroupBy(item => item.Title).ToList();
                        var _links = "";

                        foreach (var g in groups)
                        {
                            // The root link is added before the title's own branch links. With
                            // root label R, titles X (branches a, b) and Y (branch c) produce
                            // ['R','X'],['X','a'],['X','b'],['R','Y'],['Y','c'], followed by a
                            // trailing comma.
                            _links += "['مدیریت دانش', '" + System.Web.HttpUtility.JavaScriptStringEncode(g.Key) + "']," ;
                            query = new SPQuery();
                            query.Query = @"<Where>
                                            <Eq>
                                              <FieldRef Name='Title' />
                                              <Value Type='Text'>" + System.Security.SecurityElement.Escape(g.Key) + @"</Value>
                                            </Eq>
                                          </Where>
                                          <OrderBy>
                                            <FieldRef Name='OrderBy' Ascending='TRUE' />
                                          </OrderBy>";



                            citems = list.GetItems(query);
                            foreach (SPListItem citem in citems)
                            {
                                // A null Branch2 becomes an empty string, which gives a link from
                                // the title to an empty node name.
                                _links += "['"+ System.Web.HttpUtility.JavaScriptStringEncode(g.Key) + "', '" + System.Web.HttpUtility.JavaScriptStringEncode(citem["Branch2"] != null ? citem["Branch2"].ToString():"") +  "'],";
                            }
                        }



                        Literal1.Text = _links;
                    }
                }
            }
            catch { }
        }
    }
}

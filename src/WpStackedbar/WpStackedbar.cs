/*
 * Draws a Highcharts bar chart of the current user's items in a SharePoint list, with one bar per
 * Status value. Page_Load first looks the user up in a second, per-user list. The ID of the first
 * matching row then filters the data list through its UserInformation lookup. Items are grouped by
 * Status and each group is counted with its own CAML query. Category names and counts are emitted
 * in the same loop, so both arrays stay aligned in the script written to Literal1.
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
using RalteNix.WpStackedbar.Code;


namespace RalteNix.WpStackedbar
{
    [ToolboxItemAttribute(false)]
    public partial class WpStackedbar : WebPart
    {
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
        [Personalizable(PersonalizationScope.Shared)]
        public string _PersonalList { get; set; }

        public WpStackedbar()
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
                        var personalList = web.Lists[new Guid(_PersonalList)];
                        SPQuery query = new SPQuery();
                        // SharePoint replaces UserID with the current user's ID, so this matches
                        // rows whose user field points at whoever is viewing the page.
                        query.Query = @"<Where>
                                        <Eq>
                                          <FieldRef Name='user' />
                                          <Value Type='Integer'><UserID/></Value>
                                        </Eq>
                                      </Where>";
                        var userInformations = personalList.GetItems(query);
                        // With no matching row, the literal is not set and no chart is emitted.
                        // With several matching rows, only the first is used.
                        if (userInformations.Count != 0)
                        {
                            var list = web.Lists[new Guid(_ListName)];
                            
                           
                            query = new SPQuery();
                            query.Query = @"<Where>
                                        <Eq>
                                          <FieldRef Name='UserInformation' LookupId='TRUE' />
                                          <Value Type='Lookup'>"+userInformations[0].ID+ @"</Value>
                                        </Eq>
                                      </Where>";



                            var items = list.GetItems(query).Cast<SPListItem>().ToList();

                            SPListItemCollection bitems = null;

                            // Null Status values share a placeholder key, so Status values A, A
                            // and empty give the groups A and the placeholder.
                            var groups = items.GroupBy(item => item["Status"] != null ? item["Status"].ToString() : "خالی").ToList();
                            var _count = "";
                            var groupname = "";

                            foreach (var g in groups)
                            {
                                query = new SPQuery();
                                // And joins the user filter with the status test. For the
                                // placeholder group, that test is itself IsNull OR equals the
                                // placeholder text, which keeps And at two children.
                                query.Query = @"<Where><And>
                                        <Eq>
                                          <FieldRef Name='UserInformation' LookupId='TRUE' />
                                          <Value Type='Lookup'>" + userInformations[0].ID + @"</Value>
                                        </Eq>" + (g.Key == "خالی" ? "<Or><IsNull><FieldRef Name='Status' /></IsNull>" : "") + @"
                                        <Eq>
                                          <FieldRef Name='Status' />
                                          <Value Type='Text'>"+System.Security.SecurityElement.Escape(g.Key)+ @"</Value>
                                        </Eq>" + (g.Key == "خالی" ? "</Or>" : "") + @"
                                      </And></Where>
                                      <OrderBy>
                                        <FieldRef Name='Status' Ascending='TRUE' />
                                      </OrderBy>";



                                bitems = list.GetItems(query);
                                // Counts and names grow in step. Groups A (2 items) and the
                                // placeholder (1 item) give data 2,1, and categories
                                // 'A','placeholder', each with a trailing comma.
                                _count += bitems.Count + ",";
                                groupname += "'"+System.Web.HttpUtility.JavaScriptStringEncode(g.Key)+"',";
                            }



                            // The chart targets an element with id containerbar. That element must
                            // exist on the page, with Highcharts loaded, before this script runs.
                            Literal1.Text = @"<script> Highcharts.chart('containerbar', {chart: { type: 'bar',style: {fontFamily: 'tahoma'}}, title: { text: '' }, xAxis: { categories: ["+ groupname + "]},yAxis: { min: 0, title: {     text: '' }},legend: { reversed: true},plotOptions: { series: {     stacking: 'normal' }},series: [{name: '',data: ["+ _count + "]}]    });</script>";
                        }
                    }
                }
            }
            catch { }
        }
    }
}

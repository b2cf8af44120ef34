/*
 * Renders a limited number of items from one SharePoint list as table cells inside the generated
 * markup's single table row, each with an image and a title, and links an item when its Url field
 * passes WebLink.IsSafe. The three shared personalizable strings are filled in through the WPEdit
 * editor part that CreateEditorParts adds. Page_Load reads them to open the site, find the list by
 * GUID and cap the row count. OnInit must call InitializeControl so that Literal1 exists and
 * Page_Load is attached before Load fires.
 */
using System;

using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using System.Web.UI.WebControls;

namespace RalteNix.BartarinSherkat
{
    [ToolboxItemAttribute(false)]
    public partial class BartarinSherkat : WebPart
    {
        public override EditorPartCollection CreateEditorParts()
        {
            var editorParts = new List<EditorPart>();          
            var customEditorPart = new RalteNix.BartarinSherkat.Code.WPEdit();
            // Deriving the ID from the web part's own ID keeps the editor parts of several
            // instances on one page distinct.
            customEditorPart.ID = this.ID + "_sampleEditorPart";
            customEditorPart.Title = "انتخاب ستون های خواسته شده";
            editorParts.Add(customEditorPart);
            // Combines the default editor parts with the custom one so both appear in the tool
            // pane.
            return new EditorPartCollection(base.CreateEditorParts(), editorParts);
        }


        [Personalizable(PersonalizationScope.Shared)]
        public string _SiteUrl
        {
            get;
            set;
        }


        [Personalizable(PersonalizationScope.Shared)]
        public string _ListGuid
        {
            get;
            set;
        }

        [Personalizable(PersonalizationScope.Shared)]
        public string _DispUrl
        {
            get;
            set;
        }



        #region WebPart Default
        public BartarinSherkat()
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
                using (SPSite mysite = new SPSite(_SiteUrl))
                {
                    using (SPWeb myweb = mysite.OpenWeb())
                    {
                        SPList myList = myweb.Lists[new Guid(_ListGuid)];
                        SPQuery queri = new SPQuery();
                        queri.Query = "<OrderBy><FieldRef Name='OrderBy' Ascending='TRUE'/></OrderBy>";
                        // _DispUrl is read as the row limit: "5" returns at most five items, an
                        // empty value falls back to 10, and non-numeric text throws, which the
                        // empty catch absorbs, leaving Literal1 without rows.
                        queri.RowLimit = !string.IsNullOrEmpty(_DispUrl) ? Convert.ToUInt32(_DispUrl) : 10;
                        SPListItemCollection MyCollect = myList.GetItems(queri);
                        string tdconstracion = "";
                        foreach (SPListItem item in MyCollect)
                        {
                            string imgSrc = HttpUtility.HtmlAttributeEncode(myweb.Url + "/" + item.Url);
                            string title = HttpUtility.HtmlEncode(item.Title);
                            // Items with no Url value, or whose value WebLink.IsSafe rejects, get
                            // the same cell without the anchor.
                            if (item["Url"] != null && WebLink.IsSafe(item["Url"].ToString()))
                            {
                                tdconstracion += "<td class='Behtarintdright'><a target='_blank' href='" + HttpUtility.HtmlAttributeEncode(item["Url"].ToString()) + "'><div class='bartarinthtd'><img style='width:35px' border='0' src='" + imgSrc + "' class='BehtarinImg' /><div class='titlebehtarin'>" + title + "</div></div></a></td>";
                            }
                            else
                            {
                                tdconstracion += "<td class='Behtarintdright'><div class='bartarinthtd'><img style='width:35px' src='" + imgSrc + "' class='BehtarinImg' /><div class='titlebehtarin'>" + title + "</div></div></td>";
                            }

                        }
                        Literal1.Text = tdconstracion;
                    }
                }
            }
            catch
            {

            }
        }
        #endregion
    }
}

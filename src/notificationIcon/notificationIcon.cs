/*
 * Shows two notification icons, each a link with a badge counting the SharePoint list items that
 * match a CAML query. The site URL, list GUIDs, queries and link targets are shared personalizable
 * properties, edited through the WPEdit part that CreateEditorParts adds. On the first request
 * only, Page_Load opens the site and runs both queries, writing markup into Literal3 and Literal4.
 * Each query sits in its own try/catch, so a failure in one leaves the other icon intact and only
 * emits a hidden div with the message.
 */
using System;
using System.Security.Permissions;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using System.ComponentModel;
using System.Collections.Generic;
using System.Web;

namespace RalteNix.notificationIcon
{
    [ToolboxItemAttribute(false)]
    public partial class notificationIcon : WebPart
    {

        /// <summary>
        /// Joins the built-in editor parts with WPEdit. Its ID is derived from this part's ID so it
        /// stays unique per instance: a part with ID "g_1" gets "g_1_sampleEditorPart".
        /// </summary>
        public override EditorPartCollection CreateEditorParts()
        {
            List<EditorPart> editorParts = new List<EditorPart>();
            // Add your custom editor part to the part's editor parts. 
            
            Code.WPEdit editorPart = new Code.WPEdit();
            editorPart.ID = this.ID + "_sampleEditorPart";
            editorPart.Title = "انتخاب ستون های خواسته شده";

            editorParts.Add(editorPart);

            return new EditorPartCollection(base.CreateEditorParts(), editorParts);
        }
        /// <summary>
        /// Shared scope stores one value for all users, not one per user. WPEdit reads and sets
        /// these properties by name, so renaming one means changing both files.
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        public string _SiteUrl { get; set; }
        [Personalizable(PersonalizationScope.Shared)]
        public string _ListName { get; set; }
        [Personalizable(PersonalizationScope.Shared)]
        public string _FavListName { get; set; }
        [Personalizable(PersonalizationScope.Shared)]
        public string _FavQuery { get; set; }
        [Personalizable(PersonalizationScope.Shared)]
        public string _FavFQuery { get; set; }
        [Personalizable(PersonalizationScope.Shared)]
        public string _Favtagay { get; set; }
        [Personalizable(PersonalizationScope.Shared)]
        public string _FavFtagay { get; set; }
       

        public notificationIcon()
        {
        }

        /// <summary>
        /// Raises the System.Web.UI.Control.Init event.
        /// </summary>
        /// <param name="e">An System.EventArgs that contains the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            InitializeControl();
        }

        /// <summary>
        /// Counts are built only when the page is not a postback. The outer try catches failures
        /// before the per-icon blocks, such as an empty or unknown _SiteUrl making the SPSite
        /// constructor throw.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!this.Page.IsPostBack)
                {
                   

                    // The using blocks dispose the SPSite and the SPWeb it opens, even when a
                    // query throws.
                    using (SPSite site = new SPSite(_SiteUrl))
                    {
                        using (SPWeb web = site.OpenWeb())
                        {
                            // One variable serves both queries, but each block assigns a fresh
                            // SPQuery so settings from the first never carry into the second.
                            SPQuery queries = null;
                            #region Envolve
                            try
                            {
                                // A null or malformed _ListName makes new Guid throw, and an
                                // unknown GUID makes the Lists indexer throw; both end in this
                                // block's catch.
                                SPList lst = web.Lists[new Guid(_ListName)];
                                queries = new SPQuery();
                                // The fallback selects items whose AssignedTo is the current user
                                // or one of the current user's groups, and whose Status equals
                                // neither of the two text values. It is used when _FavQuery is
                                // null or empty.
                                queries.Query = !string.IsNullOrEmpty(_FavQuery) ? _FavQuery : "<Where><And><Or><Membership Type='CurrentUserGroups'><FieldRef Name='AssignedTo'/></Membership><Eq><FieldRef Name='AssignedTo'/><Value Type='Integer'><UserID/></Value></Eq></Or><And><Neq><FieldRef Name='Status'/><Value Type='Text'>کامل شده</Value></Neq><Neq><FieldRef Name='Status'/><Value Type='Text'>خاتمه یافته</Value></Neq></And></And></Where>";

                                // The collection's Count becomes the badge number: three matching
                                // items show "3".
                                SPListItemCollection itemss = lst.GetItems(queries);
                                Literal3.Text = "<a title='' href='" + _Favtagay + "' >" +
                                                  "<div class='icon-button' style='width: 26px;min-width: 26px;background: transparent;'>" +
                                                        "<span class='material-icons'>" +
                                                            "<img src='/images/envolve.png' class='homeIcon envolveicon' data-themekey='#' style='width: 26px;height: 25px;margin-right: 32px;'/>" +
                                                        "</span>" +
                                                        "<span class='icon-button__badge'>" + itemss.Count + "</span>" +
                                                  "</div>";
                            }
                            catch (Exception ex)
                            {
                                // The message goes into a hidden div, so the icon disappears but
                                // the reason stays in the page source.
                                Literal3.Text = "<div style='display:none'>" + ex.Message + "</div>";
                            }
                            #endregion
                            #region
                            try
                            {
                                // Same steps as the first icon, using the second list, query and
                                // link.
                                SPList lstF = web.Lists[new Guid(_FavListName)];
                                queries = new SPQuery();
                                queries.Query = !string.IsNullOrEmpty(_FavFQuery) ? _FavFQuery : "<Where><And><Or><Membership Type='CurrentUserGroups'><FieldRef Name='AssignedTo'/></Membership><Eq><FieldRef Name='AssignedTo'/><Value Type='Integer'><UserID/></Value></Eq></Or><And><Neq><FieldRef Name='Status'/><Value Type='Text'>کامل شده</Value></Neq><Neq><FieldRef Name='Status'/><Value Type='Text'>خاتمه یافته</Value></Neq></And></And></Where>";
                                SPListItemCollection itemssF = lstF.GetItems(queries);
                                // An empty _FavFtagay falls back to "#", so the link stays on the
                                // current page.
                                Literal4.Text = "<a href='" + (!string.IsNullOrEmpty(_FavFtagay) ? _FavFtagay : "#") + "'>" +
                                                  "<div class='icon-button'  style='width: 26px;min-width: 26px;background: transparent;'>" +
                                                        "<span class='material-icons'>" +
                                                            "<img src='/images/Bell.png' class='homeIcon  envolveicon' data-themekey='#' style='width: 26px;height: 25px;margin-right: 32px;'>" +
                                                        "</span>" +
                                                        "<span class='icon-button__badge'>" + itemssF.Count + "</span>" +
                                                  "</div>";
                            }
                            catch (Exception ex)
                            {
                                Literal4.Text = "<div style='display:none'>" + ex.Message + "</div>";
                            }
                            #endregion
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only failures outside the two inner blocks reach here; the message is
                // HTML-encoded before it is shown.
                Literal1.Text = HttpUtility.HtmlEncode(ex.Message);
            }
        }
    }
}

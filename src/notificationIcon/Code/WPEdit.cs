/*
 * Builds the tool-pane editor for the notificationIcon web part, with seven label and text box
 * pairs. OnInit creates the pairs, CreateChildControls puts them on the page, SyncChanges fills
 * the boxes from the web part's shared properties, and ApplyChanges writes the boxes back. Each
 * text box maps to exactly one property, so a new setting has to be added in all four methods to
 * round-trip.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;

namespace RalteNix.notificationIcon.Code
{
    /// <summary>
    /// As an EditorPart, the web part framework calls SyncChanges to load the boxes when the pane
    /// opens and ApplyChanges when the user applies or confirms.
    /// </summary>
    class WPEdit : EditorPart
    {
        /// <summary>
        /// The site URL pair feeds _SiteUrl, which the web part passes to the SPSite constructor.
        /// </summary>
        Label lblSiteUrl;
        TextBox txtSiteUrl;
        #region
        /// <summary>
        /// The web part parses this box's text with new Guid, so it must hold a GUID and not a list
        /// title.
        /// </summary>
        Label lblListGuid;
        TextBox txtListGuid;

        /// <summary>
        /// Despite the field name, this text is also parsed as a GUID, for the second icon's list.
        /// </summary>
        Label lblFavListName;
        TextBox txtFavListName;



        /// <summary>
        /// These query boxes hold CAML Where markup; leaving one empty makes the web part use its
        /// built-in query.
        /// </summary>
        Label lblFavQuery;
        TextBox txtFavQuery;


        Label lblFavFQuery;
        TextBox txtFavFQuery;

        /// <summary>
        /// Link target of the first icon, inserted into the href as typed with no fallback.
        /// </summary>
        Label lblFavtagay;
        TextBox txtFavtagay;

        /// <summary>
        /// Link target of the second icon; the web part uses "#" when this is empty.
        /// </summary>
        Label lblFavFtagay;
        TextBox txtFavFtagay;


        #endregion
        

        /// <summary>
        /// The fields are assigned here rather than in CreateChildControls so they are non-null
        /// whenever SyncChanges or ApplyChanges read them; the fixed IDs keep posted values bound
        /// to the same boxes across postbacks.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            lblSiteUrl = new Label();
            txtSiteUrl = new TextBox();
            txtSiteUrl.Width = 350;
            lblSiteUrl.ID = "lblSiteUrl";
            lblSiteUrl.Text = "آدرس سایت را وارد کنید";
            txtSiteUrl.ID = "txtSiteUrl";
            #region
            lblListGuid = new Label();
            txtListGuid = new TextBox();
            txtListGuid.Width = 350;
            lblListGuid.ID = "lblListGuid";
            lblListGuid.Text = "شناسه لیست را وارد کنید";
            txtListGuid.ID = "txtListGuid";

            lblFavListName = new Label();
            txtFavListName = new TextBox();
            txtFavListName.Width = 350;
            lblFavListName.ID = "lblFavListName";
            lblFavListName.Text = "شناسه لیست 2 را وارد کنید";
            txtFavListName.ID = "txtFavListName";


            lblFavQuery = new Label();
            txtFavQuery = new TextBox();
            txtFavQuery.Width = 350;
            // Multi-line because a CAML query is long XML.
            txtFavQuery.TextMode = TextBoxMode.MultiLine;
            lblFavQuery.ID = "lblFavQuery";
            lblFavQuery.Text = "کوری استرینگ را وارد نمایید.";
            txtFavQuery.ID = "txtFavQuery";


            lblFavFQuery = new Label();
            txtFavFQuery = new TextBox();
            txtFavFQuery.Width = 350;
            txtFavFQuery.TextMode = TextBoxMode.MultiLine;
            lblFavFQuery.ID = "lblFavFQuery";
            lblFavFQuery.Text = "کوری استرینگ  2را وارد نمایید.";
            txtFavFQuery.ID = "txtFavFQuery";

            lblFavtagay = new Label();
            txtFavtagay = new TextBox();
            txtFavtagay.Width = 350;
            lblFavtagay.ID = "lblFavtagay";
            lblFavtagay.Text = "url وارد نمایید";
            txtFavtagay.ID = "txtFavtagay";


            lblFavFtagay = new Label();
            txtFavFtagay = new TextBox();
            txtFavFtagay.Width = 350;
            lblFavFtagay.ID = "lblFavFtagay";
            lblFavFtagay.Text = "url وارد نمایید";
            txtFavFtagay.ID = "txtFavFtagay";

             
            #endregion
        }

        /// <summary>
        /// The order of the Add calls is the order the pairs appear in the pane, each pair followed
        /// by a line break.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.Controls.Add(lblSiteUrl);
            this.Controls.Add(txtSiteUrl);
            this.Controls.Add(new LiteralControl("<br/>"));
            #region
            this.Controls.Add(lblListGuid);
            this.Controls.Add(txtListGuid);
            this.Controls.Add(new LiteralControl("<br/>"));

            this.Controls.Add(lblFavListName);
            this.Controls.Add(txtFavListName);
            this.Controls.Add(new LiteralControl("<br/>"));

            this.Controls.Add(lblFavQuery);
            this.Controls.Add(txtFavQuery);
            this.Controls.Add(new LiteralControl("<br/>"));

            this.Controls.Add(lblFavFQuery);
            this.Controls.Add(txtFavFQuery);
            this.Controls.Add(new LiteralControl("<br/>"));


            this.Controls.Add(lblFavtagay);
            this.Controls.Add(txtFavtagay);
            this.Controls.Add(new LiteralControl("<br/>"));


            this.Controls.Add(lblFavFtagay);
            this.Controls.Add(txtFavFtagay);
            this.Controls.Add(new LiteralControl("<br/>"));

            #endregion
        }

        /// <summary>
        /// Text is copied without checks, so a bad GUID or query only fails later in the web part's
        /// Page_Load, where it is caught. If the edited part is not a notificationIcon nothing is
        /// written, yet true is still returned.
        /// </summary>
        public override bool ApplyChanges()
        {
            notificationIcon wp = this.WebPartToEdit as notificationIcon;
            if (wp != null)
            {
                wp._SiteUrl = txtSiteUrl.Text;
                #region
                wp._ListName = txtListGuid.Text;
                wp._FavListName = txtFavListName.Text;
                wp._FavQuery = txtFavQuery.Text;
                wp._FavFQuery = txtFavFQuery.Text;
                wp._Favtagay = txtFavtagay.Text;
                wp._FavFtagay = txtFavFtagay.Text;
                #endregion
            }

            return true;
        }
        /// <summary>
        /// Reverse of ApplyChanges: the stored values are copied into the boxes so the pane shows
        /// the current settings.
        /// </summary>
        public override void SyncChanges()
        {
            notificationIcon wp = this.WebPartToEdit as notificationIcon;
            if (wp != null)
            {
                txtSiteUrl.Text = wp._SiteUrl;
                #region
                txtListGuid.Text = wp._ListName;
                txtFavListName.Text = wp._FavListName;
                txtFavQuery.Text = wp._FavQuery;
                txtFavFQuery.Text = wp._FavFQuery;
                txtFavtagay.Text = wp._Favtagay;
                txtFavFtagay.Text = wp._FavFtagay;
                #endregion
            }

        }
    }
}

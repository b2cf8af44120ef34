/*
 * Supplies the tool-pane editor for BartarinSherkat: three labelled text boxes for the site URL,
 * the list GUID and the item count. The controls are created in OnInit and only added to the
 * control tree in CreateChildControls. SyncChanges copies the web part's shared properties into
 * the boxes and ApplyChanges copies the box text back, so the boxes must exist before either of
 * them runs.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace RalteNix.BartarinSherkat.Code
{
    class WPEdit : EditorPart
    {
        Label lblSiteUrl;
        TextBox txtSiteUrl;

        Label lblListGuidAlbum;
        TextBox txtListGuidAlbum;

        Label lblListDisplay;
        TextBox txtListDisplay;

                protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            lblSiteUrl = new Label();
            txtSiteUrl = new TextBox();
            txtSiteUrl.Width = 350;
            lblSiteUrl.ID = "lblSiteUrl";
            lblSiteUrl.Text = "آدرس سایت را وارد کنید";
            txtSiteUrl.ID = "txtSiteUrl";


            lblListGuidAlbum = new Label();
            txtListGuidAlbum = new TextBox();
            txtListGuidAlbum.Width = 350;
            lblListGuidAlbum.ID = "lblListGuidAlbum";
            lblListGuidAlbum.Text = "شناسه لیست  را وارد نمایید";
            txtListGuidAlbum.ID = "txtListGuidAlbum";


            lblListDisplay = new Label();
            txtListDisplay = new TextBox();
            txtListDisplay.Width = 350;
            lblListDisplay.ID = "lblListDisplay";
            lblListDisplay.Text = "تعداد موارد را مشخص کنید";
            txtListDisplay.ID = "txtListDisplay";


        }
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            Controls.Add(lblSiteUrl);
            Controls.Add(txtSiteUrl);
            // The line breaks stack each label and text box pair vertically.
            Controls.Add(new LiteralControl("<br/>"));


            Controls.Add(lblListGuidAlbum);
            Controls.Add(txtListGuidAlbum);
            Controls.Add(new LiteralControl("<br/>"));


            Controls.Add(lblListDisplay);
            Controls.Add(txtListDisplay);
            Controls.Add(new LiteralControl("<br/>"));


        }
        public override bool ApplyChanges()
        {
            // If the edited web part is not a BartarinSherkat, the cast yields null and nothing is
            // copied.
            BartarinSherkat wp = WebPartToEdit as BartarinSherkat;
            if (wp != null)
            {
                // Text is stored without validation, so a bad GUID or a non-numeric count only
                // surfaces when Page_Load parses it.
                wp._SiteUrl = txtSiteUrl.Text;
                wp._ListGuid = txtListGuidAlbum.Text;
                wp._DispUrl = txtListDisplay.Text;
            }
            // Returning true reports success even when the cast failed, so the tool pane accepts
            // the edit.
            return true;
        }

        public override void SyncChanges()
        {
            BartarinSherkat wp = WebPartToEdit as BartarinSherkat;
            if (wp != null)
            {
                txtSiteUrl.Text = wp._SiteUrl;
                txtListGuidAlbum.Text = wp._ListGuid;
                txtListDisplay.Text = wp._DispUrl;
            }
        }
    }
}

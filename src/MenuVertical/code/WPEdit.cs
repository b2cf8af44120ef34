/*
 * Supplies the tool-pane editor for the MenuVertical web part: five labelled text boxes mapped to
 * its _SiteUrl, _ListName, _PersonalList, _Url and _Text properties. The controls are built in
 * OnInit and attached in CreateChildControls, with a line break after each label and box pair.
 * SyncChanges copies the five properties into the boxes and ApplyChanges writes the box text back,
 * so both rely on OnInit having created the boxes first. The pattern matches the BartarinSherkat
 * editor part, extended to five fields.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace RalteNix.MenuVertical.code
{
    class WPEdit : EditorPart
    {
        Label lblSiteUrl;
        TextBox txtSiteUrl;
        Label lblListGuid;
        TextBox txtListGuid;

        Label lblPerListGuid;
        TextBox txtPerListGuid;

        Label lblPerListUrl;
        TextBox txtPerListUrl;

        Label lblPerListText;
        TextBox txtPerListText;
        /// <summary>
        /// Each control gets a fixed ID so posted text box values map back to the same controls
        /// across postbacks.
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

            lblListGuid = new Label();
            txtListGuid = new TextBox();
            txtListGuid.Width = 350;
            lblListGuid.ID = "lblListGuid";
            lblListGuid.Text = "شناسه لیست را وارد کنید";
            txtListGuid.ID = "txtListGuid";

            lblPerListGuid = new Label();
            txtPerListGuid = new TextBox();
            txtPerListGuid.Width = 350;
            lblPerListGuid.ID = "lblPerListGuid";
            lblPerListGuid.Text = "شناسه لیست گروه منو را وارد کنید";
            txtPerListGuid.ID = "txtPerListGuid";

            lblPerListUrl = new Label();
            txtPerListUrl = new TextBox();
            txtPerListUrl.Width = 350;
            lblPerListUrl.ID = "lblPerListUrl";
            lblPerListUrl.Text = "ادرس را وارد نمایید اینرانت";
            txtPerListUrl.ID = "txtPerListUrl";

            lblPerListText = new Label();
            txtPerListText = new TextBox();
            txtPerListText.Width = 350;
            lblPerListText.ID = "lblPerListText";
            lblPerListText.Text = "اسم تکس مورد نظر را وارد نمایید";
            txtPerListText.ID = "txtPerListText";
        }
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            Controls.Add(lblSiteUrl);
            Controls.Add(txtSiteUrl);
            Controls.Add(new LiteralControl("<br/>"));

            Controls.Add(lblListGuid);
            Controls.Add(txtListGuid);
            Controls.Add(new LiteralControl("<br/>"));

            Controls.Add(lblPerListGuid);
            Controls.Add(txtPerListGuid);
            Controls.Add(new LiteralControl("<br/>"));

            Controls.Add(lblPerListUrl);
            Controls.Add(txtPerListUrl);
            Controls.Add(new LiteralControl("<br/>"));

            Controls.Add(lblPerListText);
            Controls.Add(txtPerListText);
            Controls.Add(new LiteralControl("<br/>"));

        }
        public override bool ApplyChanges()
        {
            // A null cast result, which occurs when the edited part is not a MenuVertical, skips
            // the copy.
            MenuVertical wp = WebPartToEdit as MenuVertical;
            if (wp != null)
            {
               wp._SiteUrl = txtSiteUrl.Text;
               // The box named txtListGuid feeds _ListName, and every value is stored exactly as
               // typed, without checks.
               wp._ListName = txtListGuid.Text;
               wp._PersonalList = txtPerListGuid.Text;
               wp._Url = txtPerListUrl.Text;
               wp._Text = txtPerListText.Text;
            }
            // True is returned whether or not anything was copied.
            return true;
        }

        public override void SyncChanges()
        {
            MenuVertical wp = WebPartToEdit as MenuVertical;
            if (wp != null)
            {
                // These pairings must match those in ApplyChanges, or a value shown in one box
                // would be saved into a different property.
                txtSiteUrl.Text  = wp._SiteUrl;
                txtListGuid.Text  = wp._ListName;
                txtPerListGuid.Text  = wp._PersonalList;
                txtPerListUrl.Text = wp._Url;
                txtPerListText.Text = wp._Text;
            }
        }
    }
}

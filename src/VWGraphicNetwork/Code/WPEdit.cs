/*
 * Editor part that lets a page editor set the site URL and list GUID of a VWGraphicNetwork web
 * part. OnInit builds the labels and text boxes, and CreateChildControls places them. SyncChanges
 * copies the part's current values into the boxes, and ApplyChanges writes the boxes back to the
 * part's shared properties.
 */
using System;
using Microsoft.SharePoint;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace RalteNix.VWGraphicNetwork.Code
{
    class WPEdit : EditorPart
    {
        Label lblSiteUrl;
        TextBox txtSiteUrl;

        Label lblListGuid;
        TextBox txtListGuid;



        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            lblSiteUrl = new Label();
            txtSiteUrl = new TextBox();
            txtSiteUrl.Width = new Unit(350);
            lblSiteUrl.ID = "lblSiteUrl";
            lblSiteUrl.Text = "آدرس سایت را وارد کنید";
            txtSiteUrl.ID = "txtSiteUrl";
            
            lblListGuid = new Label();
            txtListGuid = new TextBox();
            txtListGuid.Width = new Unit(350);
            lblListGuid.ID = "lblListGuid";
            lblListGuid.Text = "شناسه لیست را وارد کنید";
            txtListGuid.ID = "txtListGuid";





        }

        // Create child controls

        protected override void CreateChildControls()
        {
            base.CreateChildControls();


            // The fields are created in OnInit, so this relies on OnInit having run first. Each
            // label and box pair is followed by a line break.
            Controls.Add(lblSiteUrl);
            Controls.Add(txtSiteUrl);
            Controls.Add(new LiteralControl("<br/>"));

            Controls.Add(lblListGuid);
            Controls.Add(txtListGuid);
            Controls.Add(new LiteralControl("<br/>"));

         
        }

        // Commit changes to custom properties

        public override bool ApplyChanges()
        {
            // If the edited part is not a VWGraphicNetwork, nothing is stored, yet true is still
            // returned.
            VWGraphicNetwork wps = WebPartToEdit as VWGraphicNetwork;

            if (wps != null)
            {
                
                wps._SiteUrl = txtSiteUrl.Text;
                wps._ListName = txtListGuid.Text;
            }

            return true;
        }

        // Refresh editor with current values

        public override void SyncChanges()
        {
            VWGraphicNetwork wps = WebPartToEdit as VWGraphicNetwork;

            if (wps != null)
            {
                txtSiteUrl.Text = wps._SiteUrl;
                txtListGuid.Text = wps._ListName;
            }
        }
    }
}

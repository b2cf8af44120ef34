/*
 * Provides the edit-mode panel where a VWChartPie web part's site URL and list identifier are
 * entered. OnInit builds two label and text-box pairs, and CreateChildControls lays them out one
 * pair per line. SyncChanges copies the part's stored _SiteUrl and _ListName into the boxes, and
 * ApplyChanges writes the box contents back. The values pass through exactly as typed and are not
 * checked here.
 */
using Microsoft.SharePoint;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace RalteNix.VWChartPie.Code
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

            //staticDeclartion
            lblSiteUrl = new Label();
            txtSiteUrl = new TextBox();
            txtSiteUrl.Width = 350;
            //staticInstantiation
            lblSiteUrl.ID = "lblSiteUrl";
            lblSiteUrl.Text = "آدرس سایت را وارد کنید";
            // The fixed IDs let the posted values map back to these same text boxes on the
            // postback that ApplyChanges reads.
            txtSiteUrl.ID = "txtSiteUrl";

            //staticDeclartion
            lblListGuid = new Label();
            txtListGuid = new TextBox();
            txtListGuid.Width = 350;
            //staticInstantiation
            lblListGuid.ID = "lblListGuid";
            lblListGuid.Text = "شناسه لیست را وارد کنید";
            txtListGuid.ID = "txtListGuid";
        }
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            // The fields were assigned in OnInit, which runs earlier in the page life cycle, so
            // these controls already exist when they are added.
            this.Controls.Add(lblSiteUrl);
            this.Controls.Add(txtSiteUrl);
            this.Controls.Add(new LiteralControl("<br/>"));
            this.Controls.Add(lblListGuid);
            this.Controls.Add(txtListGuid);
            this.Controls.Add(new LiteralControl("<br/>"));
        }


        public override bool ApplyChanges()
        {
            VWChartPie part = WebPartToEdit as VWChartPie;
            if (part != null)
            {
                part._SiteUrl = this.txtSiteUrl.Text;
                // The list GUID text is stored under _ListName unchanged.
                part._ListName = this.txtListGuid.Text;
            }
            // This returns true even when the edited part is not a VWChartPie, and in that case
            // nothing is stored.
            return true;
        }
        public override void SyncChanges()
        {
            VWChartPie part = WebPartToEdit as VWChartPie;
            if (part != null)
            {
                this.txtSiteUrl.Text = part._SiteUrl;
                this.txtListGuid.Text = part._ListName;
            }
        }
    }
}

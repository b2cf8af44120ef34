// Stand-in for what SharePoint's web part page does around the parts: its zone and its tool pane
// (Mono's System.Web has no WebPartManager, WebPartZone or EditorZone). It holds the page's parts,
// gives each the settings saved for it before it loads, and renders each as a block with its title
// and an Edit link. For Default.aspx?edit=<part ID> it shows that part's editor above the parts,
// bound to the part as an EditorZone binds it; OK applies the editor and saves the part's
// [Personalizable] properties in application state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace RalteNix.Example
{
    [ParseChildren(false)]
    public class WebPartZone : Control
    {
        private WebPart edited;
        private EditorPart editor;
        private Button ok;

        private static readonly MethodInfo RenderChildren = typeof(Control).GetMethod("RenderChildren", BindingFlags.NonPublic | BindingFlags.Instance);

        private IEnumerable<WebPart> Parts
        {
            get { return Controls.OfType<WebPart>(); }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            string id = Page.Request.QueryString["edit"];
            edited = Parts.FirstOrDefault(p => p.ID == id);
            if (edited == null)
                return;
            // Mono's WebPart has no CreateEditorParts: make the editor that the part's own creates.
            Type partType = edited.GetType();
            editor = (EditorPart)Activator.CreateInstance(partType.Assembly.GetType(partType.Namespace + ".Code.WPEdit", true, true));
            editor.ID = edited.ID + "_sampleEditorPart";
            typeof(EditorPart).GetField("webPartToEdit", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(editor, edited);
            typeof(EditorPart).GetField("zone", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(editor, this);
            Controls.Add(editor);
            ok = new Button { ID = "OK", Text = "OK" };
            ok.Click += Ok_Click;
            Controls.Add(ok);
        }

        protected override void OnLoad(EventArgs e)
        {
            foreach (WebPart part in Parts)
            {
                var saved = (Dictionary<string, object>)Page.Application["settings:" + part.ID];
                if (saved != null)
                    foreach (var setting in saved)
                        part.GetType().GetProperty(setting.Key).SetValue(part, setting.Value, null);
            }
            if (editor != null && !Page.IsPostBack)
                editor.SyncChanges();
            base.OnLoad(e);
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            editor.ApplyChanges();
            Page.Application["settings:" + edited.ID] = edited.GetType().GetProperties()
                .Where(p => p.IsDefined(typeof(PersonalizableAttribute), true))
                .ToDictionary(p => p.Name, p => p.GetValue(edited, null));
            Page.Response.Redirect(Page.Request.Path);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (editor != null)
            {
                writer.Write("<div class='toolpane'><h2>" + HttpUtility.HtmlEncode(edited.Title) + "</h2>");
                // Without indentation: Mono indents an empty textarea's closing tag, and a browser would post that back.
                var editorHtml = new StringWriter();
                editor.RenderControl(new HtmlTextWriter(editorHtml, ""));
                writer.Write(editorHtml.ToString());
                ok.RenderControl(writer);
                writer.Write("</div>");
            }
            foreach (WebPart part in Parts)
            {
                writer.Write("<div class='webpart' id='part-" + part.ID + "'><h3>" + HttpUtility.HtmlEncode(part.Title)
                    + " <a href='?edit=" + HttpUtility.UrlEncode(part.ID) + "'>Edit</a></h3>");
                // Mono's WebPart can't render its own tag (NOTES), and its Controls property doesn't return
                // the controls that it holds: render those through Control.RenderChildren.
                RenderChildren.Invoke(part, new object[] { writer });
                writer.Write("</div>");
            }
        }
    }
}

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RalteNix.WpStackedbar
{
    public partial class WpStackedbar
    {
        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        protected Literal Literal1;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        private Literal BuildControlLiteral1()
        {
            Literal literal = new Literal();
            Literal1 = literal;
            literal.ID = "Literal1";
            return literal;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        private void BuildControlTree(WpStackedbar control)
        {
            IParserAccessor parser = control;
            parser.AddParsedSubObject(new LiteralControl("\n\n\n\n    <div id=\"containerbar\"></div>\n    \n\n"));
            parser.AddParsedSubObject(BuildControlLiteral1());
            parser.AddParsedSubObject(new LiteralControl("\n"));
        }

        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        private void InitializeControl()
        {
            BuildControlTree(this);
            this.Load += new EventHandler(Page_Load);
        }
    }
}

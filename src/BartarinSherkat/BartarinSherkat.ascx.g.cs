using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RalteNix.BartarinSherkat
{
    public partial class BartarinSherkat
    {
        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        protected Literal Literal1;

        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        public static implicit operator TemplateControl(BartarinSherkat target)
        {
            return target == null ? null : target.TemplateControl;
        }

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
        private void BuildControlTree(BartarinSherkat control)
        {
            IParserAccessor parser = control;
            parser.AddParsedSubObject(new LiteralControl("\r\n<div class=\"bahatarindiv\">\r\n    <table class=\"bahtarintable\">\r\n\r\n        <tr>\r\n\r\n        \r\n    "));
            Literal literal = BuildControlLiteral1();
            parser.AddParsedSubObject(literal);
            parser.AddParsedSubObject(new LiteralControl("\r\n            </tr>\r\n    </table>\r\n</div>"));
        }

        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        private void InitializeControl()
        {
            BuildControlTree(this);
            this.Load += new EventHandler(Page_Load);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        protected virtual object Eval(string expression)
        {
            return DataBinder.Eval(this.Page.GetDataItem(), expression);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        protected virtual string Eval(string expression, string format)
        {
            return DataBinder.Eval(this.Page.GetDataItem(), expression, format);
        }
    }
}

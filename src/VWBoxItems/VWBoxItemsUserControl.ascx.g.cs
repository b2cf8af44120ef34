using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RalteNix.VWBoxItems
{
    public partial class VWBoxItems
    {
        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        protected Literal Literal1;

        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        public static implicit operator TemplateControl(VWBoxItems target)
        {
            return target == null ? null : target.TemplateControl;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        private Literal __BuildControlLiteral1()
        {
            Literal literal = new Literal();
            Literal1 = literal;
            literal.ID = "Literal1";
            return literal;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        private void __BuildControlTree(VWBoxItems control)
        {
            IParserAccessor parser = control;
            parser.AddParsedSubObject(new LiteralControl("\r\n\r\n<div class=\"frameitems\">\r\n    "));
            Literal literal = __BuildControlLiteral1();
            parser.AddParsedSubObject(literal);
            parser.AddParsedSubObject(new LiteralControl("\r\n</div>\r\n"));
        }

        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        private void InitializeControl()
        {
            __BuildControlTree(this);
            this.Load += new System.EventHandler(Page_Load);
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

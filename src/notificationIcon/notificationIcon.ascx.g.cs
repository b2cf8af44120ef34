using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RalteNix.notificationIcon
{
    public partial class notificationIcon
    {
        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        protected Literal Literal3;

        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        protected Literal Literal4;

        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        protected Literal Literal1;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        private Literal BuildControlLiteral3()
        {
            Literal literal = new Literal();
            Literal3 = literal;
            literal.ID = "Literal3";
            return literal;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        private Literal BuildControlLiteral4()
        {
            Literal literal = new Literal();
            Literal4 = literal;
            literal.ID = "Literal4";
            return literal;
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
        private void BuildControlTree(notificationIcon control)
        {
            IParserAccessor parser = control;
            parser.AddParsedSubObject(new LiteralControl("\n<style>\n.badge1 {\n   position:relative;\n}\n.badge1[data-badge]:after {\n   content:attr(data-badge);\n   position:absolute;\n   top:-10px;\n   right:-10px;\n   font-size:.7em;\n   background:red;\n   color:white;\n   width:18px;height:18px;\n   text-align:center;\n   line-height:18px;\n   border-radius:50%;\n   box-shadow:0 0 1px #333;\n}\n.badge2 {\n   position:relative;\n}\n.badge2[data-badge]:after {\n   content:attr(data-badge);\n   position:absolute;\n   top:-10px;\n   right:-30px;\n   font-size:.7em;\n   background:red;\n   color:white;\n   width:18px;height:18px;\n   text-align:center;\n   line-height:18px;\n   border-radius:50%;\n   box-shadow:0 0 1px #333;\n}\n.numstyle ,numstyle2\n{\n    float:right;\n}\n.notifvar {\n    position: absolute;\n    /* top: -41px; */\n    top: 1px;\n    background: red;\n    color: white;\n    width: 18px;\n    height: 18px;\n    text-align: center;\n    line-height: 18px;\n    border-radius: 50%;\n    box-shadow: 0 0 1px #333;\n    /* left: 10px; */\n    margin-right: -15px;\n    border: 1px solid #fff;\n}\n.icon-button {\n  position: relative;\n  display: flex;\n  align-items: center;\n  justify-content: center;\n  width: 26px !important;\n  height: 26px;\n  background:transparent;\n  color: #333333;\n  border: none;\n  outline: none;\n  border-radius: 50%;\n  padding: 0px;\n  margin: 0px;\n}\n\n.icon-button:hover {\n  cursor: pointer;\n}\n\n.icon-button:active {\n\n}\n\n.icon-button__badge {\n  position: absolute;\n  top: -10px;\n  right: -3px;\n  width: 18px;\n  height: 18px;\n  background: red;\n  color: #ffffff;\n  display: flex;\n  justify-content: center;\n  align-items: center;\n  border-radius: 50%;\n  border:1px solid #fff\n}\n .notifp,.Menutop\n {\n\t\n\tpadding-left: 10px;\n}\n</style>\n<table >\n    <tr><td class=\"notifp notifp1\">"));
            parser.AddParsedSubObject(BuildControlLiteral3());
            parser.AddParsedSubObject(new LiteralControl("\n</a></td>\n        <td class=\"notifp notifp2\">"));
            parser.AddParsedSubObject(BuildControlLiteral4());
            parser.AddParsedSubObject(new LiteralControl("\n</a></td>\n        <td class=\"notifp notifp3\"><a href=\"/\"><img src=\"/images/home.png\" class=\"homeIcon homehone\" data-themekey=\"#\" style=\"height: 26px;margin-right: 0px !important;position: relative;top: 1px;margin-right: 3px;\">\n</a></td>\n    </tr>\n</table>\n\n\n\n<div class=\"notiferror\" style=\"display:none\">\n    "));
            parser.AddParsedSubObject(BuildControlLiteral1());
            parser.AddParsedSubObject(new LiteralControl("\n</div>\n"));
        }

        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        private void InitializeControl()
        {
            BuildControlTree(this);
            this.Load += new EventHandler(Page_Load);
        }
    }
}

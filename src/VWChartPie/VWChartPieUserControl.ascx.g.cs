using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RalteNix.VWChartPie
{
    public partial class VWChartPie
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
        private void BuildControlTree(VWChartPie control)
        {
            IParserAccessor parser = control;
            parser.AddParsedSubObject(new LiteralControl("\n\n\n<div>\n    <div id=\"containerPie\" style=\"\"></div>\n    \n</div>\n\n\n<script>\n$(function() {\n    var chart = new Highcharts.Chart({\n        chart: {\n            renderTo: 'containerPie',\n            type: 'pie',\n            style: {\n                fontFamily: 'tahoma'\n            }\n        },\n        plotOptions: {\n            pie: {\n                innerSize: '60%'\n            }\n        },\n        series: [{\n            data: [\n                "));
            parser.AddParsedSubObject(BuildControlLiteral1());
            parser.AddParsedSubObject(new LiteralControl("\n                \n                ]}]\n    },\n                                     \n    function(chart) { // on complete\n        var textX = chart.plotLeft + (chart.plotWidth  * 0.5);\n        var textY = chart.plotTop  + (chart.plotHeight * 0.5);\n\n       \n        span = $('#pieChartInfoText');\n        span.css('right', textX + (span.width() * -0.5));\n        span.css('top', textY + (span.height() * -0.5));\n    });\n});\n</script>\n"));
        }

        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        private void InitializeControl()
        {
            BuildControlTree(this);
            this.Load += new EventHandler(Page_Load);
        }
    }
}

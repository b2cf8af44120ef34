using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RalteNix.VWGraphicNetwork
{
    public partial class VWGraphicNetwork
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
        private void BuildControlTree(VWGraphicNetwork control)
        {
            IParserAccessor parser = control;
            parser.AddParsedSubObject(new LiteralControl("\n<script src=\"/Meli/images/networkgraph.js\"></script>\n<div id=\"containerng\"></div>\n\n\n\n<script>\n    // Add the nodes option through an event call. We want to start with the parent\n    // item and apply separate colors to each child element, then the same color to\n    // grandchildren.\n    Highcharts.addEvent(\n        Highcharts.seriesTypes.networkgraph,\n        'afterSetOptions',\n        function (e) {\n            var colors = Highcharts.getOptions().colors,\n                i = 0,\n                nodes = {};\n            e.options.data.forEach(function (link) {\n\n                if (link[0] === 'مدیریت دانش') {\n                    nodes['مدیریت دانش'] = {\n                        id: 'مدیریت دانش',\n                        marker: {\n                            radius: 20\n                        }\n                    };\n                    nodes[link[1]] = {\n                        id: link[1],\n                        marker: {\n                            radius: 10\n                        },\n                        color: colors[i++]\n                    };\n                } else if (nodes[link[0]] && nodes[link[0]].color) {\n                    nodes[link[1]] = {\n                        id: link[1],\n                        color: nodes[link[0]].color\n                    };\n                }\n            });\n\n            e.options.nodes = Object.keys(nodes).map(function (id) {\n                return nodes[id];\n            });\n        }\n    );\n\n    Highcharts.chart('containerng', {\n        chart: {\n            type: 'networkgraph',\n        style: {\n            fontFamily: 'tahoma'\n        }\n        },\n        title: {\n            text: ''\n        },\n        subtitle: {\n            text: ''\n        },\n        plotOptions: {\n            networkgraph: {\n                keys: ['from', 'to'],\n                layoutAlgorithm: {\n                    enableSimulation: true,\n                    friction: -0.9\n                }\n            }\n        },\n        series: [{\n            dataLabels: {\n                enabled: true,\n                linkFormatter: function () {\n                    return '';\n                }\n            },\n            data: [\n                "));
            parser.AddParsedSubObject(BuildControlLiteral1());
            parser.AddParsedSubObject(new LiteralControl("\n            ]\n        }]\n    });\n\n\n</script>\n"));
        }

        [GeneratedCode("Microsoft.VisualStudio.SharePoint.ProjectExtensions.CodeGenerators.SharePointWebPartCodeGenerator", "15.0.0.0")]
        private void InitializeControl()
        {
            BuildControlTree(this);
            this.Load += new EventHandler(Page_Load);
        }
    }
}

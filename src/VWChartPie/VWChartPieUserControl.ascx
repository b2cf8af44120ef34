<%@ Assembly Name="$SharePoint.Project.AssemblyFullName$" %>
<%@ Assembly Name="Microsoft.Web.CommandUI, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c" %>
<%@ Assembly Name="Microsoft.SharePoint, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c" %>
<%@ Register TagPrefix="Utilities" Namespace="Microsoft.SharePoint.Utilities" Assembly="Microsoft.SharePoint, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c" %>
<%@ Register TagPrefix="WpNs0" Namespace="RalteNix.SentAndConfirmationWp.WpArticlesView" Assembly="$SharePoint.Project.AssemblyFullName$" %>






<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c" %>


<div>
    <div id="containerPie" style=""></div>
    
</div>


<script>
$(function() {
    var chart = new Highcharts.Chart({
        chart: {
            renderTo: 'containerPie',
            type: 'pie',
            style: {
                fontFamily: 'tahoma'
            }
        },
        plotOptions: {
            pie: {
                innerSize: '60%'
            }
        },
        series: [{
            data: [
                <asp:Literal ID="Literal1" runat="server" />
                
                ]}]
    },
                                     
    function(chart) { // on complete
        var textX = chart.plotLeft + (chart.plotWidth  * 0.5);
        var textY = chart.plotTop  + (chart.plotHeight * 0.5);

       
        span = $('#pieChartInfoText');
        span.css('right', textX + (span.width() * -0.5));
        span.css('top', textY + (span.height() * -0.5));
    });
});
</script>

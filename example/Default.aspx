<%@ Page Language="C#" %>
<%@ Register TagPrefix="zone" Namespace="RalteNix.Example" %>
<%@ Register TagPrefix="rn" Namespace="RalteNix.BartarinSherkat" Assembly="RalteNix" %>
<%@ Register TagPrefix="rn" Namespace="RalteNix.MenuVertical" Assembly="RalteNix" %>
<%@ Register TagPrefix="rn" Namespace="RalteNix.VWBoxItems" Assembly="RalteNix" %>
<%@ Register TagPrefix="rn" Namespace="RalteNix.VWChartPie" Assembly="RalteNix" %>
<%@ Register TagPrefix="rn" Namespace="RalteNix.VWGraphicNetwork" Assembly="RalteNix" %>
<%@ Register TagPrefix="rn" Namespace="RalteNix.WpStackedbar" Assembly="RalteNix" %>
<%@ Register TagPrefix="rn" Namespace="RalteNix.notificationIcon" Assembly="RalteNix" %>
<!DOCTYPE html>
<html dir="rtl">
<head>
    <meta charset="utf-8" />
    <title>RalteNix web parts</title>
    <script src="node_modules/jquery/dist/jquery.min.js"></script>
    <script src="node_modules/highcharts/highcharts.js"></script>
    <script src="node_modules/highcharts/modules/networkgraph.js"></script>
</head>
<body>
<form runat="server">
<zone:WebPartZone runat="server" ID="Zone">
    <rn:BartarinSherkat runat="server" ID="BartarinSherkat" Title="BartarinSherkat"
        _SiteUrl="http://localhost:8080" _ListGuid="11111111-0000-0000-0000-000000000001" _DispUrl="6" />
    <rn:MenuVertical runat="server" ID="MenuVertical" Title="MenuVertical"
        _SiteUrl="http://localhost:8080" _ListName="11111111-0000-0000-0000-000000000003"
        _PersonalList="11111111-0000-0000-0000-000000000004" _Url="/intranet" _Text="اینترانت" />
    <rn:VWBoxItems runat="server" ID="VWBoxItems" Title="VWBoxItems"
        _SiteUrl="http://localhost:8080" _ListName="11111111-0000-0000-0000-000000000002" />
    <rn:VWChartPie runat="server" ID="VWChartPie" Title="VWChartPie"
        _SiteUrl="http://localhost:8080" _ListName="11111111-0000-0000-0000-000000000006" />
    <rn:VWGraphicNetwork runat="server" ID="VWGraphicNetwork" Title="VWGraphicNetwork"
        _SiteUrl="http://localhost:8080" _ListName="11111111-0000-0000-0000-000000000007" />
    <rn:WpStackedbar runat="server" ID="WpStackedbar" Title="WpStackedbar"
        _SiteUrl="http://localhost:8080" _ListName="11111111-0000-0000-0000-000000000008"
        _PersonalList="11111111-0000-0000-0000-000000000004" />
    <rn:notificationIcon runat="server" ID="notificationIcon" Title="notificationIcon"
        _SiteUrl="http://localhost:8080" _ListName="11111111-0000-0000-0000-000000000009"
        _FavListName="11111111-0000-0000-0000-000000000010" _Favtagay="/tasks" _FavFtagay="/workflow" />
</zone:WebPartZone>
</form>
</body>
</html>

/*
 * Drives the web part page served by the PageServer fixture over HTTP, as a browser would. Each
 * test GETs the page, cuts out one part's markup and matches that text with regular expressions
 * against the sample data. Settings change the way the tool pane changes them. Edit reads the
 * editor fields, posts new values with OK through PressOk and Post, and runs a check on the
 * returned page. It then posts the old values back, so each test leaves the stored settings as it
 * found them. Post rebuilds the browser's form body from the page's inputs and textareas, then
 * overlays the changed fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;
using Xunit;

namespace RalteNix.Tests
{
    // Each test goes through example/Default.aspx as a browser does: it GETs the page and posts its forms.
    public class WebPartPageTests : IClassFixture<PageServer>
    {
        private const string Site = "http://localhost:8080";
        /// <summary>
        /// Holds 34 characters: tests append a two-digit suffix such as "03" to make each list's
        /// full 36-character GUID, so the lists differ only in their last two digits.
        /// </summary>
        private const string List = "11111111-0000-0000-0000-0000000000";
        /// <summary>
        /// A complete GUID used where a part must meet a list that is not found; the error tests
        /// expect this ID to appear in the messages.
        /// </summary>
        private const string MissingList = "99999999-0000-0000-0000-000000000000";
        private readonly PageServer server;

        public WebPartPageTests(PageServer server)
        {
            this.server = server;
        }

        [Fact]
        public void BartarinSherkat_ShowsCompaniesByOrderLinkedWhereTheyHaveAWebUrlUpToTheSetCount()
        {
            string part = Part(PageServer.Get(server.Url), "BartarinSherkat");

            // Six names in list order; six is the txtListDisplay value that the ToolPane test
            // reads back.
            Assert.Equal(new[] { "پارس", "سینا", "البرز", "زاگرس", "کیش", "خزر" }, Companies(part));
            Assert.Contains("href='http://pars.example/'><div class='bartarinthtd'><img style='width:35px' border='0' src='http://localhost:8080/Companies/pars.png'", part);
            Assert.Contains("<td class='Behtarintdright'><div class='bartarinthtd'><img style='width:35px' src='http://localhost:8080/Companies/sina.png'", part);
            // A script link is no link.
            Assert.Contains("<td class='Behtarintdright'><div class='bartarinthtd'><img style='width:35px' src='http://localhost:8080/Companies/zagros.png'", part);
            // Six tiles but only three anchors: tiles without a web URL, or with a script one like
            // zagros, render as a bare cell.
            Assert.Equal(3, Regex.Matches(part, "<a target='_blank'").Count);
        }

        [Fact]
        public void MenuVertical_ShowsHerCardAndTheMenuItemsForHerHerGroupsOrEveryoneNestedAndOrdered()
        {
            string part = Part(PageServer.Get(server.Url), "MenuVertical");

            Assert.Contains("<a class='intreanrvs' href='/intranet'>اینترانت</a>", part);
            Assert.Contains("<img src='/PicPersonal/sara.png'", Label(part, "Limage"));
            Assert.Equal("سارا احمدی", Label(part, "Lname"));
            Assert.Equal("10457", Label(part, "LcodeP"));
            Assert.Equal("کارشناس دانش", Label(part, "Lsemat"));
            Assert.Equal("فناوری اطلاعات", Label(part, "Ledare"));
            Assert.Equal("320", Label(part, "Lvalure"));

            Assert.Equal(new[] { "خانه", "مستندات", "گزارش‌ها", "پروفایل من" },
                Regex.Matches(part, "<span class='menuTitle'>([^<]*)</span>").Cast<Match>().Select(m => m.Groups[1].Value));
            Assert.Matches("<span class='menuTitle'>مستندات</span></a><ul class='submenu'><li [^>]*><a [^>]*>فرم‌ها</a>"
                + "<ul><li [^>]*><a [^>]*>فرم‌های اداری</a></li></ul></li><li [^>]*><a [^>]*>آیین‌نامه‌ها</a></li></ul></li>", part);
            // Target _self navigates, _blank opens a window.
            Assert.Contains("<li onclick=\"document.location='/'\"><a herf=#'  target='_self'><img src='/images/home.png' class='iconImage' />", part);
            Assert.Contains("<li onclick=\"window.open('/docs')\"><a herf='#'  target='_blank'>", part);
            // A script link goes nowhere, in the top level and below it.
            Assert.Contains("<li onclick=\"document.location='#'\"><a herf=#'  target='_Self'><span class='menuTitle'>گزارش‌ها", part);
            Assert.Contains("<li onclick=\"document.location='#'\"><a herf='#' class='haschild firstli' Target='_Self'>فرم‌ها", part);
        }

        [Fact]
        public void VWBoxItems_ShowsATileForEachItemInOrderClickableWhereItHasAWebUrl()
        {
            string part = Part(PageServer.Get(server.Url), "VWBoxItems");

            // The onclick group is optional, so tiles without a web URL yield an empty first group
            // and give entries such as "|خبرگان".
            Assert.Equal(new[] { "document.location='/forum'|انجمن", "document.location='/library'|کتابخانه", "|خبرگان", "|پرسش‌ها" },
                Regex.Matches(part, "<div (?:onclick=\"([^\"]*)\")? class='lp-content-block lp-content-advanced'>.*?<td class='ng-binding'>([^<]*)</td>")
                    .Cast<Match>().Select(m => m.Groups[1].Value + "|" + m.Groups[2].Value));
            Assert.Contains("<img src='http://localhost:8080/BoxItems/forum.png' class='lp-content-block img' />", part);
        }

        [Fact]
        public void VWChartPie_CountsItemsByStatusWithItemsWithoutStatusUnderKhali()
        {
            string part = Part(PageServer.Get(server.Url), "VWChartPie");

            // The pie data is matched verbatim with its newline and 16-space indent; خالی holds
            // the 2 items that have no status.
            Assert.Contains("data: [\n                ['جدید',3],['در حال انجام',1],['خالی',2],['کامل شده',1],\n", part);
        }

        [Fact]
        public void VWGraphicNetwork_LinksTheRootToEachTitleAndEachTitleToItsBranches()
        {
            string part = Part(PageServer.Get(server.Url), "VWGraphicNetwork");

            // Each pair is parent then child: the root links to a title, and that title's branches
            // follow before the next title.
            Assert.Contains("['مدیریت دانش', 'فناوری'],['فناوری', 'نرم‌افزار'],['فناوری', 'شبکه'],"
                + "['مدیریت دانش', 'منابع انسانی'],['منابع انسانی', 'آموزش'],['منابع انسانی', 'جذب'],"
                + "['مدیریت دانش', 'مالی'],['مالی', 'حسابداری'],", part);
        }

        [Fact]
        public void WpStackedbar_ChartsHerItemsByStatusWithItemsWithoutStatusUnderKhali()
        {
            string part = Part(PageServer.Get(server.Url), "WpStackedbar");

            Assert.Contains("<script> Highcharts.chart('containerbar', {", part);
            // Categories and data share one order and both end with a trailing comma: 2 approved,
            // 1 pending, 1 with no status under خالی.
            Assert.Contains("xAxis: { categories: ['تایید شده','در انتظار','خالی',]}", part);
            Assert.Contains("series: [{name: '',data: [2,1,1,]}]", part);
        }

        [Fact]
        public void NotificationIcon_CountsOpenTasksAssignedToHerOrHerGroupsLinkedToTheSetUrls()
        {
            string part = Part(PageServer.Get(server.Url), "notificationIcon");

            // Each badge is its link and count joined by a bar: /tasks shows 3 open tasks and
            // /workflow shows 1.
            Assert.Equal(new[] { "/tasks|3", "/workflow|1" }, Badges(part));
            // With no error, the hidden error div is present but holds only whitespace.
            Assert.Contains("<div class=\"notiferror\" style=\"display:none\">\n    \n</div>", part);
        }

        [Fact]
        public void ToolPane_ShowsEachPartsSettingsAndOkSavesThemForTheNextLoads()
        {
            // The settings the stored page must start with, keyed by part ID and then by editor
            // text box ID without its prefix.
            var settings = new Dictionary<string, Dictionary<string, string>>
            {
                { "BartarinSherkat", Fields("txtSiteUrl", Site, "txtListGuidAlbum", List + "01", "txtListDisplay", "6") },
                { "MenuVertical", Fields("txtSiteUrl", Site, "txtListGuid", List + "03", "txtPerListGuid", List + "04", "txtPerListUrl", "/intranet", "txtPerListText", "اینترانت") },
                { "VWBoxItems", Fields("txtSiteUrl", Site, "txtListGuid", List + "02") },
                { "VWChartPie", Fields("txtSiteUrl", Site, "txtListGuid", List + "06") },
                { "VWGraphicNetwork", Fields("txtSiteUrl", Site, "txtListGuid", List + "07") },
                { "WpStackedbar", Fields("txtSiteUrl", Site, "txtListGuid", List + "08", "txtPerListGuid", List + "04") },
                { "notificationIcon", Fields("txtSiteUrl", Site, "txtListGuid", List + "09", "txtFavListName", List + "10", "txtFavQuery", "", "txtFavFQuery", "", "txtFavtagay", "/tasks", "txtFavFtagay", "/workflow") },
            };
            foreach (var part in settings)
            {
                // The pane must first show the starting values.
                Assert.Equal(part.Value, Editor(part.Key));
                // Every field gets a distinct value, so a value saved into the wrong setting would
                // show; Edit puts the originals back afterwards.
                var changed = part.Value.ToDictionary(f => f.Key, f => "changed " + f.Key);
                Edit(part.Key, changed, page => Assert.Equal(changed, Editor(part.Key)));
            }

            // The count is checked both on the page returned by OK and on a fresh GET, which shows
            // the setting is stored and not only applied to that postback.
            Edit("BartarinSherkat", Fields("txtListDisplay", "2"), page =>
            {
                Assert.Equal(new[] { "پارس", "سینا" }, Companies(Part(page, "BartarinSherkat")));
                Assert.Equal(new[] { "پارس", "سینا" }, Companies(Part(PageServer.Get(server.Url), "BartarinSherkat")));
            });
        }

        [Fact]
        public void MenuVertical_HiddenButtonPostsBackAndBuildsTheMenuAgain()
        {
            // Fetched before the data file changes, so the postback below starts from a form
            // rendered with the old menu.
            string page = PageServer.Get(server.Url);
            // The raw text is kept so the finally block can write the file back whatever happens.
            string data = File.ReadAllText(server.DataPath);
            try
            {
                XDocument farm = XDocument.Parse(data);
                farm.Descendants("List").Single(l => (string)l.Attribute("ID") == List + "03")
                    .Add(new XElement("Item", new XAttribute("ID", 11), new XElement("Title", "اخبار"), new XElement("OrderBy", 3)));
                farm.Save(server.DataPath);

                // The button's name and value are added by hand because FormFields leaves submit
                // inputs out, as a browser sends only the pressed button.
                string after = Part(Post(server.Url, page, Fields("MenuVertical$TextBox1", "11", "MenuVertical$Button1", "Button")), "MenuVertical");

                Assert.Equal(new[] { "خانه", "مستندات", "اخبار", "گزارش‌ها", "پروفایل من" },
                    Regex.Matches(after, "<span class='menuTitle'>([^<]*)</span>").Cast<Match>().Select(m => m.Groups[1].Value));
            }
            finally
            {
                // Restores the data even when an assertion fails, since the other tests read the
                // same file.
                File.WriteAllText(server.DataPath, data);
            }
        }

        [Fact]
        public void BartarinSherkat_WithNoCountShowsAtMostTen()
        {
            // A blank count yields exactly ten tiles here.
            Edit("BartarinSherkat", Fields("txtListDisplay", ""), page =>
                Assert.Equal(10, Companies(Part(page, "BartarinSherkat")).Length));
        }

        [Fact]
        public void PartsThatSwallowErrors_AreEmptyWhenTheirSiteListOrEntryIsMissing()
        {
            // Each Edit restores its part before the next one runs, so only one setting is broken
            // at a time.
            Edit("BartarinSherkat", Fields("txtSiteUrl", "http://nowhere.localhost"), page =>
                Assert.DoesNotContain("Behtarintdright", Part(page, "BartarinSherkat")));
            Edit("VWBoxItems", Fields("txtListGuid", MissingList), page =>
                Assert.DoesNotContain("lp-content-advanced", Part(page, "VWBoxItems")));
            // The chart still renders, but its data array is empty: the indent is followed
            // directly by the newline.
            Edit("VWChartPie", Fields("txtSiteUrl", "http://nowhere.localhost"), page =>
                Assert.Contains("data: [\n                \n", Part(page, "VWChartPie")));
            Edit("VWGraphicNetwork", Fields("txtListGuid", MissingList), page =>
                Assert.Contains("data: [\n                \n", Part(page, "VWGraphicNetwork")));
            // A personal list with no entry for her: no chart.
            Edit("WpStackedbar", Fields("txtPerListGuid", List + "05"), page =>
                Assert.DoesNotContain("Highcharts.chart('containerbar'", Part(page, "WpStackedbar")));
        }

        [Fact]
        public void MenuVertical_ShowsThePlaceholderCardOrTheErrorWhereHerEntryOrAListIsMissing()
        {
            // List 05 has no entry for her, and an empty PerListUrl drops the intranet link.
            Edit("MenuVertical", Fields("txtPerListGuid", List + "05", "txtPerListUrl", ""), page =>
            {
                string part = Part(page, "MenuVertical");
                Assert.Contains("<img src='/_layouts/images/person.gif'", Label(part, "Limage"));
                // Each label keeps its caption text as a placeholder.
                Assert.Equal(new[] { "نام و نام خانوادگی", "کد پرسنلی", "سمت سازمانی", "اداره مربوطه", "امتیاز" },
                    new[] { "Lname", "LcodeP", "Lsemat", "Ledare", "Lvalure" }.Select(id => Label(part, id)));
                Assert.DoesNotContain("intreanrvs", part);
            });
            // With both lists missing, the error replaces the department label and is also the
            // score label's title. It shows in Label1 too, and no menu is built.
            Edit("MenuVertical", Fields("txtPerListGuid", MissingList, "txtListGuid", MissingList), page =>
            {
                string part = Part(page, "MenuVertical");
                string message = Label(part, "Ledare");
                Assert.Contains(MissingList, message);
                // The title attribute is HTML-encoded, so it is decoded before comparing it with
                // the already decoded label.
                Assert.Equal(message, WebUtility.HtmlDecode(Regex.Match(part, "<span id=\"MenuVertical_Lvalure\" title=\"([^\"]*)\">امتیاز</span>").Groups[1].Value));
                Assert.Contains(MissingList, Label(part, "Label1"));
                Assert.DoesNotContain("menuTitle", part);
            });
        }

        [Fact]
        public void NotificationIcon_UsesATypedQueryHashForAnEmptyUrlAndHidesTheErrorOfAMissingList()
        {
            // A CAML query for items whose Status is not خاتمه یافته.
            string query = "<Where><Neq><FieldRef Name='Status'/><Value Type='Text'>خاتمه یافته</Value></Neq></Where>";
            // With the first list missing, only the second badge remains; its empty URL renders as
            // href '#', and the typed query counts 2.
            Edit("notificationIcon", Fields("txtListGuid", MissingList, "txtFavFQuery", query, "txtFavFtagay", ""), page =>
            {
                string part = Part(page, "notificationIcon");
                Assert.Equal(new[] { "#|2" }, Badges(part));
                // The missing list's error stays in the page, but inside a hidden div.
                Assert.Matches("<td class=\"notifp notifp1\"><div style='display:none'>[^<]*" + MissingList, part);
            });
        }

        /// <summary>
        /// Takes pairs as key and value in turn; a repeated key keeps its last value, and an odd
        /// count throws on pairs[i + 1].
        /// </summary>
        private static Dictionary<string, string> Fields(params string[] pairs)
        {
            var fields = new Dictionary<string, string>();
            for (int i = 0; i < pairs.Length; i += 2)
                fields[pairs[i]] = pairs[i + 1];
            return fields;
        }

        private static string Part(string page, string id)
        {
            // Slices from the part's own div to the next part's div, or to the page end for the
            // last part; an ID not on the page makes start -1 and Substring throws.
            int start = page.IndexOf("<div class='webpart' id='part-" + id + "'", StringComparison.Ordinal);
            // start + 1 skips the opening div just found.
            int end = page.IndexOf("<div class='webpart'", start + 1, StringComparison.Ordinal);
            return page.Substring(start, (end < 0 ? page.Length : end) - start);
        }

        private static string Label(string part, string id)
        {
            // The ID prefix fixes this to MenuVertical's labels. A missing span gives an empty
            // string, and so does a label spanning lines, since . stops at newlines here.
            return WebUtility.HtmlDecode(Regex.Match(part, "<span id=\"MenuVertical_" + id + "\"[^>]*>(.*?)</span>").Groups[1].Value);
        }

        private static string[] Companies(string part)
        {
            // Company names in page order, taken from each tile's title div.
            return Regex.Matches(part, "<div class='titlebehtarin'>([^<]*)</div>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        private static IEnumerable<string> Badges(string part)
        {
            // The optional title='' and space accept both anchor forms; e.g. href "/tasks" with
            // badge 3 gives "/tasks|3".
            return Regex.Matches(part, "<a (?:title='' )?href='([^']*)' ?>.*?<span class='icon-button__badge'>(\\d+)</span>")
                .Cast<Match>().Select(m => m.Groups[1].Value + "|" + m.Groups[2].Value);
        }

        // The form's fields as a browser posts them (submit buttons aside).
        private static Dictionary<string, string> FormFields(string page)
        {
            var fields = new Dictionary<string, string>();
            // Only double-quoted attributes are read. An input without a name is dropped, one
            // without a value posts empty, and a later input with the same name wins.
            foreach (Match input in Regex.Matches(page, "<input ([^>]*)>"))
            {
                var attributes = Regex.Matches(input.Groups[1].Value, "(\\w+)=\"([^\"]*)\"").Cast<Match>()
                    .ToDictionary(a => a.Groups[1].Value, a => WebUtility.HtmlDecode(a.Groups[2].Value));
                string type;
                if (attributes.ContainsKey("name") && !(attributes.TryGetValue("type", out type) && type == "submit"))
                    fields[attributes["name"]] = attributes.ContainsKey("value") ? attributes["value"] : "";
            }
            // Textareas come after inputs and overwrite a same-named input. One leading newline is
            // dropped as browsers drop it, and Singleline lets the content span lines.
            foreach (Match area in Regex.Matches(page, "<textarea [^>]*name=\"([^\"]*)\"[^>]*>\r?\n?(.*?)</textarea>", RegexOptions.Singleline))
                fields[area.Groups[1].Value] = WebUtility.HtmlDecode(area.Groups[2].Value);
            return fields;
        }

        private static string Post(string url, string page, Dictionary<string, string> changes)
        {
            // Starts from every field the page would post, hidden ones included, so callers pass
            // only the fields they change.
            var fields = FormFields(page);
            foreach (var change in changes)
                fields[change.Key] = change.Value;
            // The decoded action is resolved against url, so a relative action keeps the host; a
            // page without a form gives an empty action, which posts to url itself.
            string action = WebUtility.HtmlDecode(Regex.Match(page, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                // UTF-8 on the client and in UrlEncode keeps the Persian values intact; UrlEncode
                // writes spaces as +, which form encoding accepts.
                return client.UploadString(new Uri(new Uri(url), action),
                    string.Join("&", fields.Select(f => HttpUtility.UrlEncode(f.Key) + "=" + HttpUtility.UrlEncode(f.Value))));
            }
        }

        // The editor's text boxes in the part's tool pane, by their IDs.
        private Dictionary<string, string> Editor(string part)
        {
            // The pane is the page GET with ?edit= and the part ID.
            return EditorFields(PageServer.Get(server.Url + "?edit=" + part), part);
        }

        private static Dictionary<string, string> EditorFields(string pane, string part)
        {
            // The posted name is the part ID, "_sampleEditorPart" and "$"; stripping that prefix
            // turns "VWChartPie_sampleEditorPart$txtListGuid" into "txtListGuid".
            string prefix = part + "_sampleEditorPart$";
            return FormFields(pane).Where(f => f.Key.StartsWith(prefix, StringComparison.Ordinal))
                .ToDictionary(f => f.Key.Substring(prefix.Length), f => f.Value);
        }

        // Sets the part's editor fields in its tool pane and presses OK, checks the page shown then,
        // and puts the settings back as they were.
        private void Edit(string part, Dictionary<string, string> changes, Action<string> check)
        {
            string paneUrl = server.Url + "?edit=" + part;
            string pane = PageServer.Get(paneUrl);
            // Only editor fields are saved, so only they are restored.
            var original = EditorFields(pane, part);
            try
            {
                // The check sees the page returned by OK, before anything is put back.
                check(PressOk(paneUrl, pane, part, changes));
            }
            finally
            {
                // The pane is fetched again, so the restore posts the form as it stands after the
                // first OK and not the one read before it.
                PressOk(paneUrl, PageServer.Get(paneUrl), part, original);
            }
        }

        private static string PressOk(string paneUrl, string pane, string part, Dictionary<string, string> editorFields)
        {
            // Turns each text box ID back into its posted name; fields not given keep the values
            // Post reads from the pane.
            var posted = editorFields.ToDictionary(f => part + "_sampleEditorPart$" + f.Key, f => f.Value);
            // Supplies the OK button, which is posted only as the pressed button and so is not
            // among the scraped fields.
            posted["OK"] = "OK";
            return Post(paneUrl, pane, posted);
        }
    }
}

/*
 * Renders a SharePoint web part that shows the current user's profile card and a vertical, nested
 * navigation menu. OnInit builds a fixed control tree of literal markup and server controls, then
 * hooks Page_Load. On the first request, Page_Load calls createmenu, which reads one list for the
 * profile and another list for menu entries. Top-level entries are rendered into the shared bulder
 * field, and childloop renders their descendants recursively. A hidden button posts back to
 * Button1_Click, which rebuilds the menu.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI;
using System.Collections.Generic;   
using System.Linq;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using System.Web;

namespace RalteNix.MenuVertical
{
    /// <summary>
    /// List Item Web Part
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class MenuVertical : WebPart
    {
        #region Controls
        /// <summary>
        /// Each of these controls is created in BuildControlTree rather than declared in markup, so
        /// every one is null until OnInit has run.
        /// </summary>
        protected System.Web.UI.WebControls.Literal LitLblUrl;
        protected System.Web.UI.WebControls.Label Limage;
        protected System.Web.UI.WebControls.Label Lname;
        protected System.Web.UI.WebControls.Label LcodeP;
        protected System.Web.UI.WebControls.Label Lsemat;
        protected System.Web.UI.WebControls.Label Ledare;
        protected System.Web.UI.WebControls.Label Lvalure;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Label Label1;
        #endregion

        #region Set Paramether

        /// <summary>
        /// base.OnInit runs first, then the control tree is built and Load is hooked, so the labels
        /// and literals exist before Page_Load writes to them.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            InitializeControl();
        }
        /// <summary>
        /// Shared personalization gives every user the same value. createmenu opens the SPSite with
        /// this value outside any inner try, so a bad URL fails into Page_Load's catch.
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        public string _SiteUrl
        {
            get;set;
        }
        /// <summary>
        /// This is a list GUID in string form. It is parsed inside createmenu's inner try, so a
        /// null or malformed value makes the profile labels fall back to placeholders and puts the
        /// error message in Ledare.
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        public string _PersonalList {
            get;set;
        }
        /// <summary>
        /// This is also a GUID string, but it is parsed outside the inner try, so a bad value
        /// aborts the whole menu and the message lands in the hidden Label1.
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        public string _ListName
        {
            get;set;
        }

        /// <summary>
        /// The header link above the profile card is rendered only when this value is non-empty.
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        public string _Url
        {
            get;set;
        }
        [Personalizable(PersonalizationScope.Shared)]
        public string _Text
        {
            get;set;
        }
        #endregion
        /// <summary>
        /// The custom editor part is appended after the base parts. Its ID is prefixed with this
        /// web part's ID so it stays unique when several instances share a page.
        /// </summary>
        public override EditorPartCollection CreateEditorParts()
        {
            var editorParts = new List<EditorPart> {
                new code.WPEdit { ID = ID + "_sampleEditorPart", Title = "انتخاب ستون های خواسته شده"},
                                             };
            return new EditorPartCollection(base.CreateEditorParts(), editorParts);
        } 

        #region Control & Web Parts Events
        /// <summary>
        /// The profile and menu are built only on the initial GET. On postbacks, Button1_Click
        /// rebuilds them instead.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!Page.IsPostBack)
                {

                    // Both the href and the link text are HTML-encoded because a Literal writes
                    // its Text unencoded.
                    LitLblUrl.Text = !string.IsNullOrEmpty(_Url) ? "<a class='intreanrvs' href='" + HttpUtility.HtmlEncode(_Url) + "'>" + HttpUtility.HtmlEncode(_Text) + "</a>" : "";
                    createmenu();
                }
            }
            catch (Exception ex)
            {

                // Label1 sits inside a display:none div, so the message is present in the page
                // source but not visible.
                Label1.Text = ex.Message;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// This field accumulates the menu's HTML, which is copied into Literal1 once all entries
        /// are built.
        /// </summary>
        public string bulder = "";
        public string bulder2 = "";
        public void createmenu()
        {
            // Both SPSite and SPWeb are disposed by the using blocks before Literal1 is assigned,
            // so everything rendered has already been copied into strings.
            using (var site = new SPSite(_SiteUrl))
            {
                
                using (var web = site.OpenWeb())
                {

                    try
                    {
                        var PersonalInfo = web.Lists[new Guid(_PersonalList)];
                        SPQuery queryitem = new SPQuery();
                        // The <UserID/> element makes SharePoint substitute the current user's ID,
                        // so only items whose 'user' field points at the viewer are returned.
                        queryitem.Query = "<Where><Eq><FieldRef Name='user' /><Value Type='Integer'><UserID/></Value></Eq></Where>";
                        SPListItemCollection spItemcollection = PersonalInfo.GetItems(queryitem);
                        // When several items match, only the first one fills the card.
                        if (spItemcollection.Count != 0)
                        {
                            // The Picture field stores a URL value, which SPFieldUrlValue parses
                            // to get the address. An empty field falls back to the built-in
                            // person.gif.
                            Limage.Text = spItemcollection[0]["Picture"] != null ? "<img src='" + HttpUtility.HtmlEncode(new SPFieldUrlValue(spItemcollection[0]["Picture"].ToString()).Url.Replace("https://km.portal.example", "")) + "' width='50px'  height='50px' data-themekey='#' class='profile-summary-pic'>" : "<img src='/_layouts/images/person.gif' width='50px' height='50px' data-themekey='#' class='profile-summary-pic'>";
                            Lname.Text=HttpUtility.HtmlEncode(spItemcollection[0].Title);
                            Lsemat.Text = spItemcollection[0]["Post"]!=null?HttpUtility.HtmlEncode(spItemcollection[0]["Post"].ToString()):"";
                            // A lookup field's raw string carries both the ID and the text, and
                            // SPFieldLookupValue extracts the display text.
                            Ledare.Text = spItemcollection[0]["OrganizationalUnit"] != null ? HttpUtility.HtmlEncode(new SPFieldLookupValue(spItemcollection[0]["OrganizationalUnit"].ToString()).LookupValue) : "";
                            LcodeP.Text = spItemcollection[0]["PersonalCode"] != null ? HttpUtility.HtmlEncode(spItemcollection[0]["PersonalCode"].ToString()):"";
                            Lvalure.Text = spItemcollection[0]["point"] != null ? HttpUtility.HtmlEncode(spItemcollection[0]["point"].ToString()):"";
                        }
                        else
                        {
                            // These are the fixed placeholder captions used when the viewer has no
                            // profile item.
                            Limage.Text = "<img src='/_layouts/images/person.gif' width='50px' height='50px' data-themekey='#' class='profile-summary-pic'>";
                            Lname.Text = "نام و نام خانوادگی";
                            Lsemat.Text = "سمت سازمانی";
                            Ledare.Text = "اداره مربوطه";
                            LcodeP.Text = "کد پرسنلی";
                            Lvalure.Text = "امتیاز";
                        }
                    }
                    catch (Exception except)
                    {
                        Limage.Text = "<img src='/_layouts/images/person.gif' width='50px' height='50px' data-themekey='#' class='profile-summary-pic'>";
                        Lname.Text = "نام و نام خانوادگی";
                        Lsemat.Text = "سمت سازمانی";
                        // Ledare shows the encoded error message in place of the department.
                        // Lvalure also carries the message as its tooltip.
                        Ledare.Text = HttpUtility.HtmlEncode(except.Message);
                        LcodeP.Text = "کد پرسنلی";
                        Lvalure.Text = "امتیاز";
                        Lvalure.ToolTip = except.Message;
                    }


                    // These locals are reassigned on each loop iteration, so nothing carries over
                    // between entries.
                    var AddressUrl = "";
                    var ImageUrl = "";
                    var Target="";
                    var ontrigger="";
                    SPList menuList = web.Lists[new Guid(_ListName)];

                    SPQuery spQuery = new SPQuery();
                                                    // A CAML Or takes exactly two operands, so the three
                                                    // conditions are nested. An entry is shown when
                                                    // UserGroup is the current user, a group the user
                                                    // belongs to, or empty. Results are sorted by
                                                    // OrderBy ascending.
                                                    spQuery.Query = "<Where><Or><Eq><FieldRef Name='UserGroup' /><Value Type='Integer'><UserID/></Value></Eq><Or><Membership Type='CurrentUserGroups'><FieldRef Name='UserGroup'/></Membership><IsNull><FieldRef Name='UserGroup' /></IsNull></Or></Or></Where><OrderBy><FieldRef Name='OrderBy' Ascending='TRUE' /></OrderBy>";                    

                    // The query result is materialized once so the repeated FindAll scans for
                    // children do not re-query the list.
                    List<SPListItem> OrderItemList = menuList.GetItems(spQuery).Cast<SPListItem>().ToList();
                    // Child holds the parent lookup, so top-level entries are the ones with no
                    // parent.
                    List<SPListItem> itemsall = OrderItemList.FindAll(m => m["Child"] == null).ToList();
                    List<SPListItem> itemschild=null;
                    foreach (SPListItem Oitem in itemsall)
                    {
                        ImageUrl = Oitem["ImgIcon"] != null ? "<img src='" + HttpUtility.HtmlEncode(Oitem["ImgIcon"].ToString()) + "' class='iconImage' />" : "";
                        // A missing address, or one WebLink.IsSafe rejects, becomes "#".
                        AddressUrl = Oitem["AddressUrl"] != null ? new SPFieldUrlValue(Oitem["AddressUrl"].ToString()).Url : "#";
                        if (!WebLink.IsSafe(AddressUrl)) AddressUrl = "#";
                        // Target defaults to _Self. The comparison lowercases it, so "_SELF" also
                        // navigates in place, while any other value such as "_blank" takes the
                        // window.open branch.
                        Target= Oitem["Target"]!=null?Oitem["Target"].ToString():"_Self";
                        ontrigger = Target.ToLower()=="_self"?"onclick=\"document.location='" + ScriptString(AddressUrl) + "'\"":"onclick=\"window.open('" + ScriptString(AddressUrl) + "')\"";
                        // A null Child maps to 0, which no list item ID equals, so only true
                        // children of Oitem match. Each call scans the whole list.
                        itemschild = OrderItemList.FindAll(m => (m["Child"] != null ? new SPFieldLookupValue(m["Child"].ToString()).LookupId : 0) == Oitem.ID).ToList();
                        if (itemschild.Count != 0)
                        {

                            // C# reads bulder's current value before evaluating childloop on the
                            // right-hand side. Although childloop resets bulder to empty, the text
                            // accumulated so far survives. For example, with "<li>A</li>" already
                            // built, the result is that text followed by this entry and its
                            // children.
                            bulder += "<li "+ontrigger+"><a herf='#'  target='"+HttpUtility.HtmlEncode(Target)+"'>" + ImageUrl + "<span class='menuTitle'>" + HttpUtility.HtmlEncode(Oitem.Title) + "</span></a><ul class='submenu'>" + childloop(OrderItemList, itemschild, Oitem, menuList) + "</ul></li>";
                        }

                        else
                        {
                            bulder += "<li "+ontrigger+"><a herf=#'  target='"+HttpUtility.HtmlEncode(Target)+"'>" + ImageUrl + "<span class='menuTitle'>" + HttpUtility.HtmlEncode(Oitem.Title) + "</span></a></li>";
                        }
                    }


                }
            }
            // Literal1 renders this string raw, which is why every data value above is encoded as
            // it is concatenated.
            Literal1.Text = bulder;
        }

        /// <summary>
        /// This method returns the HTML for itemschild and recurses once per level of the Child
        /// chain. Child links are expected to form a tree, because the recursion has no depth
        /// limit.
        /// </summary>
        public string childloop(List<SPListItem> itemsall, List<SPListItem> itemschild, SPListItem oitem, SPList menuList)
        {
            // The shared field is reused as a scratch buffer. Each call starts it empty and
            // returns only its own level's markup.
            bulder = "";
            string AddressUrl = "";
            string ImageUrl = "";
            string Target="";
            string ontrigger="";
           
            List<SPListItem> itemchildloop=null;
            foreach (SPListItem Oitem in itemschild)
            {
                ImageUrl = Oitem["ImgIcon"] != null ? "<img src='" + HttpUtility.HtmlEncode(Oitem["ImgIcon"].ToString()) + "' class='iconImage' />" : "";
                AddressUrl = Oitem["AddressUrl"] != null ? new SPFieldUrlValue(Oitem["AddressUrl"].ToString()).Url : "#";
                if (!WebLink.IsSafe(AddressUrl)) AddressUrl = "#";
                Target= Oitem["Target"]!=null?Oitem["Target"].ToString():"_Self";
                ontrigger= Target.ToLower()=="_self"?"onclick=\"document.location='" + ScriptString(AddressUrl) + "'\"":"onclick=\"window.open('" + ScriptString(AddressUrl) + "')\"";

                // Grandchildren are searched against the full item list rather than the child
                // subset, so any depth resolves.
                itemchildloop = itemsall.FindAll(m => (m["Child"] != null ? new SPFieldLookupValue(m["Child"].ToString()).LookupId : 0) == Oitem.ID).ToList();
                if (itemchildloop.Count != 0)
                {
                    // Entries with children get the haschild class and a nested ul, which the
                    // page's accordion script relies on. Leaves get nohaschild.
                    bulder += "<li " + ontrigger + "><a herf='#' class='haschild firstli' Target='"+HttpUtility.HtmlEncode(Target)+"'>" + HttpUtility.HtmlEncode(Oitem.Title) + "</a><ul>" + childloop(itemsall, itemchildloop, Oitem, menuList) + "</ul></li>";
                }
                else
                {
                    bulder += "<li " + ontrigger + "><a herf='#' class='nohaschild' Target='"+HttpUtility.HtmlEncode(Target)+"'>" + HttpUtility.HtmlEncode(Oitem.Title) + "</a></li>";
                }
            }

            return bulder;
        }

        /// <summary>
        /// The value is JavaScript-escaped first because it sits inside a single-quoted JS string,
        /// and then HTML-encoded because that string sits inside a double-quoted onclick attribute.
        /// The browser decodes the attribute before running the script. For example, O'Neil becomes
        /// O\'Neil and then O\&amp;#39;Neil, which the browser turns back into O\'Neil for the
        /// script.
        /// </summary>
        private static string ScriptString(string value)
        {
            return HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(value));
        }
        #endregion
        /// <summary>
        /// The page script geticonclick fills TextBox1 and clicks this hidden button. Because
        /// Page_Load skips postbacks, this is where the menu is rebuilt.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            createmenu();
        }

        #region Layout
        /// <summary>
        /// A null web part converts to null instead of throwing.
        /// </summary>
        public static implicit operator TemplateControl(MenuVertical target)
        {
            return target == null ? null : target.TemplateControl;
        }

        /// <summary>
        /// The tree must exist before Load fires, so it is built here during OnInit rather than in
        /// Page_Load.
        /// </summary>
        private void InitializeControl()
        {
            BuildControlTree(this);
            Load += Page_Load;
        }

        /// <summary>
        /// Page is already set during OnInit, so the page's skin can be applied to each new label.
        /// </summary>
        private System.Web.UI.WebControls.Label CreateLabel(string id)
        {
            var label = new System.Web.UI.WebControls.Label();
            label.ApplyStyleSheetSkin(Page);
            label.ID = id;
            label.Text = "";
            return label;
        }

        /// <summary>
        /// AddParsedSubObject appends children in call order. The markup renders exactly as the
        /// literal fragments and controls are interleaved below, so reordering these calls reorders
        /// the page.
        /// </summary>
        private void BuildControlTree(MenuVertical control)
        {
            IParserAccessor parser = control;

            LitLblUrl = new System.Web.UI.WebControls.Literal { ID = "LitLblUrl" };
            Limage = CreateLabel("Limage");
            Lname = CreateLabel("Lname");
            LcodeP = CreateLabel("LcodeP");
            Lsemat = CreateLabel("Lsemat");
            Ledare = CreateLabel("Ledare");
            Lvalure = CreateLabel("Lvalure");
            Literal1 = new System.Web.UI.WebControls.Literal { ID = "Literal1" };

            TextBox1 = new System.Web.UI.WebControls.TextBox();
            TextBox1.ApplyStyleSheetSkin(Page);
            TextBox1.ID = "TextBox1";
            TextBox1.CssClass = "txtclickmenu";

            Button1 = new System.Web.UI.WebControls.Button();
            Button1.ApplyStyleSheetSkin(Page);
            Button1.ID = "Button1";
            Button1.CssClass = "clickmenu";
            Button1.Text = "Button";
            Button1.Click += Button1_Click;

            Label1 = CreateLabel("Label1");

            // The opening fragment starts the nav wrapper. Its closing tags come in later
            // fragments, so the fragments only form valid HTML together.
            parser.AddParsedSubObject(new LiteralControl("\r\n      \r\n\r\n<nav class=\"navmenu\" id=\"IxderoMenu\" role=\"navmenuigation\">\r\n                \r\n \r\n  <div class=\" noindex ms-core-listMenu-verticalBox\">\r\n      <div class=\"lblvstex\">\r\n        "));
            parser.AddParsedSubObject(LitLblUrl);
            parser.AddParsedSubObject(new LiteralControl("</div>\r\n      <div class=\"showitemsCountvs\"></div>\r\n      <input id=\"filter\" type=\"text\" style=\"display:none\" />\r\n       <table style=\"width:272px;background-color:#fff\" class=\"peopelinfomenu\">\r\n            <tr>\r\n                <td class=\"topHlevorr\"></td>\r\n            </tr>\r\n            <tr>\r\n                <td>\r\n                    <div style=\"text-align:center\"><a href=\"/_layouts/15/Upload.aspx?List=%7BB16E3124-DEDC-41A3-919E-DCAE2CF0AD25%7D&RootFolder=%2FPicPersonal&Source=/\" class=\"Limageatag\">"));
            parser.AddParsedSubObject(Limage);
            parser.AddParsedSubObject(new LiteralControl("</a></div>\r\n                    <div class=\"blname\"><span class=\"nameclvs\">\r\n                        "));
            parser.AddParsedSubObject(Lname);
            parser.AddParsedSubObject(new LiteralControl("</span> - "));
            parser.AddParsedSubObject(LcodeP);
            parser.AddParsedSubObject(new LiteralControl(" </div>\r\n                    <div>\r\n                    \t<div class=\"bordertvs\">نقش در <span class=\"Kmsvs\" style=\"font-weight:bold\">KMS</span> : <span class=\"blcolor\">"));
            parser.AddParsedSubObject(Lsemat);
            parser.AddParsedSubObject(new LiteralControl("</span></div>\r\n                    \t<div class=\"bordertvs codedare\" style=\"display:none\">اداره  : <span class=\"blcolor\">"));
            parser.AddParsedSubObject(Ledare);
            parser.AddParsedSubObject(new LiteralControl("</span></div>\r\n                        <div class=\"bordertvs\">امتیاز  : <span class=\"blcolor\">"));
            parser.AddParsedSubObject(Lvalure);
            // Literal1 is placed inside ul.tRootAspMenu, so the li elements built by createmenu
            // become direct children of that list.
            parser.AddParsedSubObject(new LiteralControl("</span></div>\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n<div id=\"menu\" class=\"menu\">\r\n        \r\n      <ul class=\"tRootAspMenu\">\r\n          \r\n          <li class=\"toplevelcolorr\"></li>\r\n          "));
            parser.AddParsedSubObject(Literal1);
            // TextBox1 and Button1 sit in a hidden div. They are reached through their CSS classes
            // by geticonclick, not by their IDs.
            parser.AddParsedSubObject(new LiteralControl("\r\n \r\n\r\n             </ul>\r\n      \r\n    </div>\r\n    </div>\r\n  \r\n</nav>\r\n \r\n  <div style=\"display:none\">\r\n      "));
            parser.AddParsedSubObject(TextBox1);
            parser.AddParsedSubObject(new LiteralControl("\r\n      "));
            parser.AddParsedSubObject(Button1);
            // The script turns #menu into an accordion. The keyup handler builds a
            // case-insensitive RegExp from the #filter text and hides every menu li whose text
            // does not match, and an empty filter shows them all.
            parser.AddParsedSubObject(new LiteralControl("\r\n  </div>\r\n<script type=\"text/javascript\">\r\n    jQuery(document).ready(function ($) {\r\n        $(\"#menu\").accordion();\r\n        //$(\".colors a\").click(function () {\r\n        //    if ($(this).attr(\"class\") != \"default\") {\r\n        //        $(\"#menu\").removeClass();\r\n        //        $(\"#menu\").addClass(\"menu\").addClass($(this).attr(\"class\"));\r\n        //    } else {\r\n        //        $(\"#menu\").removeClass();\r\n        //        $(\"#menu\").addClass(\"menu\");\r\n        //    }\r\n        //});\r\n    });\r\n\r\n    function geticonclick(iditem) {\r\n        $(\".txtclickmenu\").val(iditem);\r\n        $(\".clickmenu\").click();\r\n    }\r\n</script>\r\n\r\n\r\n\r\n<!--<link href=\"/_layouts/15/images/RalteNix/menuStyle.css\" rel=\"stylesheet\" />-->\r\n<!--<link href=\"/_layouts/15/images/brareDor/Style.css\" rel=\"stylesheet\"/>-->\r\n<script type=\"text/javascript\" src=\"/_layouts/15/images/brareDor/Accoscript.js\"></script>\r\n<script>\r\n$(document).ready(function () {\r\n$(\"#filter\").keyup(function () {\r\nvar filter = $(this).val(),\r\ncount = 0;\r\n    $(\".tRootAspMenu\").find(\"li\").each(function () {\r\nif (filter == \"\") {\r\n$(this).css(\"visibility\", \"visible\");\r\n$(this).fadeIn();\r\n} else if ($(this).text().search(new RegExp(filter, \"i\")) < 0) {\r\n$(this).css(\"visibility\", \"hidden\");\r\n$(this).fadeOut();\r\n} else {\r\n$(this).css(\"visibility\", \"visible\");\r\n$(this).fadeIn();\r\n}\r\n});\r\n});\r\n});\r\n</script>\r\n<div style=\"display:none\" class=\"varandds\">\r\n"));
            // Label1 is placed in a hidden div so the error text from Page_Load stays out of view.
            parser.AddParsedSubObject(Label1);
            parser.AddParsedSubObject(new LiteralControl("\r\n    </div>"));
        }

        /// <summary>
        /// These helpers evaluate a data-binding expression against the page's current data item
        /// and are hidden from editor completion lists.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual object Eval(string expression)
        {
            return DataBinder.Eval(Page.GetDataItem(), expression);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual string Eval(string expression, string format)
        {
            return DataBinder.Eval(Page.GetDataItem(), expression, format);
        }
        #endregion
    }
}

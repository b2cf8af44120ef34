// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll), which runs only inside a
// SharePoint farm. It has just the members that the web parts call, and reads the farm from the XML
// file whose path is in the environment variable SHAREPOINT_DATA:
//   <SharePoint>
//     <User ID="7" Name="..." Groups="20;21" />
//     <Site Url="http://intranet" CurrentUser="7">
//       <List ID="{guid}" Folder="Lists/Menu">
//         <Item ID="1" File="logo.png"><Title>...</Title><Child>3;#Parent</Child></Item>
//       </List>
//     </Site>
//   </SharePoint>
// An item's fields are its child elements, holding the stored text; lookup and person fields hold
// "id;#text", URL fields "url, description". Queries are read as CAML (the subset in Caml below).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    public class SPSite : IDisposable
    {
        private readonly XElement site;
        private readonly SPUserContext user;

        public SPSite(string requestUrl)
        {
            XElement farm = XElement.Load(Environment.GetEnvironmentVariable("SHAREPOINT_DATA"));
            string url = Normalize(requestUrl);
            // A site matches only when its Url equals the request URL apart from case, surrounding
            // spaces and a trailing slash, and an empty URL matches no site. SharePoint's SPSite
            // also accepts the URL of any page or subsite inside the site collection.
            site = farm.Elements("Site").FirstOrDefault(s => url.Length > 0 && Normalize((string)s.Attribute("Url")) == url);
            if (site == null)
                throw new FileNotFoundException("The site " + requestUrl + " could not be found in the Web application.");
            // The current user is read from the site's CurrentUser attribute and the matching User
            // element's Groups, not from the request's login as in SharePoint.
            string userId = (string)site.Attribute("CurrentUser");
            XElement userElement = farm.Elements("User").FirstOrDefault(u => (string)u.Attribute("ID") == userId);
            string groups = userElement == null ? "" : (string)userElement.Attribute("Groups") ?? "";
            user = new SPUserContext(int.Parse(userId, CultureInfo.InvariantCulture),
                groups.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(g => int.Parse(g.Trim(), CultureInfo.InvariantCulture)));
        }

        private static string Normalize(string url)
        {
            return (url ?? "").Trim().TrimEnd('/').ToLowerInvariant();
        }

        public SPWeb OpenWeb()
        {
            // Always the site's single web here, whereas SharePoint's OpenWeb returns the web that
            // the constructor's URL points to.
            return new SPWeb(site, user);
        }

        /// <summary>
        /// Does nothing in this stub; SharePoint's SPSite.Dispose releases the resources the object
        /// holds.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class SPWeb : IDisposable
    {
        private readonly XElement site;

        internal SPWeb(XElement site, SPUserContext user)
        {
            this.site = site;
            Lists = new SPListCollection(site, user);
        }

        public string Url
        {
            get { return (string)site.Attribute("Url"); }
        }

        public SPListCollection Lists { get; private set; }

        /// <summary>
        /// Does nothing in this stub, unlike SharePoint's SPWeb.Dispose, which releases the web's
        /// resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class SPListCollection
    {
        private readonly XElement site;
        private readonly SPUserContext user;

        internal SPListCollection(XElement site, SPUserContext user)
        {
            this.site = site;
            this.user = user;
        }

        public SPList this[Guid id]
        {
            get
            {
                XElement list = site.Elements("List").FirstOrDefault(l => Guid.Parse((string)l.Attribute("ID")) == id);
                if (list == null)
                    throw new ArgumentException("List '" + id + "' does not exist at site with URL '" + (string)site.Attribute("Url") + "'.");
                return new SPList(list, user);
            }
        }
    }

    public class SPList
    {
        private readonly XElement list;
        private readonly SPUserContext user;

        internal SPList(XElement list, SPUserContext user)
        {
            this.list = list;
            this.user = user;
        }

        public SPListItemCollection GetItems()
        {
            return Collect(list.Elements("Item"));
        }

        public SPListItemCollection GetItems(SPQuery query)
        {
            IEnumerable<XElement> items = Caml.Apply(list.Elements("Item"), query.Query ?? "", user);
            return Collect(query.RowLimit > 0 ? items.Take((int)query.RowLimit) : items);
        }

        private SPListItemCollection Collect(IEnumerable<XElement> items)
        {
            string folder = (string)list.Attribute("Folder");
            return new SPListItemCollection(items.Select(i => new SPListItem(i, folder)).ToList());
        }
    }

    public class SPQuery
    {
        public string Query { get; set; }
        public uint RowLimit { get; set; }
    }

    public class SPListItemCollection : IEnumerable
    {
        private readonly List<SPListItem> items;

        internal SPListItemCollection(List<SPListItem> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public SPListItem this[int index]
        {
            get { return items[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class SPListItem
    {
        private readonly XElement item;
        private readonly string folder;

        internal SPListItem(XElement item, string folder)
        {
            this.item = item;
            this.folder = folder;
        }

        public object this[string fieldName]
        {
            // Always the stored text or null here, with null for a field the item lacks.
            // SharePoint gives typed values such as numbers and dates, and throws
            // ArgumentException for a field name the list does not have.
            get { return Caml.Stored(item, fieldName); }
        }

        public string Title
        {
            get { return Caml.Stored(item, "Title"); }
        }

        public int ID
        {
            get { return (int)item.Attribute("ID"); }
        }

        public string Url
        {
            get { return folder + "/" + ((string)item.Attribute("File") ?? ID + "_.000"); }
        }
    }

    public class SPFieldUrlValue
    {
        public SPFieldUrlValue(string fieldValue)
        {
            int comma = fieldValue.IndexOf(", ", StringComparison.Ordinal);
            Url = comma < 0 ? fieldValue : fieldValue.Substring(0, comma);
        }

        public string Url { get; set; }
    }

    public class SPFieldLookupValue
    {
        public SPFieldLookupValue(string fieldValue)
        {
            LookupId = Caml.IdOf(fieldValue) ?? 0;
            LookupValue = Caml.TextOf(fieldValue);
        }

        public int LookupId { get; set; }
        public string LookupValue { get; set; }
    }

    internal class SPUserContext
    {
        public SPUserContext(int id, IEnumerable<int> groups)
        {
            Id = id;
            Groups = new HashSet<int>(groups);
        }

        public int Id { get; private set; }
        public HashSet<int> Groups { get; private set; }
    }

    // The CAML that the web parts send: Where with And, Or, Eq, Neq, IsNull and
    // Membership Type='CurrentUserGroups'; Value of Type Text, Integer or Lookup holding text or <UserID/>;
    // OrderBy with FieldRef Ascending. Anything else throws NotSupportedException.
    internal static class Caml
    {
        public static IEnumerable<XElement> Apply(IEnumerable<XElement> items, string query, SPUserContext user)
        {
            XElement root = XElement.Parse("<Query>" + query + "</Query>");
            foreach (XElement part in root.Elements())
            {
                if (part.Name == "Where")
                {
                    XElement condition = Single(part);
                    items = items.Where(i => Matches(condition, i, user));
                }
                else if (part.Name == "OrderBy")
                    items = Sort(items, part);
                else
                    throw Unsupported(part);
            }
            return items;
        }

        private static bool Matches(XElement condition, XElement item, SPUserContext user)
        {
            string name = condition.Name.LocalName;
            if (name == "And")
                return condition.Elements().All(c => Matches(c, item, user));
            if (name == "Or")
                return condition.Elements().Any(c => Matches(c, item, user));
            XElement fieldRef = condition.Element("FieldRef");
            if (fieldRef == null)
                throw Unsupported(condition);
            string stored = Stored(item, (string)fieldRef.Attribute("Name"));
            if (name == "IsNull")
                return string.IsNullOrEmpty(stored);
            if (name == "Membership")
            {
                if ((string)condition.Attribute("Type") != "CurrentUserGroups")
                    throw Unsupported(condition);
                int? group = stored == null ? null : IdOf(stored);
                return group.HasValue && user.Groups.Contains(group.Value);
            }
            if (name != "Eq" && name != "Neq")
                throw Unsupported(condition);
            XElement value = condition.Element("Value");
            string type = value == null ? null : (string)value.Attribute("Type");
            if (type != "Text" && type != "Integer" && type != "Lookup")
                throw Unsupported(condition);
            bool userId = value.Elements().Any();
            if (value.Elements().Any(e => e.Name != "UserID"))
                throw Unsupported(value);
            bool byId = userId || type == "Integer" || string.Equals((string)fieldRef.Attribute("LookupId"), "TRUE", StringComparison.OrdinalIgnoreCase);
            bool equal;
            if (stored == null)
                equal = false;
            else if (byId)
                equal = IdOf(stored) == (userId ? user.Id : int.Parse(value.Value.Trim(), CultureInfo.InvariantCulture));
            else
                equal = TextOf(stored) == value.Value;
            return name == "Eq" ? equal : !equal;
        }

        private static IEnumerable<XElement> Sort(IEnumerable<XElement> items, XElement orderBy)
        {
            IOrderedEnumerable<XElement> sorted = null;
            foreach (XElement fieldRef in orderBy.Elements())
            {
                if (fieldRef.Name != "FieldRef")
                    throw Unsupported(fieldRef);
                string field = (string)fieldRef.Attribute("Name");
                bool ascending = !string.Equals((string)fieldRef.Attribute("Ascending"), "FALSE", StringComparison.OrdinalIgnoreCase);
                Func<XElement, string> key = i => Stored(i, field);
                if (sorted == null)
                    sorted = ascending ? items.OrderBy(key, ValueComparer.Instance) : items.OrderByDescending(key, ValueComparer.Instance);
                else
                    sorted = ascending ? sorted.ThenBy(key, ValueComparer.Instance) : sorted.ThenByDescending(key, ValueComparer.Instance);
            }
            return sorted ?? items;
        }

        private static XElement Single(XElement parent)
        {
            List<XElement> children = parent.Elements().ToList();
            if (children.Count != 1)
                throw Unsupported(parent);
            return children[0];
        }

        private static NotSupportedException Unsupported(XElement element)
        {
            return new NotSupportedException("The CAML element " + element.Name.LocalName + " is not supported here.");
        }

        public static string Stored(XElement item, string fieldName)
        {
            XElement field = item.Element(fieldName);
            return field == null ? null : field.Value;
        }

        // "12;#Name" -> 12; a plain number -> itself.
        public static int? IdOf(string stored)
        {
            int marker = stored.IndexOf(";#", StringComparison.Ordinal);
            int id;
            return int.TryParse(marker < 0 ? stored : stored.Substring(0, marker), NumberStyles.Integer, CultureInfo.InvariantCulture, out id) ? id : (int?)null;
        }

        // "12;#Name" -> Name; anything else -> itself.
        public static string TextOf(string stored)
        {
            int marker = stored.IndexOf(";#", StringComparison.Ordinal);
            return marker < 0 ? stored : stored.Substring(marker + 2);
        }

        // Empty values first, numbers as numbers, the rest as text.
        private class ValueComparer : IComparer<string>
        {
            public static readonly ValueComparer Instance = new ValueComparer();

            public int Compare(string x, string y)
            {
                if (x == null || y == null)
                    return (x == null ? 0 : 1) - (y == null ? 0 : 1);
                double a, b;
                if (double.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out a) && double.TryParse(y, NumberStyles.Float, CultureInfo.InvariantCulture, out b))
                    return a.CompareTo(b);
                return string.CompareOrdinal(x, y);
            }
        }
    }
}

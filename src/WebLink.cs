using System.Text.RegularExpressions;

namespace RalteNix
{
    // Whether a link that a list item holds is safe to send the viewer to: a web or mail link, or one
    // with no scheme of its own (relative to the page). A script scheme, or any other, is not.
    internal static class WebLink
    {
        private static readonly Regex Safe = new Regex(@"^(https?://|mailto:|[^:/?#\s]*([/?#]|$))", RegexOptions.IgnoreCase);

        public static bool IsSafe(string url)
        {
            return Safe.IsMatch(url);
        }
    }
}

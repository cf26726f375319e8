/*
 * Strips every comma from a string, e.g. "1,250.5" becomes "1250.5".
 */
namespace BelveZa.Concrete.DesktopUI.Library.Extensions
{
    internal static class StringExtensions
    {
        internal static string RemoveComma(this string s)
        {
            return s.Replace(",", "");
        }
    }
}

using System.Globalization;
using System.Linq;

namespace DaldaVo.DesktopUI.Extensions;
internal static class StringExtensions
{
    /// <summary>
    /// Accepts comma or point as the decimal mark and keeps only the last separator, so "1.234,5"
    /// becomes "1234.5".
    /// </summary>
    internal static bool PolyTryParseToDouble(this string s, out double result)
    {
        string temp = s?.Replace(',', '.');
        string number = "";
        bool moreThanOnePoint = false;
        if (!string.IsNullOrEmpty(temp))
        {
            // Scanning from the end keeps the rightmost point; every earlier point is dropped.
            foreach (char ch in temp.Reverse())
            {
                if (ch != '.' || !moreThanOnePoint)
                {
                    number = ch + number;
                    if (ch == '.')
                    {
                        moreThanOnePoint = true;
                    }
                }
            }
        }

        // Null or empty input leaves the number empty, so parsing fails and returns false. The
        // point-decimal text is parsed in the invariant culture, whatever the current one.
        return double.TryParse(number, CultureInfo.InvariantCulture, out result);
    }
}

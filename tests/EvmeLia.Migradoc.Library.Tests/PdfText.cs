using System.Text;
using System.Text.RegularExpressions;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.Advanced;

namespace EvmeLia.Migradoc.Library.Tests;

/// <summary>
/// Reads the shown text of a page written by PdfSharpCore in Unicode mode: each Tj string holds
/// 2-byte glyph ids that the font's ToUnicode map turns back into characters.
/// </summary>
internal static class PdfText
{
    public static string Read(PdfPage page)
    {
        var fonts = page.Resources.Elements.GetDictionary("/Font");
        // One character map per font resource, keyed by the same name a Tf operator uses, so a Tj
        // can be decoded with the font selected before it.
        var maps = fonts.Elements.Keys.ToDictionary(k => k, k => ToUnicode(fonts.Elements.GetDictionary(k)));
        var content = string.Concat(page.Contents.Elements.Select(e => ((PdfDictionary)((PdfReference)e).Value).Stream.ToString()));
        var text = new StringBuilder();
        string font = null;
        // A Tf match switches the current font. A Tj match is decoded with that font's map. Only
        // uppercase hex strings are matched.
        foreach (Match m in Regex.Matches(content, @"(/\w+) [\d.]+ Tf|<([0-9A-F]+)> Tj"))
        {
            if (m.Groups[1].Success) { font = m.Groups[1].Value; continue; }
            var hex = m.Groups[2].Value;
            // Each glyph id is four hex digits. For example, "0024" is id 36.
            for (int i = 0; i < hex.Length; i += 4)
                text.Append(maps[font][Convert.ToInt32(hex.Substring(i, 4), 16)]);
            // A space follows every Tj string, so separate runs such as a base letter and its
            // subscript read "L span" rather than "Lspan".
            text.Append(' ');
        }
        return text.ToString();
    }

    private static Dictionary<int, char> ToUnicode(PdfDictionary font)
    {
        var map = new Dictionary<int, char>();
        var cmap = font.Elements.GetDictionary("/ToUnicode").Stream.ToString();
        // Each bfrange entry <from><to><first> maps ids from..to to consecutive characters. For
        // example, <0010><0012><0041> maps 16, 17 and 18 to the characters 0x41, 0x42 and 0x43.
        foreach (Match m in Regex.Matches(cmap, @"<([0-9A-F]{4})><([0-9A-F]{4})><([0-9A-F]{4})>"))
        {
            int from = Convert.ToInt32(m.Groups[1].Value, 16), to = Convert.ToInt32(m.Groups[2].Value, 16), first = Convert.ToInt32(m.Groups[3].Value, 16);
            for (int g = from; g <= to; g++) map[g] = (char)(first + g - from);
        }
        return map;
    }
}

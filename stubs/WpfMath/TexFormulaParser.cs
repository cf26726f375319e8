// Plain stand-in for WpfMath's TexFormulaParser (the TeX renderer is not served here and is not rebuilt):
// it keeps the formula's text, unwrapping \mathrm{...} and the escapes the callers write, and parses no TeX.
namespace WpfMath;

public class TexFormulaParser
{
    public TexFormula Parse(string value)
    {
        var text = (value ?? string.Empty)
            .Replace(@"\mathrm", string.Empty)
            .Replace(@"\infty", "∞")
            .Replace(@"\%", "%")
            .Replace("{", string.Empty)
            .Replace("}", string.Empty);
        return new TexFormula(text);
    }
}

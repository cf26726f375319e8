using MiviZo.Steel.Library.Enums;
using System;

namespace MiviZo.Steel.Library.Models.Sections;

/// <summary>
/// Represents a square hollow section that is hot rolled.
/// </summary>
public class HotRolledSquareHollowSection : RectangularHollowSection
{
    /// <summary>
    /// Creates a new section object.
    /// </summary>
    /// <param name="h">Depth and width of section.</param>
    /// <param name="t">Thickness of wall.</param>
    /// <param name="ro">External corner radius.</param>
    /// <param name="ri">Internal corner radius.</param>
    /// <param name="name">Name of section.</param>
    public HotRolledSquareHollowSection(double h = 200e-3, double t = 10e-3, double ro = 15e-3, double ri = 10e-3, string name = "") : base(h, h, t, ro, ri, SectionType.HotRolled, name)
    {
        // The name omits the width because it equals the depth, e.g. "SHS 200/10/15/10/H".
        if (String.IsNullOrEmpty(name))
            Name = $"SHS {Math.Round(h * 1000, 5)}/{Math.Round(t * 1000, 5)}/{Math.Round(ro * 1000, 5)}/{Math.Round(ri * 1000, 5)}/H";
    }

    /// <summary>
    /// Empty constructor that creates a section with default dimensions.
    /// </summary>
    public HotRolledSquareHollowSection() : this(200e-3, 10e-3, 15e-3, 10e-3, "")
    {
    }

    /// <summary>
    /// Parses "SHS h/t/ro/ri/H" in millimetres into metres; returns null for any other form.
    /// </summary>
    internal static HotRolledSquareHollowSection? GetSection(string name)
    {
        var parts = name.Split(' ');

        if (parts.Length == 2 && parts[0].ToUpper() == "SHS")
        {
            parts = parts[1].Split('/');

            if (parts.Length == 5 && double.TryParse(parts[0], out double width) && double.TryParse(parts[1], out double thickness) && double.TryParse(parts[2], out double outerRadius) && double.TryParse(parts[3], out double innerRadius) && parts[4].ToUpper() == "H")
            {
                return new HotRolledSquareHollowSection(width / 1000, thickness / 1000, outerRadius / 1000, innerRadius / 1000, "");
            }
        }

        return null;
    }
}

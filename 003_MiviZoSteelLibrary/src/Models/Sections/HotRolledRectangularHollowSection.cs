using MiviZo.Steel.Library.Enums;
using System;

namespace MiviZo.Steel.Library.Models.Sections;

/// <summary>
/// Represents a rectangular hollow section that is hot rolled.
/// </summary>
public class HotRolledRectangularHollowSection : RectangularHollowSection
{
    /// <summary>
    /// Creates a new section object.
    /// </summary>
    /// <param name="h">Depth of section.</param>
    /// <param name="b">Width of section.</param>
    /// <param name="t">Thickness of wall.</param>
    /// <param name="ro">External corner radius.</param>
    /// <param name="ri">Internal corner radius.</param>
    /// <param name="designation">Name of section.</param>
    public HotRolledRectangularHollowSection(double h = 300e-3, double b = 150e-3, double t = 10e-3, double ro = 15e-3, double ri = 10e-3, string designation = "") : base(h, b, t, ro, ri, SectionType.HotRolled, designation)
    {
        // The generated name uses millimetres rounded to 5 decimals and round-trips through
        // GetSection, e.g. "RHS 300/150/10/15/10/H".
        if (String.IsNullOrEmpty(designation))
            Name = $"RHS {Math.Round(h * 1000, 5)}/{Math.Round(b * 1000, 5)}/{Math.Round(t * 1000, 5)}/{Math.Round(ro * 1000, 5)}/{Math.Round(ri * 1000, 5)}/H";
    }

    /// <summary>
    /// Empty constructor that creates a section with default dimensions.
    /// </summary>
    public HotRolledRectangularHollowSection() : this(300e-3, 150e-3, 10e-3, 15e-3, 10e-3, "")
    {
    }

    /// <summary>
    /// Parses "RHS h/b/t/ro/ri/H" in millimetres into metres; returns null for any other form.
    /// </summary>
    internal static HotRolledRectangularHollowSection? GetSection(string name)
    {
        var parts = name.Split(' ');

        if (parts.Length == 2 && parts[0].ToUpper() == "RHS")
        {
            parts = parts[1].Split('/');

            if (parts.Length == 6 && double.TryParse(parts[0], out double depth) && double.TryParse(parts[1], out double width) && double.TryParse(parts[2], out double thickness) && double.TryParse(parts[3], out double outerRadius) && double.TryParse(parts[4], out double innerRadius) && parts[5].ToUpper() == "H")
            {
                return new HotRolledRectangularHollowSection(depth / 1000, width / 1000, thickness / 1000, outerRadius / 1000, innerRadius / 1000, "");
            }
        }

        return null;
    }
}

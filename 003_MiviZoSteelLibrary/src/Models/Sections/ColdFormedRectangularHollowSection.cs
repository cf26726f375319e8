using MiviZo.Steel.Library.Enums;
using System;

namespace MiviZo.Steel.Library.Models.Sections;

/// <summary>
/// Represents a rectangular hollow section that is cold formed.
/// </summary>
public class ColdFormedRectangularHollowSection : RectangularHollowSection
{
    /// <summary>
    /// Creates a new section object.
    /// </summary>
    /// <param name="h">Depth of section.</param>
    /// <param name="b">Width of section.</param>
    /// <param name="t">Thickness of wall.</param>
    /// <param name="ri">Internal corner radius.</param>
    /// <param name="name">Name of section.</param>
    /// <exception cref="ArgumentException">Constructor will throw exception if thickness is greater than width or depth.</exception>
    /// <exception cref="ArgumentOutOfRangeException">Constructor will throw exception if the geometry input is incorrect.</exception>
    public ColdFormedRectangularHollowSection(double h = 300e-3, double b = 150e-3, double t = 10e-3, double ri = 10e-3, string name = "") : base(h, b, t, ri + t, ri, Enums.SectionType.ColdFormed, name)
    {
        // The generated name uses millimetres rounded to 5 decimals and round-trips through
        // GetSection, e.g. "RHS 300/150/10/10/C".
        if (String.IsNullOrEmpty(name))
            Name= $"RHS {Math.Round(h*1000,5)}/{Math.Round(b*1000, 5)}/{Math.Round(t*1000, 5)}/{Math.Round(ri*1000, 5)}/C";
     
    }

    /// <summary>
    /// Empty constructor that creates a section with default dimensions.
    /// </summary>
    public ColdFormedRectangularHollowSection() : this(300e-3, 150e-3, 10e-3, 10e-3, "")
    {

    }

    /// <summary>
    /// Parses "RHS h/b/t/ri/C" in millimetres into metres; returns null for any other prefix, part
    /// count or unparsable number.
    /// </summary>
    internal static ColdFormedRectangularHollowSection? GetSection(string name)
    {
        var parts = name.Split(' ');

        if(parts.Length == 2 && parts[0].ToUpper() == "RHS")
        {
            parts = parts[1].Split('/');

            if(parts.Length == 5 && double.TryParse(parts[0], out double depth ) && double.TryParse(parts[1], out double width) && double.TryParse(parts[2], out double thickness) && double.TryParse(parts[3], out double radius) && parts[4].ToUpper() == "C")
            {
                return new ColdFormedRectangularHollowSection(depth/1000, width/1000, thickness/1000, radius/1000, "");
            }
        }

        return null;
    }

    /// <inheritdoc />
    protected override double GetStrongAxisShearArea()
    {
        // The area is split in proportion to the side lengths, e.g. h = 0.3, b = 0.15 gives 2/3 of
        // A for strong-axis shear.
        return A * h / (b + h);
    }

    /// <inheritdoc />
    protected override double GetWeakAxisShearArea()
    {
        return A * b / (b + h);
    }
}

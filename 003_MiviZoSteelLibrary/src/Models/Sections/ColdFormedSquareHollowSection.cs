using System;

namespace MiviZo.Steel.Library.Models.Sections;

/// <summary>
/// Represents a square hollow section that is cold formed.
/// </summary>
public class ColdFormedSquareHollowSection : RectangularHollowSection
{
    /// <summary>
    /// Creates a new section object.
    /// </summary>
    /// <param name="h">Depth of section.</param>
    /// <param name="t">Thickness of wall.</param>
    /// <param name="ri">Internal corner radius.</param>
    /// <param name="name">Name of section.</param>
    /// <exception cref="ArgumentException">Constructor will throw exception if thickness is greater than width or depth.</exception>
    /// <exception cref="ArgumentOutOfRangeException">Constructor will throw exception if the geometry input is incorrect.</exception>
    public ColdFormedSquareHollowSection(double h = 200e-3, double t = 10e-3, double ri = 10e-3, string name = "") : base(h, h, t, ri + t, ri, Enums.SectionType.ColdFormed, name)
    {
        // The name omits the width because it equals the depth, e.g. "SHS 200/10/10/C" for the
        // defaults.
        if (String.IsNullOrEmpty(name))
            Name= $"SHS {Math.Round(h*1000,5)}/{Math.Round(t*1000, 5)}/{Math.Round(ri*1000, 5)}/C";
     
    }

    /// <summary>
    /// Empty constructor that creates a section with default dimensions.
    /// </summary>
    public ColdFormedSquareHollowSection() : this(200e-3, 10e-3, 10e-3, "")
    {

    }

    /// <summary>
    /// Expects four parts, "SHS h/t/ri/C", in millimetres; any other form returns null.
    /// </summary>
    internal static ColdFormedSquareHollowSection? GetSection(string name)
    {
        var parts = name.Split(' ');

        if(parts.Length == 2 && parts[0].ToUpper() == "SHS")
        {
            parts = parts[1].Split('/');

            if(parts.Length == 4 && double.TryParse(parts[0], out double width) && double.TryParse(parts[1], out double thickness) && double.TryParse(parts[2], out double radius) && parts[3].ToUpper() == "C")
            {
                return new ColdFormedSquareHollowSection(width/1000, thickness/1000, radius/1000, "");
            }
        }

        return null;
    }

    /// <inheritdoc />
    protected override double GetStrongAxisShearArea()
    {
        // With b equal to h, both shear areas come to A / 2.
        return A * h / (b + h);
    }

    /// <inheritdoc />
    protected override double GetWeakAxisShearArea()
    {
        return A * b / (b + h);
    }

}

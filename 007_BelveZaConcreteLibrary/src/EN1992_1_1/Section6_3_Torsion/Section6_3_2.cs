/*
 * Computes the thin-walled torsion geometry of a concrete section: an effective wall thickness tef
 * for each outer edge, the area Ak enclosed by the wall centreline, that centreline's perimeter
 * uk, and the smallest tef. A T-shaped section is first replaced by its web section. All results
 * are fixed in the constructor, in a set order: the effective widths are built first because Ak
 * and uk read their tef values from that list. Ak and uk are worked out only for rectangular and
 * circular sections; any other type throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Drawings;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;

public class Section6_3_2
{
    internal Section6_3_2(IConcreteSection concreteSection)
    {
        // For a T-shape, every later step, including the rectangular/circular switch, sees the
        // section returned by GetWebSectionForTorsion, not the T itself.
        ConcreteSection = concreteSection is TShapeConcreteSection tShapeConcreteSection ? tShapeConcreteSection.GetWebSectionForTorsion() : concreteSection;
        // Must run before GetAk and Getuk, which both search EffectiveWidths.
        EffectiveWidths = GetEffectiveWidths();
        Ak = GetAk();
        uk = Getuk();
        // LINQ Min throws on an empty list, so this needs at least one outer edge line.
        tef_Min = EffectiveWidths.Min(item => item.tef);
    }

    public IConcreteSection ConcreteSection { get; }

    public List<EffectiveWidth> EffectiveWidths { get; }
    public double Ak { get; }

    public double tef_Min { get; }
    public double uk { get; }

    private List<EffectiveWidth> GetEffectiveWidths()
    {
        var effectiveWidths = new List<EffectiveWidth>();
        // Lines from all outer shapes are flattened into one list, so each edge gets exactly one
        // EffectiveWidth.
        var lines = ConcreteSection.GetOuterGeometryShapes().SelectMany(item => item.Lines).ToList();

        foreach (var line in lines)
        {
            effectiveWidths.Add(new EffectiveWidth(ConcreteSection, line));
        }

        return effectiveWidths;
    }

    private double GetAk()
    {
        switch (ConcreteSection)
        {
            case RectangularConcreteSection rectangularConcreteSection:
                return GetAk(rectangularConcreteSection);
            case CircularConcreteSection circularConcreteSection:
                return GetAk(circularConcreteSection);
            default:
                throw new Exception($"'{ConcreteSection.GetType()}' is not implemented");
        }
    }

    private double GetAk(RectangularConcreteSection concreteSection)
    {
        // Each side's tef is found by matching its line object; all four side lines must be
        // present in EffectiveWidths, or Find returns null and reading tef throws.
        var tef_Left = EffectiveWidths.Find(item => item.Line == concreteSection.ConcreteLeftLine).tef;
        var tef_Top = EffectiveWidths.Find(item => item.Line == concreteSection.ConcreteTopLine).tef;
        var tef_Right = EffectiveWidths.Find(item => item.Line == concreteSection.ConcreteRightLine).tef;
        var tef_Bottom = EffectiveWidths.Find(item => item.Line == concreteSection.ConcreteBottomLine).tef;

        // Half of each wall thickness is taken off both faces to reach the wall centreline, e.g.
        // Height 500, Width 300 and every tef 100 give (500 − 50 − 50) × (300 − 50 − 50) = 400 ×
        // 200 = 80000.
        var Ak = (concreteSection.Height - tef_Top / 2 - tef_Bottom / 2) * (concreteSection.Width - tef_Left / 2 - tef_Right / 2);

        return Ak;
    }

    private double GetAk(CircularConcreteSection concreteSection)
    {
        // A circle uses the largest tef of all its edges, e.g. Diameter 400 and tef_Max 100 give
        // π/4 × 300² ≈ 70686.
        var tef_Max = EffectiveWidths.Max(item => item.tef);
        var Ak = Math.PI / 4 * Math.Pow(concreteSection.Diameter - tef_Max, 2);

        return Ak;
    }

    private double Getuk()
    {
        switch (ConcreteSection)
        {
            case RectangularConcreteSection rectangularConcreteSection:
                return Getuk(rectangularConcreteSection);
            case CircularConcreteSection circularConcreteSection:
                return Getuk(circularConcreteSection);
            default:
                throw new Exception($"'{ConcreteSection.GetType()}' is not implemented");
        }
    }

    private double Getuk(RectangularConcreteSection concreteSection)
    {
        var tef_Left = EffectiveWidths.Find(item => item.Line == concreteSection.ConcreteLeftLine).tef;
        var tef_Top = EffectiveWidths.Find(item => item.Line == concreteSection.ConcreteTopLine).tef;
        var tef_Right = EffectiveWidths.Find(item => item.Line == concreteSection.ConcreteRightLine).tef;
        var tef_Bottom = EffectiveWidths.Find(item => item.Line == concreteSection.ConcreteBottomLine).tef;

        // Same centreline rectangle as Ak, e.g. 500 × 300 with every tef 100 gives 2 × (400 + 200)
        // = 1200.
        var uk = 2 * (concreteSection.Height - tef_Top / 2 - tef_Bottom / 2 + (concreteSection.Width - tef_Left / 2 - tef_Right / 2));

        return uk;
    }

    private double Getuk(CircularConcreteSection concreteSection)
    {
        var tef_Max = EffectiveWidths.Max(item => item.tef);
        // Circumference of the centreline circle, e.g. (400 − 100) × π ≈ 942.5.
        var uk = (concreteSection.Diameter - tef_Max) * Math.PI;

        return uk;
    }
}

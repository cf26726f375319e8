/*
 * Turns dimensions into section properties. Each method builds a new section object of the
 * requested shape, runs its Calculate step and returns GetResult, in that order. The service holds
 * no state, so calls are independent of each other. Argument checks happen in the section
 * constructors, so invalid dimensions surface as exceptions from there, as the ArgumentException
 * thrown by ColdFormedAngle shows.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Sections;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator;

public class SectionPropertiesService
{
    /// <summary>
    /// The width og the top flange is set to <paramref name="width"/>.
    /// The width og the bottom flange is set to <paramref name="width"/>.
    /// </summary>
    public SectonPropertiesResult WeldedISection(
        double depth,
        double width, double flangeThickness,
        double webThickness
    )
    {
        var section = new WeldedISection(depth, width, flangeThickness, webThickness);
        section.Calculate();

        return section.GetResult();
    }

    /// <summary>
    /// The width of the top flange is set to <paramref name="topFlangeWidth"/>.
    /// </summary>
    public SectonPropertiesResult WeldedISection(
        double depth,
        double bottomFlangeWidth, double bottomFlangeThickness,
        double topFlangeWidth, double topFlangeThickness,
        double webThickness
    )
    {
        // Arguments go bottom flange first and then top, matching the parameter order of this
        // overload.
        var section = new WeldedISection(depth, bottomFlangeWidth, bottomFlangeThickness, topFlangeWidth, topFlangeThickness, webThickness);
        section.Calculate();

        return section.GetResult();
    }

    public SectonPropertiesResult HSQSection(
        double depth,
        double topFlangeWidth, double bottomFlangeWidth,
        double topFlangeThickness, double bottomFlangeThickness,
        double webThickness
    )
    {
        // Here the widths come before the thicknesses, top before bottom, which groups them
        // differently from the second WeldedISection overload.
        var section = new HSQSection(depth, topFlangeWidth, bottomFlangeWidth, topFlangeThickness, bottomFlangeThickness, webThickness);
        section.Calculate();

        return section.GetResult();
    }

    public SectonPropertiesResult HSQHSection(
        double depth,
        double topFlangeWidth, double bottomLeftFlangeWidth, double bottomRightFlangeWidth,
        double topFlangeThickness, double bottomFlangeThickness,
        double webThickness
    )
    {
        // Builds an HSQSection, not a separate type, through its seven-argument constructor, with
        // the bottom flange width given as left and right parts.
        var section = new HSQSection(depth, topFlangeWidth, bottomLeftFlangeWidth, bottomRightFlangeWidth, topFlangeThickness, bottomFlangeThickness, webThickness);
        section.Calculate();

        return section.GetResult();
    }

    public SectonPropertiesResult WeldedAngle(
        double depth,
        double width,
        double verticalFlangeThickness,
        double hoizontalFlangeThickness
    )
    {
        var section = new WeldedAngle(depth, width, verticalFlangeThickness, hoizontalFlangeThickness);
        section.Calculate();

        return section.GetResult();
    }

    public SectonPropertiesResult DoubleWeldedAngle(
        double depth,
        double width,
        double verticalFlangeThickness,
        double hoizontalFlangeThickness,
        double spacing
    )
    {
        // spacing is passed last and is the only extra argument over WeldedAngle.
        var section = new DoubleWeldedAngle(depth, width, verticalFlangeThickness, hoizontalFlangeThickness, spacing);
        section.Calculate();

        return section.GetResult();
    }

    public SectonPropertiesResult DoubleWeldedChannel(
        double depth,
        double width,
        double webThickness, double flangeThickness,
        double spacing
    )
    {
        // Web thickness comes before flange thickness here, the reverse of the WeldedISection
        // order.
        var section = new DoubleWeldedChannel(depth, width, webThickness, flangeThickness, spacing);
        section.Calculate();

        return section.GetResult();
    }

    public SectonPropertiesResult ColdFormedAngle(
        double depth,
        double width,
        double thickness,
        double innerCornerRadius
    )
    {
        // depth is passed on as the angle's height. The constructor rejects NaN, non-positive or
        // overly large dimensions and a negative inner radius with ArgumentException.
        var section = new ColdFormedAngle(depth, width, thickness, innerCornerRadius);
        section.Calculate();

        return section.GetResult();
    }
}

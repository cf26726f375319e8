/*
 * Declares a contract for a section whose properties vary along a member. StartSection and
 * EndSection fix the two ends, and nearly every other member is a method taking a relative
 * location. The methods that also take a length accept a TaperingReferenceLine, which defaults to
 * WebCenterline so callers can omit it.
 */
using System.Collections.Generic;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections;

public interface ITaperedSection
{
    // Information
    SectionType Type { get; }
    string Name { get; }

    // Geometry
    ISection StartSection { get; } // The Start Section of the Tapered Section (XStart = 0)
    ISection EndSection { get; } // The End Section of the Tapered Section (XEnd = Length)

    /// <summary>
    /// Returns a whole ISection at one location, so a caller can read several properties of the
    /// same cut; how relativeLocation maps between StartSection and EndSection is left to
    /// implementations.
    /// </summary>
    ISection GetSection(double relativeLocation);

    Shape Shape(double relativeLocation);

    // Depth
    double StartDepth { get; } // The Depth of the Start Section
    double EndDepth { get; } // The Depth of the End Section

    double Depth(double relativeLocation); // The Depth of the Section at a given location

    double A(double relativeLocation);

    double StrongAxisShearArea(double relativeLocation);

    double WeakAxisShearArea(double relativeLocation);

    double Iy(double relativeLocation);

    double Iz(double relativeLocation);
    
    double Iyz(double relativeLocation);

    double W_ply(double relativeLocation);

    double W_plz(double relativeLocation);

    double W_ely(double relativeLocation);

    double W_elz(double relativeLocation);

    /// <summary>
    /// This method and the five after it take the member length as well as the location, and an
    /// implementation decides how the length and the reference line enter the result.
    /// </summary>
    double It(double relativeLocation, double length,
        TaperingReferenceLine taperingReferenceLine = TaperingReferenceLine.WebCenterline);

    double Iomega(double relativeLocation, double length,
        TaperingReferenceLine taperingReferenceLine = TaperingReferenceLine.WebCenterline);

    double TaperingInducedWarpingInertia(double relativeLocation, double length,
        TaperingReferenceLine taperingReferenceLine = TaperingReferenceLine.WebCenterline);

    double TaperingInertia(double relativeLocation, double length,
        TaperingReferenceLine taperingReferenceLine = TaperingReferenceLine.WebCenterline);

    double TaperingInducedBendingInertia(double relativeLocation, double length,
        TaperingReferenceLine taperingReferenceLine = TaperingReferenceLine.WebCenterline);

    double WarpingInducedBendingInertia(double relativeLocation, double length,
        TaperingReferenceLine taperingReferenceLine = TaperingReferenceLine.WebCenterline);

    double Zpl(double relativeLocation);

    double Ypl(double relativeLocation);

    double G(double relativeLocation);

    double PolarRadiusOfGyration(double relativeLocation);

    List<StressPoint> StressPoints(double relativeLocation);

    List<ISubPanel> SubPanels(double relativeLocation);

    Coordinate ShearCenter(double relativeLocation);

    double StrongAxisWagnerCoefficient(double relativeLocation);

    double WeakAxisWagnerCoefficient(double relativeLocation);

    /// <summary>
    /// Takes five flags named top, right, bottom, left and box alongside the location, and the
    /// interface sets no rule on which combinations are allowed.
    /// </summary>
    double Am(double relativeLocation, bool top, bool right, bool bottom, bool left, bool box);
}

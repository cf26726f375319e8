/*
 * Extends the thin-walled cross-section with properties for tapered members. Constant section
 * values go to the base constructor unchanged. Shear centre, Wagner coefficients, polar radius of
 * gyration and two inertia terms are also held as functions of one double argument, next to two
 * extra scalar tapering inertias. None of the inputs are checked for null.
 */
using System;


namespace MelsaBex.Library.Models.CrossSections;

public class TaperedThinWalledCrossSection : ThinWalledCrossSection
{
    public TaperedThinWalledCrossSection(Func<double, double> taperingInducedWarpingInertia,
        Func<double, double> warpingInducedBendingInertia, double taperingInertia,
        double taperingInducedBendingInertia, Func<double, double> shearCenterFunction,
        Func<double, double> strongAxisWagnerCoefficientFunction,
        Func<double, double> weakAxisWagnerCoefficientFunction, Func<double, double> polarRadiusOfGyrationFunction,
        double area, double strongAxisMomentOfInertia, double weakAxisMomentOfInertia, double torsionalConstant,
        double strongAxisShearCenterOffset, double weakAxisShearCenterOffset, double strongAxisWagnerCoefficient,
        double weakAxisWagnerCoefficient, double warpingConstant, double strongAxisShearArea,
        double weakAxisShearArea, double centrifugalMomentOfInertia) : base(area, strongAxisMomentOfInertia,
        weakAxisMomentOfInertia, torsionalConstant, strongAxisShearCenterOffset, weakAxisShearCenterOffset,
        strongAxisWagnerCoefficient, weakAxisWagnerCoefficient, warpingConstant, strongAxisShearArea,
        weakAxisShearArea, centrifugalMomentOfInertia)
    {
        // The shearCenterFunction parameter feeds StrongAxisShearCenterFunction; there is no
        // weak-axis shear centre function, only the constant offsets passed to the base.
        this.StrongAxisShearCenterFunction = shearCenterFunction;
        this.StrongAxisWagnerCoefficientFunction = strongAxisWagnerCoefficientFunction;
        this.WeakAxisWagnerCoefficientFunction = weakAxisWagnerCoefficientFunction;
        this.PolarRadiusOfGyrationFunction = polarRadiusOfGyrationFunction;
        this.TaperingInducedWarpingInertia = taperingInducedWarpingInertia;
        this.TaperingsInertia = taperingInertia;
        this.TaperingInducedBendingInertia = taperingInducedBendingInertia;
        this.WarpingInducedBendingInertia = warpingInducedBendingInertia;
    }

    public Func<double, double> StrongAxisShearCenterFunction { get; }

    /// <summary>
    /// Because of its init accessor, an object initializer can replace the constructor's function
    /// for this property and the next two; the other function properties are fixed after
    /// construction.
    /// </summary>
    public Func<double, double> StrongAxisWagnerCoefficientFunction { get; init; }

    public Func<double, double> WeakAxisWagnerCoefficientFunction { get; init; }

    public Func<double, double> PolarRadiusOfGyrationFunction { get; init; }

    public Func<double, double> TaperingInducedWarpingInertia { get; }

    public double TaperingsInertia { get; }

    public double TaperingInducedBendingInertia { get; }

    public Func<double, double> WarpingInducedBendingInertia { get; }
}

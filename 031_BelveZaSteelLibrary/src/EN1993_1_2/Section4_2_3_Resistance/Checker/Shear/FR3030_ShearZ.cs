/*
 * Checks Z-direction shear in fire for Class 1 or 2 sections, using the shear area Av_Z.
 * IsCheckRelevant decides whether a beam section gets this check at all. CheckInput repeats that
 * decision, validates the reduction factor and the area, and then defers to the base class.
 * GetShearResistance gives the base an Eq4_16 object built from Fy, Av_Z, both partial factors and
 * ky_Theta.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.ShearResistance;
using BelveZa.Steel.Material.Library.Models;
using MiviZo.Steel.Library.Models.Sections;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear;

public class FR3030_ShearZ : FR_ShearBase, ISteelCalculation
{
    #region Properties

    public override int EquationNo { get; protected set; } = 3030;

    public override string Description { get; protected set; } = "Shear Z-Axis (EN 1993-1-2 4.2.3.3) - Class 1 or 2";

    #endregion

    #region Constructors

    /// <summary>
    /// VzEd becomes the design force in the base. kp02_Theta is passed as NaN because this check
    /// only uses ky_Theta.
    /// </summary>
    internal FR3030_ShearZ(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta) : base(beamSection, gammaM0, gammaMfi,
                       beamSection.SectionalForce.VzEd, ky_Theta, double.NaN)
    {
    }

    #endregion

    #region Methods

    #region Input

    /// <summary>
    /// Section is tested first because the later reads of Av_Z and SteelSection dereference it. A
    /// NaN Av_Z sends a Class 1 or 2 section to the Class 3 check instead. Only an exact zero VzEd
    /// skips the check, so negative forces are still checked. A flat bar qualifies only when b ≤ t;
    /// for example, b = 100 and t = 10 excludes it.
    /// </summary>
    internal static bool IsCheckRelevant(BeamSection beamSection)
    {
        if (beamSection.Section == null) return false;

        if (beamSection.ClassificationFire != CrossSectionClassification.Class1 
            && beamSection.ClassificationFire != CrossSectionClassification.Class2) return false;

        if (double.IsNaN(beamSection.Section.Av_Z)) return false;
        if (beamSection.SectionalForce.VzEd == 0) return false;

        // Flat bar as in EN 1993-1-2 4.2.3.3(3) defined with 8.2.6.
        if (beamSection.Section.SteelSection is FlatBar flatBar)
            if (flatBar.b > flatBar.t) return false;
        
        return true;
    }

    protected override IEq_ShearResistance GetShearResistance()
        => new Eq4_16_ShearResistance(Fy, BeamSection.Section.Av_Z, GammaM0, GammaMfi, ky_Theta);

    /// <summary>
    /// The relevance test runs again so that a check built directly for an unsuitable section fails
    /// validation. NaN needs its own test because NaN ≤ 0 is false.
    /// </summary>
    protected override bool CheckInput()
    {
        if (!IsCheckRelevant(BeamSection)) return false;
        if (ky_Theta <= 0.0) return false;
        if (double.IsNaN(ky_Theta)) return false;
        if (BeamSection.Section.Av_Z <= 0.0) return false;
        if (double.IsNaN(BeamSection.Section.Av_Z)) return false;

        return base.CheckInput();
    }

    /// <summary>
    /// Runs only the base validation and skips the relevance and value tests of the override.
    /// </summary>
    protected bool BaseCheckInput()
        => base.CheckInput();

    #endregion

    #endregion
}

/*
 * Checks Y-direction shear in fire for Class 1 or 2 sections, using the shear area Av_Y.
 * IsCheckRelevant decides whether the check applies. CheckInput repeats that test, validates
 * ky_Theta and Av_Y, and defers to the base class. GetShearResistance supplies an Eq4_16 object
 * built from Fy, Av_Y, both partial factors and ky_Theta.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.ShearResistance;
using BelveZa.Steel.Material.Library.Models;
using MiviZo.Steel.Library.Models.Sections;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear;

public class FR3033_ShearY : FR_ShearBase, ISteelCalculation
{
    #region Properties

    public override int EquationNo { get; protected set; } = 3033;

    public override string Description { get; protected set; } = "Shear Y-Axis (EN 1993-1-2 4.2.3.3) - Class 1 or 2";

    #endregion

    #region Constructors

    /// <summary>
    /// VyEd becomes the design force. kp02_Theta is NaN because only ky_Theta is used.
    /// </summary>
    internal FR3033_ShearY(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta) : base(beamSection, gammaM0, gammaMfi,
                           beamSection.SectionalForce.VyEd, ky_Theta, double.NaN)
    {
    }

    #endregion

    #region Methods

    #region Input

    /// <summary>
    /// Section is tested first because Av_Y and SteelSection are read from it. A NaN Av_Y passes
    /// the section to the Class 3 Y check. For the Y direction the flat-bar rule is the reverse of
    /// Z: the bar qualifies only when t ≤ b, so b = 100 and t = 10 is checked.
    /// </summary>
    internal static bool IsCheckRelevant(BeamSection beamSection)
    {
        if (beamSection.Section == null) return false;

        if (beamSection.ClassificationFire != CrossSectionClassification.Class1
            && beamSection.ClassificationFire != CrossSectionClassification.Class2) return false;

        if (double.IsNaN(beamSection.Section.Av_Y)) return false;
        if (beamSection.SectionalForce.VyEd == 0) return false;

        // Flat bar as in EN 1993-1-2 4.2.3.3(3) defined with 8.2.6.
        if (beamSection.Section.SteelSection is FlatBar flatBar)
            if (flatBar.t > flatBar.b) return false;

        return true;
    }

    /// <summary>
    /// The relevance test runs again so that a directly built check also fails on an unsuitable
    /// section. NaN needs its own test because it passes the ≤ 0 comparison.
    /// </summary>
    protected override bool CheckInput()
    {
        if (!IsCheckRelevant(BeamSection)) return false;
        if (ky_Theta <= 0.0) return false;
        if (double.IsNaN(ky_Theta)) return false;
        if (BeamSection.Section.Av_Y <= 0.0) return false;
        if (double.IsNaN(BeamSection.Section.Av_Y)) return false;

        return base.CheckInput();
    }

    protected override IEq_ShearResistance GetShearResistance()
        => new Eq4_16_ShearResistance(Fy, BeamSection.Section.Av_Y, GammaM0, GammaMfi, ky_Theta);

    #endregion

    #endregion
}

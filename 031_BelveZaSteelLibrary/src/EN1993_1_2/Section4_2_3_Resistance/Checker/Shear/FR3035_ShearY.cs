/*
 * Checks Y-direction shear in fire for Class 4 sections, using the Annex E stress-point equation.
 * Each stress point gives one Eq4_20_ShearResistance_Class4 object, built from Sz, t, Iz, the
 * partial factors and kp02_Theta. The object with the lowest VfiRd is passed to the base class.
 * CheckInput must accept the stress points before GetShearResistance iterates them, because that
 * method does no tests of its own.
 */
using System;
using System.Collections.Generic;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.ShearResistance;
using BelveZa.Steel.Material.Library.Models;
using System.Linq;
using MiviZo.Steel.Library.Models.Sections;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear;

public class FR3035_ShearY : FR_ShearBase, ISteelCalculation
{
    #region Properties

    public override int EquationNo { get; protected set; } = 3035;

    public override string Description { get; protected set; } = "Shear Y-Axis (Annex E and EN 1993-1-2 4.2.3.4) - Class 4";

    #endregion

    #region Constructors

    /// <summary>
    /// VyEd is the design force. ky_Theta is NaN and kp02_Theta is set, which matches the Class 4
    /// factor set.
    /// </summary>
    internal FR3035_ShearY(BeamSection beamSection, double gammaM0, double gammaMfi, double kp02_Theta) : base(beamSection, gammaM0, gammaMfi,
                           beamSection.SectionalForce.VyEd, double.NaN, kp02_Theta)
    {
    }

    #endregion

    #region Methods

    #region Input

    /// <summary>
    /// Only Class 4 passes, which keeps this check apart from FR3033 and FR3034. A zero VyEd skips
    /// it. A flat bar qualifies only when t ≤ b.
    /// </summary>
    internal static bool IsCheckRelevant(BeamSection beamSection)
    {
        if (beamSection.Section == null) return false;

        if (beamSection.ClassificationFire != CrossSectionClassification.Class4) return false;
        if (beamSection.SectionalForce.VyEd == 0) return false;

        // Flat bar as in EN 1993-1-2 4.2.3.3(3) defined with 8.2.6.
        if (beamSection.Section.SteelSection is FlatBar flatBar)
            if (flatBar.t > flatBar.b) return false;

        return true;
    }

    /// <summary>
    /// Returns the governing stress-point equation, or null when there is none.
    /// </summary>
    protected override IEq_ShearResistance GetShearResistance()
    {
        Eq4_20_ShearResistance_Class4 iEq_Eq4_20 = GetEq4_20_ShearResistance();
        if (iEq_Eq4_20 != null)
        {
            return iEq_Eq4_20;
        }

        return null;
    }

    /// <summary>
    /// Creates one Class 4 equation per stress point and keeps the first one with the minimum
    /// VfiRd. For 30, 25 and 28, the 25 point governs.
    /// </summary>
    private Eq4_20_ShearResistance_Class4 GetEq4_20_ShearResistance()
    {
        List<Eq4_20_ShearResistance_Class4> eq4_20d27s = new List<Eq4_20_ShearResistance_Class4>();
        foreach (MiviZo.Steel.Library.Models.StressPoint stressPoint in BeamSection.Section.StressPoints)
        {
            eq4_20d27s.Add(new Eq4_20_ShearResistance_Class4(Fy, stressPoint.Sz, stressPoint.t,
                BeamSection.Section.Iz, GammaM0, GammaMfi, kp02_Theta));
        }

        if (eq4_20d27s != null && eq4_20d27s.Count > 0)
        {
            double vfiRdMin = eq4_20d27s.Min(item => item.VfiRd);
            Eq4_20_ShearResistance_Class4 eq4_20d27 = eq4_20d27s.Find(item => item.VfiRd == vfiRdMin);
            return eq4_20d27;
        }

        return null;
    }

    /// <summary>
    /// kp02_Theta must be a positive number; NaN is tested separately because NaN ≤ 0 is false.
    /// Each point needs a numeric Sz and t. The ratio test fails when both are zero and when t is
    /// negative with a nonzero Sz.
    /// </summary>
    protected override bool CheckInput()
    {
        if (!IsCheckRelevant(BeamSection)) return false;
        if (kp02_Theta <= 0) return false;
        if (double.IsNaN(kp02_Theta)) return false;
        if (BeamSection.Section == null) return false;
        if (BeamSection.Section.StressPoints == null) return false;
        if (BeamSection.Section.StressPoints.Count <= 0) return false;
        if (!BeamSection.Section.StressPoints.TrueForAll(item => !double.IsNaN(item.t))) return false;
        if (!BeamSection.Section.StressPoints.TrueForAll(item => !double.IsNaN(item.Sz))) return false;
        if (!BeamSection.Section.StressPoints.TrueForAll(item => Math.Abs(item.Sz) / item.t >= 0.0)) return false;

        return base.CheckInput();
    }

    #endregion

    #endregion
}

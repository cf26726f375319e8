/*
 * Checks Z-direction shear in fire for Class 3 sections, and for Class 1 or 2 sections whose Av_Z
 * is NaN. It evaluates an elastic shear equation at every stress point of the section. Each
 * point's Sy and t, together with Iy, the partial factors and ky_Theta, produce one Eq4_20 object.
 * The point with the smallest VfiRd governs. GetShearResistance iterates StressPoints without any
 * test of its own, so it relies on CheckInput having rejected a null or empty list.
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

public class FR3031_ShearZ : FR_ShearBase, ISteelCalculation
{
    #region Properties

    public override int EquationNo { get; protected set; } = 3031;

    public override string Description { get; protected set; } = "Shear Z-Axis (EN 1993-1-2 4.2.3.4) - Class 3";

    #endregion

    #region Constructors

    /// <summary>
    /// VzEd becomes the design force. kp02_Theta is NaN because the Eq4_20 objects built here take
    /// ky_Theta.
    /// </summary>
    internal FR3031_ShearZ(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta) : base(beamSection, gammaM0, gammaMfi,
                           beamSection.SectionalForce.VzEd, ky_Theta, double.NaN)
    {
    }

    #endregion

    #region Methods

    #region Input

    /// <summary>
    /// Class 1 or 2 is rejected only when Av_Z is a real number, so those sections fall back to
    /// this check when the plastic shear area is missing. Class 4 is left to the Annex E check. As
    /// in the Class 1 or 2 check, a flat bar qualifies only when b ≤ t.
    /// </summary>
    internal static bool IsCheckRelevant(BeamSection beamSection)
    {
        if (beamSection.Section == null) return false;

        if ((beamSection.ClassificationFire == CrossSectionClassification.Class1
            || beamSection.ClassificationFire == CrossSectionClassification.Class2)
            && !double.IsNaN(beamSection.Section.Av_Z)) return false;
        if (beamSection.ClassificationFire == CrossSectionClassification.Class4) return false;
        if (beamSection.SectionalForce.VzEd == 0) return false;

        // Flat bar as in EN 1993-1-2 4.2.3.3(3) defined with 8.2.6.
        if (beamSection.Section.SteelSection is FlatBar flatBar)
            if (flatBar.b > flatBar.t) return false;

        return true;
    }

    /// <summary>
    /// Every stress point needs a numeric t and Sy. The ratio test fails when both Sy and t are
    /// zero, because 0/0 is NaN. It also fails when t is negative and Sy is nonzero. ky_Theta must
    /// be a positive number.
    /// </summary>
    protected override bool CheckInput()
    {
        if (!IsCheckRelevant(BeamSection)) return false;
        if (BeamSection.Section == null) return false;
        if (BeamSection.Section.StressPoints == null) return false;
        if (BeamSection.Section.StressPoints.Count <= 0) return false;
        if (!BeamSection.Section.StressPoints.TrueForAll(item => !double.IsNaN(item.t))) return false;
        if (!BeamSection.Section.StressPoints.TrueForAll(item => !double.IsNaN(item.Sy))) return false;
        if (!BeamSection.Section.StressPoints.TrueForAll(item => Math.Abs(item.Sy) / item.t >= 0.0)) return false;
        if (ky_Theta <= 0) return false;
        if (double.IsNaN(ky_Theta)) return false;

        return base.CheckInput();
    }

    /// <summary>
    /// Returns the governing stress-point equation unchanged, or null when none was produced.
    /// </summary>
    protected override IEq_ShearResistance GetShearResistance()
    {
        Eq4_20_ShearResistance iEq_Eq4_20 = GetEq4_20_ShearResistance();
        if (iEq_Eq4_20 != null)
        {
            return iEq_Eq4_20;
        }

        return null;
    }

    /// <summary>
    /// Builds one equation object per stress point, in list order, all sharing Iy and the same
    /// factors. It then keeps the weakest one.
    /// </summary>
    private Eq4_20_ShearResistance GetEq4_20_ShearResistance()
    {
        List<Eq4_20_ShearResistance> eq4_20d27s = new List<Eq4_20_ShearResistance>();
        foreach (MiviZo.Steel.Library.Models.StressPoint stressPoint in BeamSection.Section.StressPoints)
        {
            eq4_20d27s.Add(new Eq4_20_ShearResistance(Fy, stressPoint.Sy, stressPoint.t, 
                BeamSection.Section.Iy, GammaM0, GammaMfi, ky_Theta));
        }

        if (eq4_20d27s != null && eq4_20d27s.Count > 0)
        {
            // Min finds the lowest VfiRd and Find returns the first object that equals it. For
            // points giving 120, 95 and 95, the first 95 point is returned.
            double vfiRdMin = eq4_20d27s.Min(item => item.VfiRd);
            Eq4_20_ShearResistance eq4_20d27 = eq4_20d27s.Find(item => item.VfiRd == vfiRdMin);
            return eq4_20d27;
        }

        return null;
    }

    #endregion

    #endregion
}

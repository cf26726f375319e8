/*
 * Checks Y-direction shear in fire for Class 3 sections, and for Class 1 or 2 sections whose Av_Y
 * is NaN, by evaluating the elastic shear equation at each stress point. It uses each point's Sz
 * and t together with Iz, the partial factors and ky_Theta. The smallest VfiRd governs.
 * GetShearResistance trusts StressPoints to be non-null and non-empty, which CheckInput enforces
 * first.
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

public class FR3034_ShearY : FR_ShearBase, ISteelCalculation
{
    #region Properties

    public override int EquationNo { get; protected set; } = 3034;

    public override string Description { get; protected set; } = "Shear Y-Axis (EN 1993-1-2 4.2.3.4) - Class 3";

    #endregion

    #region Constructors

    /// <summary>
    /// VyEd becomes the design force. kp02_Theta is NaN because this check uses ky_Theta.
    /// </summary>
    internal FR3034_ShearY(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta) : base(beamSection, gammaM0, gammaMfi,
                           beamSection.SectionalForce.VyEd, ky_Theta, double.NaN)
    {
    }

    #endregion

    #region Methods

    #region Input

    /// <summary>
    /// Class 1 or 2 is turned away only when Av_Y is a real number, so a missing shear area routes
    /// those sections here. Class 4 goes to the Annex E check. A flat bar qualifies only when t ≤
    /// b.
    /// </summary>
    internal static bool IsCheckRelevant(BeamSection beamSection)
    {
        if (beamSection.Section == null) return false;

        if ((beamSection.ClassificationFire == CrossSectionClassification.Class1
            || beamSection.ClassificationFire == CrossSectionClassification.Class2)
            && !double.IsNaN(beamSection.Section.Av_Y)) return false;
        if (beamSection.ClassificationFire == CrossSectionClassification.Class4) return false;
        if (beamSection.SectionalForce.VyEd == 0) return false;

        // Flat bar as in EN 1993-1-2 4.2.3.3(3) defined with 8.2.6.
        if (beamSection.Section.SteelSection is FlatBar flatBar)
            if (flatBar.t > flatBar.b) return false;

        return true;
    }

    /// <summary>
    /// Validates Sz and t at every point. The ratio test fails for 0/0 and for a negative t paired
    /// with a nonzero Sz. ky_Theta must be a positive number.
    /// </summary>
    protected override bool CheckInput()
    {
        if (!IsCheckRelevant(BeamSection)) return false;
        if (BeamSection.Section == null) return false;
        if (BeamSection.Section.StressPoints == null) return false;
        if (BeamSection.Section.StressPoints.Count <= 0) return false;
        if (!BeamSection.Section.StressPoints.TrueForAll(item => !double.IsNaN(item.t))) return false;
        if (!BeamSection.Section.StressPoints.TrueForAll(item => !double.IsNaN(item.Sz))) return false;
        if (!BeamSection.Section.StressPoints.TrueForAll(item => Math.Abs(item.Sz) / item.t >= 0.0)) return false;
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
    /// One equation is built per stress point, in list order, sharing Iz and the factors. The
    /// weakest one is kept.
    /// </summary>
    private Eq4_20_ShearResistance GetEq4_20_ShearResistance()
    {
        List<Eq4_20_ShearResistance> eq4_20d27s = new List<Eq4_20_ShearResistance>();
        foreach (MiviZo.Steel.Library.Models.StressPoint stressPoint in BeamSection.Section.StressPoints)
        {
            eq4_20d27s.Add(new Eq4_20_ShearResistance(Fy, stressPoint.Sz, stressPoint.t,
                BeamSection.Section.Iz, GammaM0, GammaMfi, ky_Theta));
        }

        if (eq4_20d27s != null && eq4_20d27s.Count > 0)
        {
            // Min finds the lowest VfiRd and Find takes the first object equal to it. For points
            // giving 50, 40 and 40, the first 40 point wins.
            double vfiRdMin = eq4_20d27s.Min(item => item.VfiRd);
            Eq4_20_ShearResistance eq4_20d27 = eq4_20d27s.Find(item => item.VfiRd == vfiRdMin);
            return eq4_20d27;
        }

        return null;
    }

    #endregion

    #endregion
}

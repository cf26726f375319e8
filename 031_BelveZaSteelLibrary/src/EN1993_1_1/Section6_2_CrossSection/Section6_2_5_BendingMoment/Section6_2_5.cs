/*
 * Computes the bending moment check about one axis of a beam section. A caller uses a Create
 * method, which selects the strong or weak axis and passes the matching moment and section moduli
 * to the private constructor for validation. It then runs Calculate, which picks the moment
 * resistance equation by cross-section class, reads McRd from it and builds
 * Eq6_12_BendingMomentUtilization from MEd and McRd. Results are written only by Calculate, so
 * they stay unset until a factory has run it.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

// =============================================================================
// CALCULATOR
// =============================================================================

/// <summary>
/// Section 6.2.5: Bending Moment
/// Checks resistance for bending moment about strong or weak axis.
/// </summary>
public class Section6_2_5 : ISectionCalculator
{
    public bool Calculated { get; private set; } = false;
    public string Description { get; } = "Bending Moment (EN 1993-1-1 6.2.5)";
    public string SectionNo { get; } = "6.2.5";

    /// <summary>
    /// Private constructor - use factory methods
    /// </summary>
    private Section6_2_5(double MEd, double fy, double gammaM0, double Wpl, double Welmin, double Weffmin, CrossSectionClassification classification)
    {
        this.MEd = MEd;
        Fy = fy;
        GammaM0 = gammaM0;
        this.Wpl = Wpl;
        this.Welmin = Welmin;
        this.Weffmin = Weffmin;
        Classification = classification;

        // Validation
        if (Fy <= 0.0) throw new ArgumentException($"Fy value out of range - {Fy}");
        if (GammaM0 <= 0.0) throw new ArgumentException($"γM0 value out of range - {GammaM0}");
        // All three moduli must be positive whatever the class, so a Class 1 section still needs a
        // positive Weffmin although only Wpl is used for it. NaN values pass these comparisons.
        if (this.Wpl <= 0.0) throw new ArgumentException($"Wpl value out of range - {Wpl}");
        if (this.Welmin <= 0.0) throw new ArgumentException($"Welmin value out of range - {Welmin}");
        if (this.Weffmin <= 0.0) throw new ArgumentException($"Weffmin value out of range - {Weffmin}");

        // Because any classification outside Class 1 to 4 throws here, the default branch of
        // GetMcRdCalculator cannot be reached through the factories.
        if (Classification != CrossSectionClassification.Class1 &&
            Classification != CrossSectionClassification.Class2 &&
            Classification != CrossSectionClassification.Class3 &&
            Classification != CrossSectionClassification.Class4)
            throw new ArgumentException($"Classification is out of range - {Classification}");
    }

    /// <summary>
    /// Factory method: Uses section Fy
    /// </summary>
    internal static Section6_2_5 Create(BeamSection beamSection, double gammaM0, bool isSrongAxisBending)
    {
        // The section's own Fy is forwarded to the custom-Fy overload, so both entry points share
        // the same axis selection.
        return Create(beamSection, beamSection.Fy, gammaM0, isSrongAxisBending);
    }

    /// <summary>
    /// Factory method: Uses custom Fy
    /// </summary>
    internal static Section6_2_5 Create(BeamSection beamSection, double fy, double gammaM0, bool isSrongAxisBending)
    {
        // True selects the y-axis values (MyEd, Wpl_Y, Welmin_Y, Weffmin_Y), and false selects the
        // z-axis ones.
        if (isSrongAxisBending)
        {
            return CreateForStrongAxis(beamSection, fy, gammaM0);
        }
        else
        {
            return CreateForWeakAxis(beamSection, fy, gammaM0);
        }
    }

    #region Private - - Factory Helpers

    private static Section6_2_5 CreateForStrongAxis(BeamSection beamSection, double fy, double gammaM0)
    {
        // Wpl_Y and Welmin_Y come from the Section, while Weffmin_Y comes from the BeamSection
        // itself. The weak-axis helper does the same with the Z values.
        var calculation = new Section6_2_5(
            beamSection.SectionalForce.MyEd,
            fy,
            gammaM0,
            beamSection.Section.Wpl_Y,
            beamSection.Section.Welmin_Y,
            beamSection.Weffmin_Y,
            beamSection.Classification);

        // The constructor only validates. Calculate must run before McRd, Utilization, Eq6_12 and
        // Eq_McRd hold values.
        calculation.Calculate();
        return calculation;
    }

    private static Section6_2_5 CreateForWeakAxis(BeamSection beamSection, double fy, double gammaM0)
    {
        var calculation = new Section6_2_5(
            beamSection.SectionalForce.MzEd,
            fy,
            gammaM0,
            beamSection.Section.Wpl_Z,
            beamSection.Section.Welmin_Z,
            beamSection.Weffmin_Z,
            beamSection.Classification);

        calculation.Calculate();
        return calculation;
    }

    #endregion Private - - Factory Helpers

    #region Private Members

    private double MEd { get; }
    private double Fy { get; }
    private double GammaM0 { get; }
    private double Wpl { get; }
    private double Welmin { get; }
    private double Weffmin { get; }
    private CrossSectionClassification Classification { get; }

    #endregion Private Members

    #region Public Members - - Calculation Results

    /// <summary>
    /// Moment resistance
    /// </summary>
    public double McRd { get; private set; }

    /// <summary>
    /// Utilization ratio
    /// </summary>
    public double Utilization { get; private set; }

    /// <summary>
    /// Eq 6.12: Bending utilization check
    /// </summary>
    public Eq6_12_BendingMomentUtilization Eq6_12 { get; private set; }

    /// <summary>
    /// Moment resistance equation used
    /// </summary>
    public IEq_McRd Eq_McRd { get; private set; }

    #endregion Public Members - - Calculation Results

    #region Private Methods

    private void Calculate()
    {
        // Step 1: Calculate MRd based on Classification
        Eq_McRd = GetMcRdCalculator();
        McRd = Eq_McRd.McRd;

        // Step 2: Calculate utilization
        Eq6_12 = new(MEd, McRd);
        // McRd must be set before Eq6_12 is built from it. Calculated becomes true only when the
        // utilization is a number, so Calculated stays false if McRd or MEd is NaN.
        Utilization = Eq6_12.Utilization;

        if (!double.IsNaN(Utilization)) { Calculated = true; }
    }

    private IEq_McRd GetMcRdCalculator()
    {
        switch (Classification)
        {
            // Classes 1 and 2 share the plastic modulus, Class 3 uses the minimum elastic modulus
            // and Class 4 the minimum effective modulus. Each modulus is passed together with Fy
            // and γM0.
            case CrossSectionClassification.Class1:
            case CrossSectionClassification.Class2:
                // Eq 6.13 Uses Wpl
                return new Eq6_13_McRd(Fy, GammaM0, Wpl);

            case CrossSectionClassification.Class3:
                // Eq 6.14 Uses Welmin
                return new Eq6_14_McRd(Fy, GammaM0, Welmin);

            case CrossSectionClassification.Class4:
                // Eq 6.15 Uses Weffmin
                return new Eq6_15_McRd(Fy, GammaM0, Weffmin);

            default:
                throw new Exception($"Unknown section class - {Classification}");
        }
    }

    #endregion Private Methods
}

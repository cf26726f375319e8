/*
 * Runs the tension check for a beam section. It reads NEd, Fy and the Section from the BeamSection
 * and validates them. It then computes NplRd through Eq6_6_NplRd and the ratio through
 * Eq6_5_TensionUtilization, keeping both equation objects for display. Calculated becomes true
 * only when the ratio is a number.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_3_Tension;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

// =============================================================================
// CALCULATOR
// =============================================================================

/// <summary>
/// Section 6.2.3: Tension
/// Checks resistance for axial tension.
/// </summary>
public class Section6_2_3 : ISectionCalculator
{
    public bool Calculated { get; } = false;
    public string Description { get; } = "Tension (EN 1993-1-1 6.2.3)";
    public string SectionNo { get; } = "6.2.3";

    internal Section6_2_3(BeamSection beamSection, double gammaM0)
    {
        BeamSection = beamSection;
        NEd = BeamSection.SectionalForce.NEd;
        Fy = BeamSection.Fy;
        GammaM0 = gammaM0;
        Section = BeamSection.Section;
        // Validation must run before Section.A is read below, so a null Section fails with an
        // ArgumentException rather than a null reference.
        checkInput();

        // Calculate resistance
        Eq6_6 = new(GammaM0, Fy, Section.A);
        // Eq6_5 is built next from this value, and it throws when NEd is negative. A non-positive
        // area makes NplRd NaN, so the utilization is NaN and Calculated stays false.
        NplRd = Eq6_6.NplRd;

        // Calculate utilization
        Eq6_5 = new(NEd, NplRd);
        Utilization = Eq6_5.Utilization;

        if (!double.IsNaN(Utilization))
        {
            Calculated = true;
        }
    }

    public double NEd { get; }
    public double Fy { get; }
    public double GammaM0 { get; }
    public Section Section { get; }
    public BeamSection BeamSection { get; }

    public double NplRd { get; }
    public double Utilization { get; }

    public Eq6_5_TensionUtilization Eq6_5 { get; }
    public Eq6_6_NplRd Eq6_6 { get; }

    private void checkInput()
    {
        if (Fy <= 0.0) throw new ArgumentException($"Fy value out of range - {Fy}");
        if (GammaM0 <= 0.0) throw new ArgumentException($"γM0 value out of range - {GammaM0}");
        if (Section == null) throw new ArgumentException("Section is not set");
    }
}

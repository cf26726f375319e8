/*
 * Runs the compression check for a beam section. It reads NEd, Fy and the Section, validates them
 * and picks the resistance equation by cross-section class. It then divides the force by that
 * resistance through Eq6_9_CompressionUtilization. Both equation objects are kept for display, and
 * Calculated is set only when the utilization is a number.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_4_Compression;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

// =============================================================================
// CALCULATOR
// =============================================================================

/// <summary>
/// Section 6.2.4: Compression
/// Checks resistance for axial compression.
/// </summary>
public class Section6_2_4 : ISectionCalculator
{
    public bool Calculated { get; } = false;
    public string Description { get; } = "Compression (EN 1993-1-1 6.2.4)";
    public string SectionNo { get; } = "6.2.4";

    internal Section6_2_4(BeamSection beamSection, double gammaM0)
    {
        BeamSection = beamSection;
        NEd = BeamSection.SectionalForce.NEd;
        Fy = BeamSection.Fy;
        GammaM0 = gammaM0;
        Section = BeamSection.Section;
        // Validation must run before getNcRdCalculator, which reads Section.A for Classes 1 to 3.
        checkInput();

        // Calculate resistance based on cross-section class
        Eq_NcRd = getNcRdCalculator();
        // Eq6_9, built next, throws when NEd is positive, so a tensile force ends construction
        // with an ArgumentException.
        NcRd = Eq_NcRd.NcRd;

        // Calculate utilization
        Eq6_9 = new(NEd, NcRd);
        Utilization = Eq6_9.Utilization;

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

    public double NcRd { get; }
    public double Utilization { get; }

    public Eq6_9_CompressionUtilization Eq6_9 { get; }
    public IEq_NcRd Eq_NcRd { get; }

    private IEq_NcRd getNcRdCalculator()
    {
        switch (BeamSection.Classification)
        {
            case CrossSectionClassification.Class1:
            case CrossSectionClassification.Class2:
            case CrossSectionClassification.Class3:
                // Eq 6.10: Uses gross area A
                return new Eq6_10_NcRd(GammaM0, Fy, Section.A);

            // Class 4 takes Aeff from the BeamSection rather than from the Section. Aeff is not
            // validated here, and a non-positive value gives NaN resistance and utilization.
            case CrossSectionClassification.Class4:
                // Eq 6.11: Uses effective area Aeff
                return new Eq6_11_NcRd(GammaM0, Fy, BeamSection.Aeff);

            default:
                // Any classification other than Class 1 to 4 throws a plain Exception here, not an
                // ArgumentException.
                throw new Exception($"Unknown section class - {BeamSection.Classification}");
        }
    }

    private void checkInput()
    {
        if (Fy <= 0.0) throw new ArgumentException($"Fy value out of range - {Fy}");
        if (GammaM0 <= 0.0) throw new ArgumentException($"γM0 value out of range - {GammaM0}");
        if (Section == null) throw new ArgumentException("Section is not set");
    }
}

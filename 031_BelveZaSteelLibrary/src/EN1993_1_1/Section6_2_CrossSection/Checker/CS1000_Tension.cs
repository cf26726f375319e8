/*
 * Decides whether an axial tension check applies to a beam section. When it does and the inputs
 * pass validation, it runs the Section6_2_3 tension calculator and reports its utilization as
 * cross-section check CS1000. The constructor works in a fixed order: store the inputs, validate
 * them, build the calculator only on valid input, then set Calculated, Utilization and
 * ErrorMessage from the GetCalculationParameters tuple.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker;
using BelveZa.Library.Models;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;

/// <summary>
/// CS1000: Tension (Section 6.2.3)
/// </summary>
public class CS1000_Tension : ISteelCalculation
{
    internal static bool IsCheckRelevant(BeamSection beamSection)
    {
        // A zero or compressive axial force makes the check irrelevant, so CheckInput fails and no
        // calculator is built.
        if (beamSection.SectionalForce.NEd <= 0) return false; // Tension is NEd > 0
        return true;
    }

    public int EquationNo { get; } = 1000;
    public string Description { get; } = "Tension (EN 1993-1-1 6.2.3)";
    public bool Calculated { get; } = false;

    internal CS1000_Tension(BeamSection beamSection, double gammaM0)
    {
        BeamSection = beamSection;
        GammaM0 = gammaM0;
        ValidInput = CheckInput();

        // Section6_2_3 throws on non-positive Fy or γM0, a null Section, or negative NEd, and
        // CheckInput has already rejected each of these. On invalid input Section6_2_3 stays null.
        if (ValidInput)
        {
            Section6_2_3 = new BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_3_Tension.Section6_2_3(BeamSection, gammaM0);
            Utilization = Section6_2_3.Utilization;
        }

        (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Tension is not checked");
    }

    public BeamSection BeamSection { get; }
    public double GammaM0 { get; }

    public string EquationDescription { get => $"CS{EquationNo}"; }
    public EquationType EquationType { get => EquationType.CrossSectionCheck; }
    public string? ErrorMessage { get; }
    public bool ValidInput { get; }

    public BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_3_Tension.Section6_2_3? Section6_2_3 { get; }
    public double Utilization { get; }

    public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
    {
        return "u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    private bool CheckInput()
    {
        // The relevance test runs first, and Section is tested for null before Section.A is read.
        // NaN needs its own tests because comparisons with NaN are false.
        if (!IsCheckRelevant(BeamSection)) return false;
        else if (BeamSection.Section == null) return false;
        else if (BeamSection.Material == null) return false;
        else if (BeamSection.Fy <= 0) return false;
        else if (double.IsNaN(BeamSection.Fy)) return false;
        else if (BeamSection.Section.A <= 0) return false;
        else if (double.IsNaN(BeamSection.Section.A)) return false;
        else if (GammaM0 <= 0) return false;
        else if (double.IsNaN(GammaM0)) return false;

        return true;
    }
}

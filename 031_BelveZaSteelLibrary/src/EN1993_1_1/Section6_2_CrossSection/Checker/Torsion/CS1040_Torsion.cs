/*
 * Decides whether a torsion check applies to a beam section. When the inputs pass validation, it
 * runs the Section6_2_7 torsion calculator and reports its utilization as cross-section check
 * CS1040. The constructor stores the inputs and validates them with CheckInput, which starts with
 * the IsCheckRelevant test. It builds Section6_2_7 only on valid input, and finally sets
 * Calculated, Utilization and ErrorMessage from one GetCalculationParameters tuple.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Torsion;
using BelveZa.Library.Models;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.Torsion;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;

/// <summary>
/// CS1040: Torsion (Section 6.2.7)
/// </summary>
public class CS1040_Torsion : ISteelCalculation
{
    internal static bool IsCheckRelevant(BeamSection beamSection)
    {
        // A non-zero torsional moment of either sign counts. Only MxEd exactly zero skips the
        // check.
        if (beamSection.SectionalForce.MxEd == 0) return false;
        return true;
    }

    public int EquationNo { get; } = 1040;
    public string Description { get; } = "Torsion (EN 1993-1-1 6.2.7)";
    public bool Calculated { get; } = false;

    internal CS1040_Torsion(BeamSection beamSection, double gammaM0)
    {
        BeamSection = beamSection;
        GammaM0 = gammaM0;
        ValidInput = CheckInput();

        // On invalid input Section6_2_7 stays null.
        if (ValidInput)
        {
            Section6_2_7 = new Section6_2_7_Torsion.Torsion.Section6_2_7(BeamSection, gammaM0);
            Utilization = Section6_2_7.Utilization;
        }

        (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Torsion is not checked");
    }

    public BeamSection BeamSection { get; }
    public double GammaM0 { get; }

    public string EquationDescription { get => $"CS{EquationNo}"; }
    public EquationType EquationType { get => EquationType.CrossSectionCheck; }
    public string? ErrorMessage { get; }
    public bool ValidInput { get; }

    public Section6_2_7? Section6_2_7 { get; }
    public double Utilization { get; }

    public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
    {
        return "u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    private bool CheckInput()
    {
        // The tests run in order, so Section is known to be non-null before It and StressPoints
        // are read. A null or empty stress point list is rejected. Every stress point needs a
        // thickness t that is a positive number, and one NaN or non-positive t rejects the whole
        // check.
        if (!IsCheckRelevant(BeamSection)) return false;
        else if (BeamSection.Section == null) return false;
        else if (BeamSection.Material == null) return false;
        else if (BeamSection.Fy <= 0) return false;
        else if (double.IsNaN(BeamSection.Fy)) return false;
        else if (BeamSection.Section.It <= 0) return false;
        else if (double.IsNaN(BeamSection.Section.It)) return false;
        else if (BeamSection.Section.StressPoints == null) return false;
        else if (!(BeamSection.Section.StressPoints.Count > 0)) return false;
        else if (!BeamSection.Section.StressPoints.TrueForAll(item => !double.IsNaN(item.t))) return false;
        else if (!BeamSection.Section.StressPoints.TrueForAll(item => item.t > 0)) return false;
        else if (GammaM0 <= 0) return false;
        else if (double.IsNaN(GammaM0)) return false;

        return true;
    }
}

/*
 * Applies the reduced cross-section method to a circular section by removing the largest side
 * depth from all round the diameter. If the reduced diameter, rounded to three decimals, is
 * positive, it becomes ReducedTimberSection with zero utilization. Otherwise utilization is NaN
 * and no reduced section is stored. Both branches take Calculated, Utilization and ErrorMessage
 * from GetCalculationParameters.
 */
using BelveZa.Timber.Library.EN1995_1_2.Section3_MaterialProperties;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.Settings;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;

public class Section4_2_2_Circularlar : Section4_2_2Base, ITimberCalculation
{
    #region Private Fields
    private CircularTimberSection _timberSection;
    #endregion

    #region Constructors

    public Section4_2_2_Circularlar(CircularTimberSection timberSection, TimberMaterial timberMaterial, FireSettings fireSettings) : base(timberSection, timberMaterial, fireSettings)
    {
    }
    #endregion

    #region Method

    protected override void Calculate()
    {
        // Get circular input
        _timberSection = (CircularTimberSection)TimberSection;
        // _timberSection is assigned inside Calculate because the base constructor runs Calculate
        // before this class's constructor body. SetCharringProperties then fills the four side
        // depths read below.
        SetCharringProperties();
        // Get reduced cross-section - based on largest sides
        List<double> defList = new();
        defList.Add(Eq4_1DefTop.d_ef);
        defList.Add(Eq4_1DefBottom.d_ef);
        defList.Add(Eq4_1DefLeft.d_ef);
        defList.Add(Eq4_1DefRight.d_ef);
        // Exposed top and bottom at 0.028 with unexposed sides at 0 give d_ef = 0.028. A diameter
        // of 0.2 then reduces to 0.2 − 0.056 = 0.144.
        double d_ef = defList.Max();
        // Get reduced diameter
        double d_reduced = _timberSection.Diameter - (2 * d_ef);
        // If d_reduced <= 0 - no check
        if (Math.Round(d_reduced, 3) > 0)
        {
            // Set output value
            ReducedTimberSection = new CircularTimberSection(d_reduced);
            // The tuple returned below then overwrites this Utilization.
            Utilization = 0;
            // Set calculation properties
            (bool calculated, double utilization, string errorMessage) = this.GetCalculationParameters(
                "Reduced cross-section is not valid, diameter of reduced cross-section is below 0");
            Calculated = calculated;
            Utilization = utilization;
            ErrorMessage = errorMessage;
        }
        else
        {
            // A diameter of 0.2 with d_ef = 0.1 leaves 0 after rounding and lands here.
            Utilization = Double.NaN;
            // Set calculation properties
            (bool calculated, double utilization, string errorMessage) = this.GetCalculationParameters(
                "Reduced cross-section is not valid, diameter of reduced cross-section is below 0");
            Calculated = calculated;
            Utilization = utilization;
            ErrorMessage = errorMessage;
        }
    }

    protected override Eq3_6_kh GetEq3_6_khCalculator()
    {
        // Passes the original diameter, not the reduced one.
        return new Eq3_6_kh(_timberSection.Diameter);
    }
    #endregion
}

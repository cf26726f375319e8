/*
 * Applies the reduced cross-section method to a rectangular section. Each side's depth is
 * subtracted separately: top and bottom from the height, left and right from the width. When both
 * reduced dimensions, rounded to three decimals, are positive, a new rectangle is stored. Its
 * local offset is half the difference between opposite depths. Otherwise utilization is NaN and no
 * reduced section is stored.
 */
using BelveZa.Timber.Library.EN1995_1_2.Section3_MaterialProperties;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.Settings;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;

public class Section4_2_2_Rectangular : Section4_2_2Base, ITimberCalculation
{
    #region Properties
    private RectangularTimberSection _timberSection;
    #endregion

    #region Constructors

    public Section4_2_2_Rectangular(RectangularTimberSection timberSection, TimberMaterial timberMaterial, FireSettings fireSettings) : base(timberSection, timberMaterial, fireSettings)
    {
    }
    #endregion

    #region Method

    protected override void Calculate()
    {
        // Get rectangular input
        _timberSection = (RectangularTimberSection)TimberSection;
        SetCharringProperties();
        // Get reduced cross-section
        double d_top = Eq4_1DefTop.d_ef;
        double d_bottom = Eq4_1DefBottom.d_ef;
        double d_left = Eq4_1DefLeft.d_ef;
        double d_right = Eq4_1DefRight.d_ef;

        // A height of 0.3 with only the bottom exposed at d_ef = 0.028 gives h_reduced = 0.272.
        double h_reduced = _timberSection.Height - d_top - d_bottom;
        double w_reduced = _timberSection.Width - d_left - d_right;
        // If either height or width are <= 0 - no check
        if (Math.Round(h_reduced, 3) > 0 && Math.Round(w_reduced, 3) > 0)
        {
        // d_top = 0 and d_bottom = 0.028 give deltaZ = (0 − 0.028) / 2 = −0.014. Equal depths on
        // opposite sides give no offset.
        double deltaY = (d_right - d_left) / 2;
        double deltaZ = (d_top - d_bottom) / 2;
            Coordinate localCoordinate = new(deltaY, deltaZ);
            ReducedTimberSection = new RectangularTimberSection(w_reduced, h_reduced, localCoordinate);
            // Set output value
            Utilization = 0;
            // Set calculation properties
            (bool calculated, double utilization, string errorMessage) = this.GetCalculationParameters(
                "Reduced cross-section is not valid, height or width of reduced cross-section is below 0");
            Calculated = calculated;
            Utilization = utilization;
            ErrorMessage = errorMessage;
        }
        else
        {
            // Reached when either dimension rounds to 0 or below. For example, width 0.05 exposed
            // on both sides at 0.028 gives −0.006.
            Utilization = Double.NaN;
            // Set calculation properties
            (bool calculated, double utilization, string errorMessage) = this.GetCalculationParameters(
                "Reduced cross-section is not valid, height or width of reduced cross-section is below 0");
            Calculated = calculated;
            Utilization = utilization;
            ErrorMessage = errorMessage;
        }
    }

    protected override Eq3_6_kh GetEq3_6_khCalculator()
    {
        // Passes the smaller original dimension, not a reduced one.
        double k = Math.Min(_timberSection.Width, _timberSection.Height);
        return new Eq3_6_kh(k);
    }
    #endregion
}

/*
 * Fills a fire-check detail panel from a section's fire properties, an optional critical
 * temperature and two deflection values, all in the constructor. The concrete fire settings type
 * decides which section-factor rows get values: time-based settings fill one row and add a
 * resistance-time suffix to the steel temperature, while temperature-based settings fill both the
 * unprotected and boxed rows. The other rows are always written, with lengths, times and relative
 * deflections formatted by the shared unit service.
 */
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Settings;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.Fire;

/// <summary>
/// Interaction logic for FirePropertiesUC.xaml
/// </summary>
public partial class FirePropertiesUC : UserControl
{
    private readonly UnitService _unitService = UnitService.Default; // Singleton instance for conversions

    public FirePropertiesUC(SectionFireProperties FireProperties, double? crit, double relativeDeflection, double deflection)
    {
        InitializeComponent();

        string SteelSize = FireProperties.Section.SteelSection.Name;
        string TitleText = "Fire Parameters - " + SteelSize;
        TitleParameters.Text = TitleText;

        // With time-based settings only the unprotected A_m/V is shown, and the boxed value is
        // ignored.
        if(FireProperties.FireSettings is FireTimeSettings timeSetings)
        {
            (double Am_V, double Am_Vb) AmVandAmVb = FireProperties.Section.GetAmVAndAmVb(timeSetings.FireExposure);
            // "N0" rounds to a whole number with group separators, so 142.6 displays as "143".
            string ForumlaResult = AmVandAmVb.Am_V.ToString("N0");

            this.Title1.Text = "Section factor (unprotected steel)";
            this.Unit1.Text = $"A_{{m}}/V";
            this.value1.Text = ForumlaResult + "m⁻¹";
            // An Auto row height lets row1 take the height of its filled content.
            row1.Height = new GridLength(1, GridUnitType.Auto);
        }


        // With temperature-based settings, Am_V goes to row 1 and Am_Vb to row 2.
        if(FireProperties.FireSettings is FireTemperatureSettings tempSettings)
        {
            (double Am_V, double Am_Vb) AmVandAmVb = FireProperties.Section.GetAmVAndAmVb(tempSettings.FireExposure);
            string ForumlaResult = AmVandAmVb.Am_V.ToString("N0");

            this.Title1.Text = "Section factor";
            this.Unit1.Text = $"A_{{m}}/V";
            this.value1.Text = ForumlaResult + "m⁻¹";
            this.row1.Height = new GridLength(1, GridUnitType.Auto);

            (double Am_V, double Am_Vb) AmVandAmVb2 = FireProperties.Section.GetAmVAndAmVb(tempSettings.FireExposure);
            string ForumlaResult2 = AmVandAmVb2.Am_Vb.ToString("N0");

            this.Title2.Text = "Section factor (Boxed)";
            this.Unit2.Text = $"[A_{{m}}/V]_{{b}}";
            this.value2.Text = ForumlaResult2 + "m⁻¹";
            this.row2.Height = new GridLength(1, GridUnitType.Auto);
        }

        this.Title3.Text = "Steel temperature";
        // Time stays empty unless the settings are time-based, so the suffix " (R…)" with the
        // converted fire time appears only in that case.
        string Time = "";
        if(FireProperties.FireSettings is FireTimeSettings time)
        {
            Time = $" (R{_unitService.TimeConverter.GetDisplayString(time.FireTime, false)})";
        }

        this.Unit3.Text = $"θ_{{a}}";
        this.value3.Text = $"{FireProperties.SteelTemperature.ToString("N0")}°C" + Time;

        // When crit is null, the row 4 texts keep whatever the markup gives them; a NaN value is
        // shown as "N/A" instead of a number.
        if(crit != null)
        {
            string crit1 = $"{((double)crit).ToString("N0")}°C";
            if(double.IsNaN((double)crit))
            {
                crit1 = $"N/A";
            }

            this.Title4.Text = "Critical steel temperatrue";
            this.Unit4.Text = $"θ_{{cr}}";
            this.value4.Text = $"{crit1}";
        }

        // Fire reduction factors
        this.TitleReduction.Text = $"{FireProperties.Description}";

        this.Title6.Text = "Reduction factor yield strength class 4";
        this.Unit6.Text = $"k_{{p02,θ}}";
        // "N4" keeps four decimals, so 0.61234 displays as "0.6123".
        this.value6.Text = $"{FireProperties.kp02_Theta.ToString("N4")}";

        this.Title7.Text = "Reduction factor yield strength";
        this.Unit7.Text = $"k_{{y,θ}}";
        this.value7.Text = $"{FireProperties.ky_Theta.ToString("N4")}";

        this.Title8.Text = "Reduction factor young's modulus";
        this.Unit8.Text = $"k_{{E,θ}}";
        this.value8.Text = $"{FireProperties.kE_Theta.ToString("N4")}";

        // Fire deflection
        this.TitleDeflection.Text = $"Fire Deflection";
        this.Title10.Text = "Maximum relative deflection";
        // The converted relative deflection is prefixed with "L/", giving a span-ratio form.
        this.value10.Text = $"L/{_unitService.RelativeDeflectionConverter.GetDisplayString(relativeDeflection, false)}";

        this.Title11.Text = $"Maximum deflection";
        // The absolute deflection is formatted as a length by the geometry converter, including
        // its unit.
        this.value11.Text = $"{_unitService.GeometryConverter.GetDisplayString(deflection)}";
    }
}

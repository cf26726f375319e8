/*
 * Fills a summary panel of fire parameters for one section: section factor, steel and critical
 * temperatures, strength and stiffness reduction factors, and fire deflection. Rows that depend on
 * time-based fire settings or on a supplied critical temperature are written only when those
 * apply. Otherwise those rows keep whatever the markup gives them. Numbers use fixed "N" formats
 * or converters from the shared default UnitService.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.Fire
{
    public partial class FirePropertiesUC : UserControl
    {
        private readonly BelveZa.Library.Services.UnitService _unitService = BelveZa.Library.Services.UnitService.Default;

        public FirePropertiesUC(SectionFireProperties FireProperties, double? crit, double relativeDeflection, double deflection)
        {
            InitializeComponent();

            var sectionName = FireProperties.Section.SteelSection.Name;
            var Title = "Fire Parameters - " + sectionName;
            TitleParameters.Text = Title;

            // The section factor row is filled only for FireTimeSettings; for any other settings
            // type, rows 2 are left untouched. Item1 of the pair is used, shown without decimals,
            // so 183.6 becomes "184".
            if (FireProperties.FireSettings is BelveZa.Steel.Library.Models.Settings.FireTimeSettings id)
            {
                var amv = FireProperties.Section.GetAmVAndAmVb(id.FireExposure).Item1.ToString("N0");
                Title2.Text = "Section factor (unprotected steel)";
                Unit2.Text = "A_{m}/V";
                value2.Text = amv + "m^{-1}";
            }


            Title3.Text = "Steel temperature";


            var tText = "";
            // This repeats the same type test to build an optional time suffix, so non-time
            // settings show the bare temperature, for example "612°C".
            if (FireProperties.FireSettings is BelveZa.Steel.Library.Models.Settings.FireTimeSettings fireTime)
            {
                tText = " (R" + this._unitService.TimeConverter.GetDisplayString(fireTime.FireTime, false) + ")";
            }
            Unit3.Text = "θ_{a}";

            value3.Text = FireProperties.SteelTemperature.ToString("N0") + "°C" + tText;

            // When crit is null, row 4 is not written at all.
            if (crit.HasValue)
            {
                var criticalTemperature = crit.Value.ToString("N0") + "°C";
                // NaN would otherwise format as text from "N0", so it is replaced with "N/A".
                if (double.IsNaN(crit.Value))
                {
                    criticalTemperature = "N/A";
                }

                Title4.Text = "Critical steel temperatrue";
                Unit4.Text = "θ_{cr}";
                value4.Text = criticalTemperature;

            }

            TitleReduction.Text = FireProperties.Description;

            Title6.Text = "Reduction factor yield strength class 4";
            Unit6.Text = "k_{p02,θ}";
            // The reduction factors use four decimals, so 0.47329 becomes "0.4733".
            value6.Text = FireProperties.kp02_Theta.ToString("N4");

            Title7.Text = "Reduction factor yield strength";
            Unit7.Text = "k_{y,θ}";
            value7.Text = FireProperties.ky_Theta.ToString("N4");

            Title8.Text = "Reduction factor young's modulus";
            Unit8.Text = "k_{E,θ}";
            value8.Text = FireProperties.kE_Theta.ToString("N4");


            TitleDeflection.Text = "Fire Deflection";

            Title10.Text = "Maximum relative deflection";
            // The relative value is shown as a span ratio, "L/" followed by the converter's
            // output.
            value10.Text = "L/" + this._unitService.RelativeDeflectionConverter.GetDisplayString(relativeDeflection, false);

            Title11.Text = "Maximum deflection";
            value11.Text = this._unitService.GeometryConverter.GetDisplayString(deflection);
        }
    }
}

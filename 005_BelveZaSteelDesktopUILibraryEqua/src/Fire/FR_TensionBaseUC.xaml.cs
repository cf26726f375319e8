/*
 * Fills a WPF user control showing a fire-situation tension check. It shows a title, a location
 * line with N_{Ed}, and the utilization and tension resistance equations as rendered LaTeX images.
 * Each image has a tooltip listing the values that feed it.
 */
using System.Windows.Controls;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Tension;

namespace BelveZa.Steel.DesktopUI.Library.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FR_TensionBaseUC.xaml
    /// </summary>
    public partial class FR_TensionBaseUC : UserControl
    {
        private readonly BelveZa.Library.Services.UnitService _unitService = BelveZa.Library.Services.UnitService.Default;

        public FR_TensionBaseUC(Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Tension.FR_TensionBase model, BelveZa.Library.Models.LoadCombination LoadCombination)
        {
            // Has to come before any access to the named XAML elements.
            InitializeComponent();

            this.Title.Text = model.Description;
            this.LocationTextBlock.Text = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.NEd) + ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            var Eq4_1_UtilizationLatexString = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(Eq4_1_UtilizationLatexString);

            // The tension resistance equation is formatted with the force converter.
            var Eq_ShearResistanceLatexString = model.Eq_TensionResistance.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            EquationImage.Source = CalculationDetailsHelper.GetEquationAsImage(Eq_ShearResistanceLatexString);
            // The partial factors are plain numbers formatted with "N3", giving three decimals
            // with group separators. Stress, force and area values go through their unit
            // converters.
            this.EquationImage.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.SimpleToolTip(model.Eq_TensionResistance.EquationNo, "f_{y} = " + _unitService.StressConverter.GetDisplayString(model.Eq_TensionResistance.Fy) + "\nϒ_{M0} = " + model.Eq_TensionResistance.GammeM0.ToString("N3") + "\nN_{Rd} = " + _unitService.ForceConverter.GetDisplayString(model.Eq_TensionResistance.NRd) + "\nϒ_{M,Fi} = " + model.Eq_TensionResistance.GammeMFi.ToString("N3") + "\nA = " + _unitService.AreaConverter.GetDisplayString(model.Eq_TensionResistance.A));
            // Efid is shown as the design axial force and Rfid as the fire resistance N_{fi,θ,Rd}.
            this.UtilizationImage.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.SimpleToolTip(model.Eq4_1_Utilization.EquationNo, "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Efid) + "\nN_{fi,θ,Rd} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid));
        }
    }
}

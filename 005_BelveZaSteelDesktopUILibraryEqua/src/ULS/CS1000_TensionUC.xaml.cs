/*
 * Shows the details of a tension cross-section check. The header pairs the design axial force with
 * the location, and the equations Eq6_5 and Eq6_6 are rendered as images. Each image gets a
 * tooltip listing the input values behind it.
 */
using BelveZa.Library;
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker;
using BelveZa.Steel.Library.EN1993_1_2;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for CS1000_TensionUC.xaml
    /// </summary>
    public partial class CS1000_TensionUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;

        public CS1000_TensionUC(Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.CS1000_Tension model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;
            // The line starts with the formatted force, as in "N_{Ed} = <force>, ", followed by
            // the helper's location text.
            LocationTextBlock.Text = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_3.NEd) + ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            // Eq6_5 gives a utilization, so it uses the utilization converter; Eq6_6 below is
            // formatted with the force converter instead.
            var eqText = model.Section6_2_3.Eq6_5.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(eqText, 15);

            var eqText2 = model.Section6_2_3.Eq6_6.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            EquationImage.Source = CalculationDetailsHelper.GetEquationAsImage(eqText2, 15);

            // Doubled braces in the interpolated strings produce literal braces, which gives
            // subscript markup such as f_{y}. GammaM0 uses the N3 format, so 1.0 shows as 1.000.
            var toolTip2 = new SimpleToolTip(model.Section6_2_3.Eq6_6.EquationNo, $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(model.Section6_2_3.Eq6_6.Fy)}" +
              $"\nϒ_{{M0}} = {model.Section6_2_3.Eq6_6.GammaM0:N3}" +
               $"\nA = {_unitService.AreaConverter.GetDisplayString(model.Section6_2_3.Eq6_6.A)}");
            EquationImage.ToolTip = toolTip2;

            // The utilization tooltip lists N_Ed and N_pl,Rd, the two forces shown for Eq6_5, each
            // formatted with the force converter.
            var toolTip1 = new SimpleToolTip(model.Section6_2_3.Eq6_5.EquationNo, $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_3.NEd)}" +
             $"\nN_{{pl,Rd}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_3.Eq6_5.NplRd)}");
            UtilizationImage.ToolTip = toolTip1;
        }
    }
}

/*
 * Fills the panel for the tension check. It shows a location line led by the design axial force,
 * and renders the utilization equation and the resistance equation as images. Tooltips on both
 * images list their input values, with units taken from UnitService.Default.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Library.Services;
using System.Windows.Controls;
using System.Windows;
using BelveZa.Steel.UI.Library.Equations.ToolTip;

namespace BelveZa.Steel.UI.Library.Equations.ULS
{
    public partial class CS1000_TensionUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;


        public CS1000_TensionUC(CS1000_Tension model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;
            LocationTextBlock.Text = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_3.NEd, showUnits: true) + ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            string utilizationString = model.Section6_2_3.Eq6_5.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilizationString, 15);

            // This equation is formatted with the force converter, whereas the utilization above
            // uses the utilization converter.
            string equationString = model.Section6_2_3.Eq6_6.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            EquationImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationString, 15);

            // Doubled braces in the interpolated strings emit literal braces, so $"f_{{y}}" yields
            // the subscript markup "f_{y}". γM0 is shown with three decimals, so 1.0 appears as
            // "1.000".
            EquationImage.ToolTip = new SimpleToolTip(model.Section6_2_3.Eq6_6.EquationNo,
                $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(model.Section6_2_3.Eq6_6.Fy, showUnits: true)}\n" +
                $"ϒ_{{M0}} = {model.Section6_2_3.Eq6_6.GammaM0.ToString("N3")}\n" +
                $"A = {_unitService.AreaConverter.GetDisplayString(model.Section6_2_3.Eq6_6.A, showUnits: true)}");

            // Pairs the acting axial force with the plastic resistance it is compared against.
            UtilizationImage.ToolTip = new SimpleToolTip(model.Section6_2_3.Eq6_5.EquationNo,
                $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_3.NEd, showUnits: true)}\n" +
                $"N_{{pl,Rd}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_3.Eq6_5.NplRd, showUnits: true)}");
        }
    }
}

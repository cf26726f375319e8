/*
 * Builds the detail panel for the torsion check. T_Ed is taken from the sectional force MxEd and
 * shown with the bending moment converter, both in the location line and in the utilization
 * tooltip. The LaTeX of Eq6_23 and Eq_TRd is rendered to images, and the T_Rd image tooltip lists
 * I_t, t_Max, f_y and γ_M0.
 */
using Microsoft.Win32;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Torsion;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Library.Services;
using GarveZa.Library;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.Torsion;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for TorsionUC.xaml
    /// </summary>
    public partial class TorsionUC : UserControl
    {
        readonly UnitService _unitService = UnitService.Default;
        public TorsionUC(CS1040_Torsion model, LoadCombination LoadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;

            LocationTextBlock.Text = $"T_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_7.BeamSection.SectionalForce.MxEd, true)}, {EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";
            string UtilizationString = model.Section6_2_7.Eq6_23.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(UtilizationString, 15);

            string TRdString = model.Section6_2_7.Eq_TRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
            TRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(TRdString, 15);

            // The switch reads It from either an open-section or a hollow-section T_Rd equation,
            // and any other subtype yields double.NaN, which is then passed to the converter.
            // t_stVernant is printed with N2 and no unit conversion.
            TRdImage.ToolTip = new SimpleToolTip(null, $"I_{{t}} = {_unitService.MomentOfInertiaConverter.GetDisplayString((model.Section6_2_7.Eq_TRd switch { Eq_TRdOpenSections open => open.It, Eq_TRdHollowSections hollow => hollow.It, _ => double.NaN }), true)}\nt_{{Max}} = {model.Section6_2_7.Eq_TRd.t_stVernant.ToString("N2")}\nf_{{y}} = {_unitService.StressConverter.GetDisplayString(model.Section6_2_7.Eq_TRd.Fy, true)}\nϒ_{{M0}} = {model.Section6_2_7.Eq_TRd.GammaM0.ToString("N2")}");
            // T_Rd here comes from Eq6_23, the utilization equation, rather than from Eq_TRd.
            UtilizationImage.ToolTip = new SimpleToolTip(null, $"T_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_7.BeamSection.SectionalForce.MxEd, true)}\nT_{{Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_7.Eq6_23.TRd, true)}");
        }
    }
}

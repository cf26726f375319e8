/*
 * Lists the inputs of the bending resistance equation behind an IEq_McRd model in a tooltip.
 * Depending on whether the model is Eq6_13, Eq6_14 or Eq6_15, it shows f_y, γ_M,0 and the matching
 * modulus: plastic, minimum elastic or minimum effective. Any other implementation leaves the text
 * blocks unchanged.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using BelveZa.Library.Services;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.ToolTip
{
    /// <summary>
    /// Interaction logic for IEq_McRdToolTip.xaml
    /// </summary>
    public partial class IEq_McRdToolTip : UserControl
    {
        readonly UnitService _unitService = UnitService.Default;
        public IEq_McRdToolTip(IEq_McRd model)
        {
            InitializeComponent();

            // Each branch formats f_y and the modulus through their unit converters but γ_M,0 with
            // N3, so 1.0 appears as 1.000.
            if (model is Eq6_13_McRd eq6_13_McRd)
            {
                HeaderTextBlock.Text = eq6_13_McRd.EquationNo;

                // The three lines are joined with newlines, and the doubled braces become single
                // braces, giving labels such as W_{pl}.
                MainTextBlock.Text = $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(eq6_13_McRd.Fy, true)}" + "\n" +
                    $"ϒ_{{M,0}} = {eq6_13_McRd.GammaM0.ToString("N3")}" + "\n" +
                    $"W_{{pl}} = {_unitService.SectionModulusConverter.GetDisplayString(eq6_13_McRd.Wpl, true)}";
            }
            else if (model is Eq6_14_McRd eq6_14_McRd)
            {
                HeaderTextBlock.Text = eq6_14_McRd.EquationNo;

                MainTextBlock.Text = $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(eq6_14_McRd.Fy, true)}" + "\n" +
                    $"ϒ_{{M,0}} = {eq6_14_McRd.GammaM0.ToString("N3")}" + "\n" +
                    $"W_{{el,min}} = {_unitService.SectionModulusConverter.GetDisplayString(eq6_14_McRd.Welmin, true)}";
            }
            else if (model is Eq6_15_McRd eq6_15_McRd)
            {
                HeaderTextBlock.Text = eq6_15_McRd.EquationNo;

                MainTextBlock.Text = $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(eq6_15_McRd.Fy, true)}" + "\n" +
                    $"ϒ_{{M,0}} = {eq6_15_McRd.GammaM0.ToString("N3")}" + "\n" +
                    $"W_{{eff,min}} = {_unitService.SectionModulusConverter.GetDisplayString(eq6_15_McRd.Weffmin, true)}";
            }
        }
    }
}

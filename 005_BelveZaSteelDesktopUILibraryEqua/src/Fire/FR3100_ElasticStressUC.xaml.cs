/*
 * Fills the fire-design elastic stress check panel from any FR_ElasticStress_Base model and a load
 * combination. The Section6_2_1 equivalent-stress equation is rendered with its results. Its two
 * inputs, σx,Ed and τEd, are written here as separate LaTeX strings and rendered as their own
 * images. A tooltip lists those stresses together with fy, γM,fi and ky,θ.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Equations.Extensions;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.ElasticStress;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.Fire
{
    /// <summary>
    /// STEP.06 - Maximální lokální napětí
    /// Pružné namáhání 6.2 - Všeobecná metoda 
    /// </summary>
    public partial class FR3100_ElasticStressUC : UserControl
    {
        /// <summary>
        /// This shared default service supplies the stress and utilization converters used for
        /// every value shown.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;
        /// <summary>
        /// The constructor takes the base type, so any elastic-stress model exposing Section6_2_1
        /// and ky_Theta can be shown here.
        /// </summary>
        public FR3100_ElasticStressUC(FR_ElasticStress_Base model, LoadCombination LoadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;
            LocationTextBlock.Text = $"{EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";

            // Equivalent stress
            string Section6_2_1 = model.Section6_2_1.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            // The equivalent-stress equation is formatted with the utilization converter, while
            // its inputs below use the stress converter.
            EqImage.Source = CalculationDetailsHelper.GetEquationAsImage(Section6_2_1);

            // sigma_x_Ed
            string sigma_x_Ed = $"\\sigma_{{x,Ed}}= {_unitService.StressConverter.GetDisplayString(model.Section6_2_1.Sigma_XEd, true)}";
            // The escaped backslash and doubled braces produce LaTeX such as "\sigma_{x,Ed}= "
            // followed by the converted stress.
            xEdImage.Source = CalculationDetailsHelper.GetEquationAsImage(sigma_x_Ed);

            // tau_Ed
            string tau_Ed = $"\\tau_{{Ed}}= {_unitService.StressConverter.GetDisplayString(model.Section6_2_1.Tau_Ed, true)}";
            // The tooltip that follows writes σ and τ as Unicode characters rather than LaTeX
            // commands. It also formats the factors with fixed precision, for example ky_Theta 0.6
            // as "0.600".
            EdImage.Source = CalculationDetailsHelper.GetEquationAsImage(tau_Ed);

            // ToolTips
            EqImage.ToolTip = new SimpleToolTip(
                model.Section6_2_1.SectionNo,
                $"σ_{{X,Ed}} = {_unitService.StressConverter.GetDisplayString(model.Section6_2_1.Sigma_XEd, true)}\n" +
                $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(model.Section6_2_1.Fy, true)}\n" +
                $"ϒ_{{M,fi}} = {model.Section6_2_1.GammaMfi.ToString("N2")}\n" +
                $"k_{{y,θ}} = {model.ky_Theta.ToString("N3")}\n" +
                $"τ_{{Ed}} = {_unitService.StressConverter.GetDisplayString(model.Section6_2_1.Tau_Ed, true)}");
        }
    }
}

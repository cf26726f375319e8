/*
 * Builds a WPF panel for the fire elastic-stress check of one model and load combination. The
 * constructor writes the description and location into named XAML elements, renders the
 * utilization equation and the σ_x,Ed and τ_Ed values as images, and attaches a tooltip listing
 * the inputs. Stresses go through the default UnitService converters, while dimensionless factors
 * are formatted directly.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.ElasticStress;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FR3100_ElasticStressUC.xaml
    /// </summary>
    public partial class FR3100_ElasticStressUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;

        public FR3100_ElasticStressUC(FR_ElasticStress_Base model, LoadCombination LoadCombination)
        {
            // Must run first, because it creates the named elements that every following line
            // writes to.
            InitializeComponent();
            Title.Text = model.Description;
            LocationTextBlock.Text = EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            var utilString = model.Section6_2_1.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            EqImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilString);

            // The stress comes from model.Section6_2_1 and is converted to display units before it
            // is appended to the LaTeX-style label.
            var xEdString = @"\sigma_{x,Ed}= " + _unitService.StressConverter.GetDisplayString(model.Section6_2_1.Sigma_XEd);
            xEdImage.Source = CalculationDetailsHelper.GetEquationAsImage(xEdString);

            var EdString = @"\tau_{Ed}= " + _unitService.StressConverter.GetDisplayString(model.Section6_2_1.Tau_Ed);
            EdImage.Source = CalculationDetailsHelper.GetEquationAsImage(EdString);

            // Tooltip lines are joined with newline characters. γ_M,fi is shown to two decimals,
            // and k_y,θ, read from the model rather than Section6_2_1, to three.
            this.EqImage.ToolTip = new SimpleToolTip(model.Section6_2_1.SectionNo,
                "σ_{X,Ed} = " + _unitService.StressConverter.GetDisplayString(model.Section6_2_1.Sigma_XEd) + "\n" +
                "f_{y} = " + _unitService.StressConverter.GetDisplayString(model.Section6_2_1.Fy) + "\n" +
                "ϒ_{M,fi} = " + model.Section6_2_1.GammaMfi.ToString("N2") + "\n" +
                "k_{y,θ} = " + model.ky_Theta.ToString("N3") + "\n" +
                "τ_{Ed} = " + _unitService.StressConverter.GetDisplayString(model.Section6_2_1.Tau_Ed));
        }
    }
}

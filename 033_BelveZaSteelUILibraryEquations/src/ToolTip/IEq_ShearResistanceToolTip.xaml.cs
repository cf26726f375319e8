/*
 * Fills a tooltip for a fire-design shear resistance equation by testing the model's concrete
 * type. The header gets the equation number and the body gets one line per factor, ending with
 * V_Rd formatted by the default unit service's force converter.
 */
namespace BelveZa.Steel.UI.Library.Equations.ToolTip
{
    using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.ShearResistance;
    using BelveZa.Library.Services;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for IEq_ShearResistanceToolTip.xaml
    /// </summary>
    public partial class IEq_ShearResistanceToolTip : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public IEq_ShearResistanceToolTip(IEq_ShearResistance model)
        {
            InitializeComponent();

            // Type tests run in order and the first match wins; a model matching none of the three
            // leaves both text blocks untouched by this constructor.
            if (model is Eq4_16_ShearResistance eq16)
            {
                HeaderTextBlock.Text = eq16.EquationNo;
                // Doubled braces in the interpolated strings produce literal braces, so
                // "k_{{y,θ}}" prints as "k_{y,θ}". N3 and N2 give three and two decimals: a value
                // of 0.8 prints as "0.800" and "0.80".
                MainTextBlock.Text = $"k_{{y,θ}} = {eq16.ky_Theta:N3}\n" +
                    $"ϒ_{{M,0}} = {eq16.GammeM0:N2}\n" +
                    $"ϒ_{{M,fi}} = {eq16.GammeMFi:N2}\n" +
                    $"V_{{Rd}} = {_unitService.ForceConverter.GetDisplayString(eq16.VRd, true)}";
            }
            else if (model is Eq4_20_ShearResistance eq20)
            {
                HeaderTextBlock.Text = eq20.EquationNo;
                MainTextBlock.Text = $"k_{{y,θ}} = {eq20.ky_Theta:N3}\n" +
                    $"ϒ_{{M,0}} = {eq20.GammeM0:N2}\n" +
                    $"ϒ_{{M,fi}} = {eq20.GammeMFi:N2}\n" +
                    $"V_{{Rd}} = {_unitService.ForceConverter.GetDisplayString(eq20.VRd, true)}";
            }
            else if (model is Eq4_20_ShearResistance_Class4 eq20_4)
            {
                HeaderTextBlock.Text = eq20_4.EquationNo;
                // The Class 4 variant shows the k_p0.2,θ factor in place of k_y,θ; the other lines
                // match the two cases above.
                MainTextBlock.Text = $"k_{{p0.2,θ}} = {eq20_4.kp02_Theta:N3}\n" +
                    $"ϒ_{{M,0}} = {eq20_4.GammeM0:N2}\n" +
                    $"ϒ_{{M,fi}} = {eq20_4.GammeMFi:N2}\n" +
                    $"V_{{Rd}} = {_unitService.ForceConverter.GetDisplayString(eq20_4.VRd, true)}";
            }
        }
    }
}

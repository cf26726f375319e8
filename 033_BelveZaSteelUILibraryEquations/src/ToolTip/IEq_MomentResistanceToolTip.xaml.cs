/*
 * Shows the terms of a fire-design moment resistance equation in a tooltip. The model is matched
 * against Eq4_8, Eq4_17 and Eq4_17 Class4 in that order, and the match sets the header to its
 * equation number and the main text to four newline-separated lines. Every branch lists γ_M,0 and
 * γ_M,fi with two decimals and M_Rd through the bending moment converter. The first line is k_y,θ,
 * except for Class4, which shows k_p0.2,θ. Other model types leave the text blocks unchanged.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;
using BelveZa.Library.Services;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.ToolTip
{
    /// <summary>
    /// Interaction logic for IEq_MomentResistanceToolTip.xaml
    /// </summary>
    public partial class IEq_MomentResistanceToolTip : UserControl
    {
        readonly UnitService _unitService = UnitService.Default;

        public IEq_MomentResistanceToolTip(IEq_MomentResistance model)
        {
            InitializeComponent();

            // A type test with is also accepts subclasses, so if any of these classes derives from
            // another, the earlier branch takes it.
            if (model is Eq4_8_MomentResistance eq4_8_MomentResistance)
            {
                HeaderTextBlock.Text = eq4_8_MomentResistance.EquationNo;

                MainTextBlock.Text = $"k_{{y,θ}} = {eq4_8_MomentResistance.ky_Theta.ToString("N3")}" + "\n" +
                    $"ϒ_{{M,0}} = {eq4_8_MomentResistance.GammeM0.ToString("N2")}" + "\n" +
                    $"ϒ_{{M,fi}} = {eq4_8_MomentResistance.GammeMFi.ToString("N2")}" + "\n" +
                    $"M_{{Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(eq4_8_MomentResistance.MRd, true)}";
            }
            else if (model is Eq4_17_MomentResistance eq4_17_MomentResistance)
            {
                HeaderTextBlock.Text = eq4_17_MomentResistance.EquationNo;

                MainTextBlock.Text = $"k_{{y,θ}} = {eq4_17_MomentResistance.ky_Theta.ToString("N3")}" + "\n" +
                    $"ϒ_{{M,0}} = {eq4_17_MomentResistance.GammeM0.ToString("N2")}" + "\n" +
                    $"ϒ_{{M,fi}} = {eq4_17_MomentResistance.GammeMFi.ToString("N2")}" + "\n" +
                    $"M_{{Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(eq4_17_MomentResistance.MRd, true)}";
            }          
            else if (model is Eq4_17_MomentResistance_Class4 eq4_17_MomentResistance_Class4)
            {
                HeaderTextBlock.Text = eq4_17_MomentResistance_Class4.EquationNo;

                // Only the reduction factor differs from the other branches, and N3 shows 0.5 as
                // 0.500.
                MainTextBlock.Text = $"k_{{p0.2,θ}} = {eq4_17_MomentResistance_Class4.kp02_Theta.ToString("N3")}" + "\n" +
                    $"ϒ_{{M,0}} = {eq4_17_MomentResistance_Class4.GammeM0.ToString("N2")}" + "\n" +
                    $"ϒ_{{M,fi}} = {eq4_17_MomentResistance_Class4.GammeMFi.ToString("N2")}" + "\n" +
                    $"M_{{Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(eq4_17_MomentResistance_Class4.MRd, true)}";
            }
        }
    }
}

/*
 * Shows the terms of a fire-design lateral-torsional buckling equation in a tooltip. The
 * constructor tests the model against three concrete types in turn, writes the matching equation
 * number into the header, and joins five labelled values with newlines into the main text block.
 * The variants differ only in the section modulus shown (W_pl,y, W_el,y or W_eff,y) and in the
 * reduction factor (k_y,θ, or k_p0.2,θ for Class4). A model of any other type leaves both text
 * blocks as the XAML defines them.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.LTBResistance;
using BelveZa.Library.Services;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.ToolTip
{
    /// <summary>
    /// Interaction logic for IEq_LTBResistanceToolTip.xaml
    /// </summary>
    public partial class IEq_LTBResistanceToolTip : UserControl
    {
        readonly UnitService _unitService = UnitService.Default;

        public IEq_LTBResistanceToolTip(IEq_LTBResistance model)
        {
            InitializeComponent();

            // A type test with is also accepts subclasses, so the first branch whose type the
            // model derives from wins, and the order of these tests decides the layout.
            if (model is Eq4_11_LTBResistance eq4_11_LTBResistance)
            {
                HeaderTextBlock.Text = eq4_11_LTBResistance.EquationNo;

                // N2 rounds to two decimals, so a χ of 0.4567 shows as 0.46, while k_y,θ uses N3,
                // so 0.6 shows as 0.600.
                MainTextBlock.Text = $"χ_{{LT,fi}} = {eq4_11_LTBResistance.chiLt_fi.ToString("N2")}" + "\n" +
                    $"W_{{pl,y}} = {_unitService.SectionModulusConverter.GetDisplayString(eq4_11_LTBResistance.Wpl_y, true)}" + "\n" +
                    $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(eq4_11_LTBResistance.Fy, true)}" + "\n"+
                    $"k_{{y,θ}} = {eq4_11_LTBResistance.ky_Theta.ToString("N3")}" + "\n"+
                    $"ϒ_{{M,fi}} = {eq4_11_LTBResistance.GammeMFi.ToString("N2")}";
            }
            else if (model is Eq4_19_LTBResistance eq4_19_LTBResistance)
            {
                HeaderTextBlock.Text = eq4_19_LTBResistance.EquationNo;

                MainTextBlock.Text = $"χ_{{LT,fi}} = {eq4_19_LTBResistance.chiLt_fi.ToString("N2")}" + "\n" +
                    $"W_{{el,y}} = {_unitService.SectionModulusConverter.GetDisplayString(eq4_19_LTBResistance.Wel_y, true)}" + "\n" +
                    $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(eq4_19_LTBResistance.Fy, true)}" + "\n" +
                    $"k_{{y,θ}} = {eq4_19_LTBResistance.ky_Theta.ToString("N3")}" + "\n" +
                    $"ϒ_{{M,fi}} = {eq4_19_LTBResistance.GammeMFi.ToString("N2")}";
            }
            else if (model is Eq4_19_LTBResistance_Class4 eq4_19_LTBResistance_Class4)
            {
                HeaderTextBlock.Text = eq4_19_LTBResistance_Class4.EquationNo;

                MainTextBlock.Text = $"χ_{{LT,fi}} = {eq4_19_LTBResistance_Class4.chiLt_fi.ToString("N2")}" + "\n" +
                    $"W_{{eff,y}} = {_unitService.SectionModulusConverter.GetDisplayString(eq4_19_LTBResistance_Class4.Weff_y, true)}" + "\n" +
                    $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(eq4_19_LTBResistance_Class4.Fy, true)}" + "\n" +
                    $"k_{{p0.2,θ}} = {eq4_19_LTBResistance_Class4.kp02_Theta.ToString("N3")}" + "\n" +
                    $"ϒ_{{M,fi}} = {eq4_19_LTBResistance_Class4.GammeMFi.ToString("N2")}";
            }
        }
    }
}

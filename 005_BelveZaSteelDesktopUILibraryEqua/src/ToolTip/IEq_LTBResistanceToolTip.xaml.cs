/*
 * Shows the inputs of a lateral-torsional buckling resistance equation from the EN 1993-1-2
 * namespace. The constructor tests the concrete type of the model. For each of the three
 * recognised types, it fills the header with the equation number and the main block with five
 * lines: the reduction factor, a section modulus, the yield strength, a k factor and the partial
 * factor.
 */
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.LTBResistance;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ToolTip
{
    /// <summary>
    /// Interaction logic for IEq_LTBResistanceToolTip.xaml
    /// </summary>
    public partial class IEq_LTBResistanceToolTip : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;

        public IEq_LTBResistanceToolTip(IEq_LTBResistance model)
        {
            this.InitializeComponent();

            // Pattern cases are tried in order and the first match wins. A model of any other type
            // matches no case, so both text blocks keep whatever the XAML sets.
            switch (model)
            {
                case Eq4_11_LTBResistance eq4_11_LTBResistance:
                    {
                        HeaderTextBlock.Text = eq4_11_LTBResistance.EquationNo;
                        // The section modulus shown differs by case: the plastic one here, the
                        // elastic one for Eq4_19 and the effective one for the Class4 variant.
                        MainTextBlock.Text = $"χ_{{LT,fi}} = {eq4_11_LTBResistance.chiLt_fi.ToString("N2")}" +
                            $"\nW_{{pl,y}} = {_unitService.SectionModulusConverter.GetDisplayString(eq4_11_LTBResistance.Wpl_y)}" +
                            $"\nf_{{y}} = {_unitService.StressConverter.GetDisplayString(eq4_11_LTBResistance.Fy)}" +
                            $"\nk_{{y,θ}} = {eq4_11_LTBResistance.ky_Theta.ToString("N3")}" +
                            $"\nϒ_{{M,fi}} = {eq4_11_LTBResistance.GammeMFi.ToString("N2")}";
                        break;
                    }

                case Eq4_19_LTBResistance eq4_19_LTBResistance:
                    {
                        HeaderTextBlock.Text = eq4_19_LTBResistance.EquationNo;
                        // N2 rounds χ to two places, so 0.4567 shows as 0.46, while the k factor
                        // uses N3 for one more digit.
                        MainTextBlock.Text = $"χ_{{LT,fi}} = {eq4_19_LTBResistance.chiLt_fi.ToString("N2")}" +
                            $"\nW_{{el,y}} = {_unitService.SectionModulusConverter.GetDisplayString(eq4_19_LTBResistance.Wel_y)}" +
                            $"\nf_{{y}} = {_unitService.StressConverter.GetDisplayString(eq4_19_LTBResistance.Fy)}" +
                            $"\nk_{{y,θ}} = {eq4_19_LTBResistance.ky_Theta.ToString("N3")}" +
                            $"\nϒ_{{M,fi}} = {eq4_19_LTBResistance.GammeMFi.ToString("N2")}";
                        break;
                    }

                case Eq4_19_LTBResistance_Class4 eq4_19_LTBResistance_Class4:
                    {
                        HeaderTextBlock.Text = eq4_19_LTBResistance_Class4.EquationNo;
                        // This case swaps k_{y,θ} for k_{p0.2,θ}, read from kp02_Theta. The other
                        // four lines follow the same pattern as the other cases.
                        MainTextBlock.Text = $"χ_{{LT,fi}} = {eq4_19_LTBResistance_Class4.chiLt_fi.ToString("N2")}" +
                            $"\nW_{{eff,y}} = {_unitService.SectionModulusConverter.GetDisplayString(eq4_19_LTBResistance_Class4.Weff_y)}" +
                            $"\nf_{{y}} = {_unitService.StressConverter.GetDisplayString(eq4_19_LTBResistance_Class4.Fy)}" +
                            $"\nk_{{p0.2,θ}} = {eq4_19_LTBResistance_Class4.kp02_Theta.ToString("N3")}" +
                            $"\nϒ_{{M,fi}} = {eq4_19_LTBResistance_Class4.GammeMFi.ToString("N2")}";
                        break;
                    }
            }
        
        }
    }
}

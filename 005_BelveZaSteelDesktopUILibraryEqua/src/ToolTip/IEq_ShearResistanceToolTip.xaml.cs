/*
 * Fills a WPF tooltip for a fire-design shear-resistance equation. It follows the same pattern as
 * the moment tooltip: load the XAML controls, branch on the model's runtime type, then write the
 * equation number and four lines. Those lines are a reduction factor, the two partial factors and
 * V_Rd. V_Rd is formatted through the force converter with units; the factors are printed as plain
 * numbers.
 */
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.ShearResistance;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ToolTip
{
    public partial class IEq_ShearResistanceToolTip : UserControl
    {
        /// <summary>
        /// Read from UnitService.Default once per instance; only its force converter is used.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;

        public IEq_ShearResistanceToolTip(IEq_ShearResistance model)
        {
            // Must come before the text assignments, since the named text blocks exist only after
            // InitializeComponent.
            InitializeComponent();

            // Eq4_16 and Eq4_20 produce the same text. The Class4 variant shows k_p0.2,θ instead
            // of k_y,θ. Unmatched types and null leave both blocks as they were.
            switch (model)
            {
                case Eq4_16_ShearResistance eq:
                    {
                        HeaderTextBlock.Text = eq.EquationNo;
                        // N3 for the reduction factor and N2 for the partial factors, so 0.5 shows
                        // as 0.500 and 1.0 as 1.00.
                        MainTextBlock.Text = $"k_{{y,θ}} = {eq.ky_Theta:N3}" +
                                             $"\nϒ_{{M,0}} = {eq.GammeM0:N2}" +
                                             $"\nϒ_{{M,fi}} = {eq.GammeMFi:N2}" +
                                             $"\nV_{{Rd}} = {_unitService.ForceConverter.GetDisplayString(eq.VRd, showUnits: true)}";
                    }
                    break;
                case Eq4_20_ShearResistance eq:
                    {
                        HeaderTextBlock.Text = eq.EquationNo;
                        MainTextBlock.Text = $"k_{{y,θ}} = {eq.ky_Theta:N3}" +
                                             $"\nϒ_{{M,0}} = {eq.GammeM0:N2}" +
                                             $"\nϒ_{{M,fi}} = {eq.GammeMFi:N2}" +
                                             $"\nV_{{Rd}} = {_unitService.ForceConverter.GetDisplayString(eq.VRd, showUnits: true)}";
                    }
                    break;

                // Cases are tested top to bottom, so if this type derived from
                // Eq4_20_ShearResistance it would need to be listed above it.
                case Eq4_20_ShearResistance_Class4 eq:
                    {
                        HeaderTextBlock.Text = eq.EquationNo;
                        MainTextBlock.Text = $"k_{{p0.2,θ}} = {eq.kp02_Theta:N3}" +
                                             $"\nϒ_{{M,0}} = {eq.GammeM0:N2}" +
                                             $"\nϒ_{{M,fi}} = {eq.GammeMFi:N2}" +
                                             $"\nV_{{Rd}} = {_unitService.ForceConverter.GetDisplayString(eq.VRd, showUnits: true)}";
                    }
                    break;
            }
        }
    }
}

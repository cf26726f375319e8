/*
 * Fills a WPF tooltip for a fire-design moment-resistance equation. After InitializeComponent, the
 * model's runtime type picks one of three branches. Each branch writes the equation number as the
 * header and four lines to the main block: a reduction factor, two partial factors and the
 * resulting M_Rd. Only M_Rd goes through a unit converter; the factors are plain numbers.
 */
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ToolTip
{
    public partial class IEq_MomentResistanceToolTip : UserControl
    {
        /// <summary>
        /// Read from UnitService.Default once per instance; used here only for the bending-moment
        /// converter.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;

        public IEq_MomentResistanceToolTip(IEq_MomentResistance model)
        {
            // Has to precede the assignments, because HeaderTextBlock and MainTextBlock are
            // created by it.
            InitializeComponent();

            // Eq4_8 and Eq4_17 produce identical text. The Class4 case swaps k_y,θ for k_p0.2,θ.
            // Any other type, or null, leaves the text blocks unchanged.
            switch (model)
            {
                case Eq4_8_MomentResistance eq:
                    {
                        HeaderTextBlock.Text = eq.EquationNo;
                        // The reduction factor uses N3 but the partial factors use N2, so 1.0
                        // shows as 1.00 here, unlike the 1.000 in the cross-section tooltips.
                        MainTextBlock.Text = $"k_{{y,θ}} = {eq.ky_Theta:N3}" +
                                             $"\nϒ_{{M,0}} = {eq.GammeM0:N2}" +
                                             $"\nϒ_{{M,fi}} = {eq.GammeMFi:N2}" +
                                             $"\nM_{{Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(eq.MRd, showUnits: true)}";
                    }
                    break;
                case Eq4_17_MomentResistance eq:
                    {
                        HeaderTextBlock.Text = eq.EquationNo;
                        MainTextBlock.Text = $"k_{{y,θ}} = {eq.ky_Theta:N3}" +
                                             $"\nϒ_{{M,0}} = {eq.GammeM0:N2}" +
                                             $"\nϒ_{{M,fi}} = {eq.GammeMFi:N2}" +
                                             $"\nM_{{Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(eq.MRd, showUnits: true)}";
                    }
                    break;

                // The first matching case wins, so a subtype must be listed before any base type
                // it derives from to get its own branch.
                case Eq4_17_MomentResistance_Class4 eq:
                    {
                        HeaderTextBlock.Text = eq.EquationNo;
                        MainTextBlock.Text = $"k_{{p0.2,θ}} = {eq.kp02_Theta:N3}" +
                                             $"\nϒ_{{M,0}} = {eq.GammeM0:N2}" +
                                             $"\nϒ_{{M,fi}} = {eq.GammeMFi:N2}" +
                                             $"\nM_{{Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(eq.MRd, showUnits: true)}";
                    }
                    break;
            }
        }
    }
}

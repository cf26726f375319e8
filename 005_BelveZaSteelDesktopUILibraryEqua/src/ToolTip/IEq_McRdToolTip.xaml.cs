/*
 * Fills a WPF tooltip for a bending-resistance equation object. The constructor loads the
 * XAML-defined controls, then branches on the runtime type of the model. It writes the equation
 * number into HeaderTextBlock and a multi-line list of inputs into MainTextBlock. Stress and
 * section-modulus values go through the unit service's converters with units shown, while the
 * partial factor is printed as a bare number.
 */
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ToolTip
{
    public partial class IEq_McRdToolTip : UserControl
    {
        /// <summary>
        /// Read from UnitService.Default once per instance, when the control is created.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;

        public IEq_McRdToolTip(IEq_McRd model)
        {
            // Must run first, because the named text blocks assigned below are only wired up by
            // InitializeComponent.
            InitializeComponent();

            // The three cases differ only in their last line: W_pl, W_el,min or W_eff,min. A model
            // of any other type, or null, matches no case and leaves both text blocks unchanged.
            switch (model)
            {
                case Eq6_13_McRd eq:
                    {
                        HeaderTextBlock.Text = eq.EquationNo;
                        // Doubled braces in an interpolated string emit literal braces, so the
                        // text reads "f_{y} = …". N3 prints GammaM0 with three decimals, so 1.0
                        // shows as 1.000.
                        MainTextBlock.Text = $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(eq.Fy, showUnits: true)}" +
                                             $"\nϒ_{{M,0}} = {eq.GammaM0:N3}" +
                                             $"\nW_{{pl}} = {_unitService.SectionModulusConverter.GetDisplayString(eq.Wpl, showUnits: true)}";
                    }
                    break;
                case Eq6_14_McRd eq:
                    {
                        HeaderTextBlock.Text = eq.EquationNo;
                        MainTextBlock.Text = $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(eq.Fy, showUnits: true)}" +
                                             $"\nϒ_{{M,0}} = {eq.GammaM0:N3}" +
                                             $"\nW_{{el,min}} = {_unitService.SectionModulusConverter.GetDisplayString(eq.Welmin, showUnits: true)}";
                    }
                    break;
                case Eq6_15_McRd eq:
                    {
                        HeaderTextBlock.Text = eq.EquationNo;
                        MainTextBlock.Text = $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(eq.Fy, showUnits: true)}" +
                                             $"\nϒ_{{M,0}} = {eq.GammaM0:N3}" +
                                             $"\nW_{{eff,min}} = {_unitService.SectionModulusConverter.GetDisplayString(eq.Weffmin, showUnits: true)}";
                    }
                    break;
            }
        }
    }
}

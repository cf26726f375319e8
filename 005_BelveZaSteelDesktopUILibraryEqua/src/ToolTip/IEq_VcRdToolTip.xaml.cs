/*
 * Fills a WPF tooltip for a cross-section shear-resistance equation. After loading the XAML
 * controls, it branches on the model's runtime type and writes the equation number as the header.
 * It then writes the inputs as lines in the main block. Dimensional values are formatted through
 * the unit service's converters with units; GammaM0 is printed with three decimals.
 */
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ToolTip
{
    public partial class IEq_VcRdToolTip : UserControl
    {
        /// <summary>
        /// Read from UnitService.Default once per instance, at construction.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;

        public IEq_VcRdToolTip(IEq_VcRd model)
        {
            // Needed before any assignment, since it creates the named text blocks.
            InitializeComponent();

            switch (model)
            {
                case Eq6_18_VcRd eq:
                    {
                        HeaderTextBlock.Text = eq.EquationNo;
                        MainTextBlock.Text = $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(eq.Fy, showUnits: true)}" +
                                             $"\nϒ_{{M,0}} = {eq.GammaM0:N3}" +
                                             $"\nA_{{v}} = {_unitService.AreaConverter.GetDisplayString(eq.Av, showUnits: true)}";
                    }
                    break;
                case Eq6_19_VcRd eq:
                    {
                        HeaderTextBlock.Text = eq.EquationNo;
                        MainTextBlock.Text = $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(eq.Fy, showUnits: true)}" +
                                             $"\nϒ_{{M,0}} = {eq.GammaM0:N3}" +
                                             $"\nS = {_unitService.SectionModulusConverter.GetDisplayString(eq.S, showUnits: true)}" +
                                             $"\nI = {_unitService.MomentOfInertiaConverter.GetDisplayString(eq.I, showUnits: true)}" +
                                             $"\nt = {_unitService.GeometryConverter.GetDisplayString(eq.t, showUnits: true)}";
                    }
                    break;
            }
        }
    }
}

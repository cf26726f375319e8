/*
 * Builds a tooltip panel for the bending-with-shear equation: the constructor writes the equation
 * number into the header and one labelled input into each text block, passing unit-bearing values
 * through the shared unit service and formatting the plain factors directly.
 */
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ToolTip
{
    /// <summary>
    /// Interaction logic for Eq6_30_MyVRdToolTip.xaml
    /// </summary>
    public partial class Eq6_30_MyVRdToolTip : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public Eq6_30_MyVRdToolTip(Eq6_30_MyVRd model)
        {
            InitializeComponent();
            HeaderTextBlock.Text = model.EquationNo;

            // Doubled braces in the interpolated string emit single literal braces, so the label
            // reads f_{y} in subscript form.
            FyLeftTextBlock.Text = $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(model.Fy)}";

            GammaM0LeftTextBlock.Text = $"ϒ_{{M0}} = {model.GammaM0.ToString("n2")}";

            WplyLeftTextBlock.Text = $"W_{{pl,y }} = {_unitService.SectionModulusConverter.GetDisplayString(model.Wply)}";

            // The n3 format prints three decimals with group separators, so ρ = 0.25 shows as
            // 0.250.
            rhoLeftTextBlock.Text = $"ρ = {model.rho.ToString("n3")}";

            AwLeftTextBlock.Text = $"A_{{w}} = {_unitService.AreaConverter.GetDisplayString(model.Aw)}";

            twLeftTextBlock.Text = $"t_{{w}} = {_unitService.GeometryConverter.GetDisplayString(model.tw)}";
        }
    }
}

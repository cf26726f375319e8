/*
 * Fills a tooltip with the inputs of an Eq6_30_MyVRd model: the header shows its equation number,
 * and each input goes into its own text block. Quantities with units (f_y, W_pl,y, A_w) pass
 * through converters of the shared default UnitService, while γ_M0, ρ and t_w are printed as bare
 * numbers with fixed decimals.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using BelveZa.Library.Services;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.ToolTip
{
    /// <summary>
    /// Interaction logic for Eq6_30_MyVRdToolTip.xaml
    /// </summary>
    public partial class Eq6_30_MyVRdToolTip : UserControl
    {
        readonly UnitService _unitService = UnitService.Default;
        public Eq6_30_MyVRdToolTip(Eq6_30_MyVRd model)
        {
            InitializeComponent();

            HeaderTextBlock.Text = model.EquationNo;
            // A doubled brace in an interpolated string is a literal brace, so this yields "f_{y}
            // = " followed by the converted stress string.
            FyLeftTextBlock.Text = $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(model.Fy, true)}";
            GammaM0LeftTextBlock.Text = $"ϒ_{{M0}} = {model.GammaM0.ToString("n2")}";
            WplyLeftTextBlock.Text = $"W_{{pl,y }} = {_unitService.SectionModulusConverter.GetDisplayString(model.Wply, true)}";
            rhoLeftTextBlock.Text = $"ρ = {model.rho.ToString("n3")}";
            AwLeftTextBlock.Text = $"A_{{w}} = {_unitService.AreaConverter.GetDisplayString(model.Aw, true)}";
            twLeftTextBlock.Text = $"t_{{w}} = {model.tw.ToString("n3")}";
        }
    }
}

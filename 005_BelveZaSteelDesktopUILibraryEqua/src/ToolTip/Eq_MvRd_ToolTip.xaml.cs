/*
 * Fills one multi-line text block with the three inputs of the moment resistance, converting
 * stress and section modulus through the unit service.
 */
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ToolTip
{
    /// <summary>
    /// Interaction logic for Eq_MvRd_ToolTip.xaml
    /// </summary>
    public partial class Eq_MvRd_ToolTip : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;

        public Eq_MvRd_ToolTip(Eq_MvRd model)
        {
            InitializeComponent();

            // The lines are joined with \n into a single string, and N3 shows a factor of 1 as
            // 1.000.
            MainTextBlock.Text = $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(model.Fy)}" +
                $"\nϒ_{{M,0}} = {model.GammaM0.ToString("N3")}" +
                $"\nW_{{pl,V}} = {_unitService.SectionModulusConverter.GetDisplayString(model.Wpl)}";

        }
    }
}

using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;

/// <summary>
/// Interaction logic for Section6_2_6Tooltip.xaml
/// </summary>
public partial class Section6_2_6Tooltip : UserControl
{
    private readonly UnitService _unitService = UnitService.Default; // Singleton instance for conversions

    public Section6_2_6Tooltip(Section6_2_6 model)
    {
        InitializeComponent();

        IEq_VcRd Eq_VcRd = model.Eq_VcRd;

        // The type pattern picks the branch; any other IEq_VcRd leaves both text blocks unset.
        if(Eq_VcRd is Eq6_18_VcRd eq18)
        {
            this.HeaderTextBlock.Text = eq18.EquationNo;
            // Each value sits on its own line via "\n"; γ_M0 uses "N3", so 1.0 shows as "1.000".
            this.MainTextBlock.Text =
                $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(eq18.Fy)}\n" +
                $"ϒ_{{M,0}} = {eq18.GammaM0.ToString("N3")}\n" +
                $"A_{{v}} = {_unitService.AreaConverter.GetDisplayString(eq18.Av)}";
        }
        else if(Eq_VcRd is Eq6_19_VcRd eq19)
        {
            this.HeaderTextBlock.Text = eq19.EquationNo;
            this.MainTextBlock.Text =
                $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(eq19.Fy)}\n" +
                $"ϒ_{{M,0}} = {eq19.GammaM0.ToString("N3")}\n" +
                $"S = {_unitService.SectionModulusConverter.GetDisplayString(eq19.S)}\n" +
                $"I = {_unitService.MomentOfInertiaConverter.GetDisplayString(eq19.I)}\n" +
                $"t = {_unitService.GeometryConverter.GetDisplayString(eq19.t)}";
        }
    }
}

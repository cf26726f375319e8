/*
 * Fills a tooltip from a section 6.2.6 shear model by looking only at the equation held in its
 * Eq_VcRd property. The lines shown match those for 6.18 and 6.19 elsewhere, with units from the
 * default unit service.
 */
namespace BelveZa.Steel.UI.Library.Equations.ToolTip
{
    using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
    using BelveZa.Library.Services;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for Section6_2_6Tooltip.xaml
    /// </summary>
    public partial class Section6_2_6Tooltip : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public Section6_2_6Tooltip(Section6_2_6 model)
        {
            InitializeComponent();

            // An "is" pattern is false for null, so a null Eq_VcRd, or an equation of any other
            // type, leaves both text blocks unset here.
            if (model.Eq_VcRd is Eq6_18_VcRd model_6_18)
            {
                HeaderTextBlock.Text = model_6_18.EquationNo;
                MainTextBlock.Text = $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(model_6_18.Fy, true)}\n" +
                    $"ϒ_{{M,0}} = {model_6_18.GammaM0:N3}\n" +
                    $"A_{{v}} = {_unitService.AreaConverter.GetDisplayString(model_6_18.Av, true)}";
            }
            else if (model.Eq_VcRd is Eq6_19_VcRd model_6_19)
            {
                HeaderTextBlock.Text = model_6_19.EquationNo;
                MainTextBlock.Text = $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(model_6_19.Fy, true)}\n" +
                    $"ϒ_{{M,0}} = {model_6_19.GammaM0:N3}\n" +
                    $"S = {_unitService.SectionModulusConverter.GetDisplayString(model_6_19.S, true)}\n" +
                    $"I = {_unitService.MomentOfInertiaConverter.GetDisplayString(model_6_19.I, true)}\n" +
                    $"t = {_unitService.GeometryConverter.GetDisplayString(model_6_19.t, true)}";
            }
        }
    }
}

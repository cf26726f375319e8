namespace BelveZa.Steel.UI.Library.Equations.ToolTip
{
    using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
    using BelveZa.Library.Services;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for IEq_VcRdToolTip.xaml
    /// </summary>
    public partial class IEq_VcRdToolTip : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public IEq_VcRdToolTip(IEq_VcRd model)
        {
            InitializeComponent();

            // If the model is neither type, neither text block is set here.
            if (model is Eq6_18_VcRd model_6_18)
            {
                HeaderTextBlock.Text = model_6_18.EquationNo;
                MainTextBlock.Text = $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(model_6_18.Fy, true)}\n" +
                    $"ϒ_{{M,0}} = {model_6_18.GammaM0:N3}\n" +
                    $"A_{{v}} = {_unitService.AreaConverter.GetDisplayString(model_6_18.Av, true)}";
            }
            else if (model is Eq6_19_VcRd model_6_19)
            {
                HeaderTextBlock.Text = model_6_19.EquationNo;
                // γ_M0 is a plain number shown with three decimals; all other values carry units
                // from their converters.
                MainTextBlock.Text = $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(model_6_19.Fy, true)}\n" +
                    $"ϒ_{{M,0}} = {model_6_19.GammaM0:N3}\n" +
                    $"S = {_unitService.SectionModulusConverter.GetDisplayString(model_6_19.S, true)}\n" +
                    $"I = {_unitService.MomentOfInertiaConverter.GetDisplayString(model_6_19.I, true)}\n" +
                    $"t = {_unitService.GeometryConverter.GetDisplayString(model_6_19.t, true)}";
            }
        }
    }
}

/*
 * Fills a tooltip for a torsion-and-shear plastic resistance equation. The header always shows the
 * equation number, and the body lists the design torsional shear stress, f_y, γ_M0 and V_pl,Rd for
 * the three recognised types. Stresses and force are formatted by the default unit service.
 */
namespace BelveZa.Steel.UI.Library.Equations.ToolTip
{
    using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for IEq_VplTRdToolTip.xaml
    /// </summary>
    public partial class IEq_VplTRdToolTip : UserControl
    {
        /// <summary>
        /// The unit service type is fully qualified because this file has no using directive for
        /// its namespace.
        /// </summary>
        private readonly BelveZa.Library.Services.UnitService _unitService = BelveZa.Library.Services.UnitService.Default;
        public IEq_VplTRdToolTip(IEq_VplTRd Eq)
        {
            InitializeComponent();

            // The header is set before the type tests, so it is filled even when the model matches
            // none of the three types and the body is left unset.
            HeaderTextBlock.Text = Eq.EquationNo;
            if (Eq is Eq6_26_VplTRd Eq_6_26)
            {
                MainTextBlock.Text = $"τ_{{t,Ed}} = {_unitService.StressConverter.GetDisplayString(Eq_6_26.tauTEd, true)}\n" +
                    $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(Eq_6_26.Fy, true)}\n" +
                    $"ϒ_{{M0}} = {Eq_6_26.GammaM0:N2}\n" +
                    $"V_{{pl,Rd}} = {_unitService.ForceConverter.GetDisplayString(Eq_6_26.VplRd, true)}";
            }
            else if (Eq is Eq6_27_VplTRd Eq_6_27)
            {
                // Equation 6.27 adds the warping shear stress τ_W,Ed as a second stress line.
                MainTextBlock.Text = $"τ_{{t,Ed}} = {_unitService.StressConverter.GetDisplayString(Eq_6_27.tauTEd, true)}\n" +
                    $"τ_{{W,Ed}} = {_unitService.StressConverter.GetDisplayString(Eq_6_27.tauWEd, true)}\n" +
                    $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(Eq_6_27.Fy, true)}\n" +
                    $"ϒ_{{M0}} = {Eq_6_27.GammaM0:N2}\n" +
                    $"V_{{pl,Rd}} = {_unitService.ForceConverter.GetDisplayString(Eq_6_27.VplRd, true)}";
            }
            else if (Eq is Eq6_28_VplTRd Eq_6_28)
            {
                MainTextBlock.Text = $"τ_{{t,Ed}} = {_unitService.StressConverter.GetDisplayString(Eq_6_28.tauTEd, true)}\n" +
                    $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(Eq_6_28.Fy, true)}\n" +
                    $"ϒ_{{M0}} = {Eq_6_28.GammaM0:N2}\n" +
                    $"V_{{pl,Rd}} = {_unitService.ForceConverter.GetDisplayString(Eq_6_28.VplRd, true)}";
            }
        }
    }
}

/*
 * Builds the detail panel for a fire torsion check from a torsion model and a load combination. It
 * shows a title, a location line with the design torque and three equation images rendered from
 * LaTeX: the utilization, the model's own resistance equation and the base resistance equation
 * held in Eq_TRd. Each image gets a tooltip of inputs. Torques are formatted with the
 * bending-moment converter throughout, since no separate torque converter is used.
 */
using BelveZa.Steel.Library;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.Torsion;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FR_TorsionBaseUC.xaml
    /// </summary>
    public partial class FR_TorsionBaseUC : UserControl
    {
        /// <summary>
        /// Default unit service, read once per control, supplies every converter used in this
        /// constructor.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;

        public FR_TorsionBaseUC(FR_TorsionBase model, LoadCombination LoadCombination)
        {
            // Must run before the lines below, which assign to elements it creates.
            InitializeComponent();
            Title.Text = model.Description;

            LocationTextBlock.Text = "T_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.TEd) + ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);
            var eq1_4_1_Latex = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(eq1_4_1_Latex);
            UtilizationImage.ToolTip = new SimpleToolTip(model.Eq4_1_Utilization.EquationNo,
                $"T_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Efid)}\n" +
                $"T_{{fi,θ,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid)}");

            // Rendered from the model itself rather than from Eq_TRd, so this image and the one
            // built from Eq_TRd show different equations.
            var eqTRd = model.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
            TRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(eqTRd);
            // No equation number is passed. ky_Theta is shown to three decimals and the partial
            // factors to two.
            TRdImage.ToolTip = new SimpleToolTip(null,
                $"k_{{y,θ}} = {model.ky_Theta:N3}\n" +
                $"ϒ_{{M,0}} = {model.GammaM0:N2}\n" +
                $"ϒ_{{M,fi}} = {model.GammaMfi:N2}\n" +
                $"T_{{Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq_TRd.TRd)}");

            var eqTRdBase = model.Eq_TRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
            BaseImage.Source = CalculationDetailsHelper.GetEquationAsImage(eqTRdBase);
            // It is read only from the open-section or hollow-section equation types; any other
            // Eq_TRd type yields NaN, which is still handed to the converter.
            BaseImage.ToolTip = new SimpleToolTip(null,
                $"I_{{t}} = {_unitService.MomentOfInertiaConverter.GetDisplayString((model.Eq_TRd switch { Eq_TRdOpenSections open => open.It, Eq_TRdHollowSections hollow => hollow.It, _ => double.NaN }))}\n" +
                $"t_{{Max}} = {model.Eq_TRd.t_stVernant:N2}\n" +
                $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(model.Eq_TRd.Fy)}\n" +
                $"ϒ_{{M0}} = {model.Eq_TRd.GammaM0:N2}");
        }
    }
}

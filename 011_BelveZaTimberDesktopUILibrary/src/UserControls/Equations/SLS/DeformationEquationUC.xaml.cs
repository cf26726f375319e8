/*
 * Shows one deflection check: its title, where the sectional force acts, the beam type, the
 * instantaneous deflection equation, the final deflection equation with creep factors when creep
 * is on, the reference length and the utilization. Each equation comes as a LaTeX string with
 * results in display units and is turned into an image at size 15. The instantaneous and final
 * deflection images carry tooltips that list their input values.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UIAddon;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_1.Section2_2_3_SLS;
using BelveZa.Timber.Library.EN1995_1_1.Section7_2_Deflection;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.SLS
{
    /// <summary>
    /// Interaction logic for DeformationEquationUC.xaml
    /// </summary>
    public partial class DeformationEquationUC : UserControl
    {

        /// <summary>
        /// The model supplies the equations, and the load combination selects the location and
        /// utilization text.
        /// </summary>
        public DeformationEquationUC(BelveZa.Timber.Library.EN1995_1_1.Section7_2_Deflection.SE_DeflectionBase model, BelveZa.Library.Models.LoadCombination loadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination,
                                                                                    UnitService.XAxesConverter,
                                                                                    UnitService.GeometryConverter);

            BeamTextBlockWithSubscript.SubscriptText = model.BeamSection.BeamType.ToString();

            //Inst eq
            string rawText = model.Eq_Uinst.GetEquationLatexStringWithResults(UnitService.GeometryConverter);
            UInstImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(rawText, 15, "Segoe UI");
            UInstImage.ToolTip = GetUinstTooltip(model.Eq_Uinst);

            // With creep off, UFinImage, kdef and psi2 are not set here and keep whatever the XAML
            // gives them.
            if (model.DesignSettings.SLSSettings.IncludeCreep)
            {
                //Final value of deformation
                string rawText2 = model.Eq2_4_UFin.GetEquationLatexStringWithResults(UnitService.GeometryConverter);
                UFinImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(rawText2, 15, "Segoe UI");
                UFinImage.ToolTip = GetUFinTooltip(model.Eq2_4_UFin);

                // The n2 format gives two decimals in the current culture, for example 0.6 becomes
                // 0.60.
                kdefTextBlockWithSubscript.SubscriptText = $"k_{{def}} = {model.kdef.ToString("n2")}";
                psi2BlockWithSubscript.SubscriptText = $"ψ_{{2}} = {model.DesignSettings.SLSSettings.Psi_2.ToString("n2")}";
            }

            ReferenceTextBlockWithSubscript.SubscriptText = $"L = {UnitService.XAxesConverter.GetDisplayString(model.BeamSection.ReferenceLength)}";

            string rawDeformationText = model.GetUtilizationLatexString(loadCombination,
                                                                        UnitService.RelativeDeflectionConverter,
                                                                        UnitService.GeometryConverter);
            UtilizationImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(rawDeformationText, 15, "Segoe UI");
        }

        /// <summary>
        /// Returns null, so no tooltip is shown, when either deflection component is zero; UyEd = 0
        /// and UzEd = 3 gives null.
        /// </summary>
        private SimpleToolTip? GetUinstTooltip(Eq_Uinst eq_Uinst)
        {
            List<string> content = new();
            if (eq_Uinst.UyEd == 0 || eq_Uinst.UzEd == 0)
                return null;

            content.Add($"U_{{y,Ed}} = {UnitService.GeometryConverter.GetDisplayString(eq_Uinst.UyEd)}");
            content.Add($"U_{{z,Ed}} = {UnitService.GeometryConverter.GetDisplayString(eq_Uinst.UzEd)}");

            // The tooltip has an empty title and one line per component.
            return new SimpleToolTip("", content.CombineStrings("\n"));

        }

        /// <summary>
        /// Lists the values that feed the final deflection equation, with that equation's text as
        /// the tooltip title.
        /// </summary>
        private SimpleToolTip GetUFinTooltip(Eq2_4_UFin eq2_4_UFin)
        {
            List<string> content = new();

            content.Add($"U_{{inst}} = {UnitService.GeometryConverter.GetDisplayString(eq2_4_UFin.UInst)}");
            content.Add($"k_{{def}} = {eq2_4_UFin.kdef.ToString("N2")}");
            content.Add($"ψ_{{2}} = {eq2_4_UFin.Psi_2.ToString("N2")}");

            return new SimpleToolTip(eq2_4_UFin.Equation, content.CombineStrings("\n"));
        }
    }
}

/*
 * Fills a fire-design combined bending and compression result view from a model and a load
 * combination. The y-bending image and the 6.19 utilization image are built together, only when
 * the y-bending stress is nonzero. Likewise, the z-bending image and the 6.20 utilization image
 * are built only when the z-bending stress is nonzero. The compression stress image is drawn in
 * every case. km is shown when both bending stresses exist and is collapsed otherwise.
 * GetUtilizationToolTip lists stress and fire-strength pairs for the nonzero stresses only.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_1.Section6_2_4_CombinedBendingCompression;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.CombinedBendingCompression;
using EvmeLia.Migradoc.Library.Factories;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Fire
{
    /// <summary>
    ///     Interaction logic for FireCombinedBendingCompressionEquationUC.xaml
    /// </summary>
    public partial class FireCombinedBendingCompressionEquationUC : UserControl
    {
        public FireCombinedBendingCompressionEquationUC(Section6_2_4Fire model, BelveZa.Library.Models.LoadCombination loadCombination)
        {
            // InitializeComponent has to come first, so that the named controls exist before they
            // are assigned.
            InitializeComponent();

            Title.Text = model.Description;

            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter, UnitService.BendingMomentConverter);

            // Images for Hover to see the equations
            string SigmaMydString = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            string SigmaMzdString = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            string SigmaC0dString = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(UnitService.StressConverter);

            // The 6.19 equation string is built inside this branch, so it is formatted only when
            // y-bending is present and its image will be shown.
            if (model.Eq_SigmaMyd.Sigma != 0)
            {
                SigmaMYdImage.Source = EquationImageFactory.GetEquationsAsImage(SigmaMydString, 15, "Segoe UI");
                string eq6_19String = model.Eq6_19_CombinedBendingCompressionUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
                UtilizationEq6_19Image.Source = EquationImageFactory.GetEquationsAsImage(eq6_19String, 15, "Segoe UI");
                UtilizationEq6_19Image.ToolTip = GetUtilizationToolTip(model.Eq6_19_CombinedBendingCompressionUtilization);
            }

            // This mirrors the y branch for z-bending. If both bending stresses are zero, neither
            // utilization image gets a source or a tooltip.
            if (model.Eq_SigmaMzd.Sigma != 0)
            {
                SigmaMZdImage.Source = EquationImageFactory.GetEquationsAsImage(SigmaMzdString, 15, "Segoe UI");
                string Eq6_20String = model.Eq6_20_CombinedBendingCompressionUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
                UtilizationEq6_20Image.Source = EquationImageFactory.GetEquationsAsImage(Eq6_20String, 15, "Segoe UI");
                UtilizationEq6_20Image.ToolTip = GetUtilizationToolTip(model.Eq6_20_CombinedBendingCompressionUtilization);
            }

            SigmaC0dImage.Source = EquationImageFactory.GetEquationsAsImage(SigmaC0dString, 15, "Segoe UI");

            // km is displayed only when bending acts about both axes. For example, SigmaMyd = 2
            // and SigmaMzd = 0 collapses the block.
            if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma != 0)
            {
                KmTextBlock.SubscriptText = "k_{m} = " + model.km.ToString("N2");
            }
            else
            {
                // Collapsed, unlike leaving the text empty, removes the block from layout so it
                // takes up no space.
                KmTextBlock.Visibility = Visibility.Collapsed;
            }

            // Images for ToolTip to hover to see the equations
            SigmaMYdImage.ToolTip = model.Eq_SigmaMyd.GetToolTipText("y");
            SigmaMZdImage.ToolTip = model.Eq_SigmaMzd.GetToolTipText("z");
            SigmaC0dImage.ToolTip = model.Eq_SigmaC0d.GetToolTipText();
        }

        /// <summary>
        /// Each added pair shows a design stress next to its fire design strength, and pairs whose
        /// stress is zero are skipped. The parts are joined with newlines beneath the equation
        /// header.
        /// </summary>
        private SimpleToolTip GetUtilizationToolTip(IEq_CombinedBendingCompressionUtilization model)
        {
            var toolTipParts = new List<string>();

            // From Eq_UtilizationBase base class
            if (model.SigmaC0d != 0)
            {
                toolTipParts.Add($"σ_{{c,0,d}} = {UnitService.StressConverter.GetDisplayString(model.SigmaC0d)}");
                toolTipParts.Add($"f_{{c,0,d,20,fi}} = {UnitService.StressConverter.GetDisplayString(model.fc0d)}");
            }
            if (model.SigmaMyd != 0)
            {
                toolTipParts.Add($"σ_{{m,y,d}} = {UnitService.StressConverter.GetDisplayString(model.SigmaMyd)}");
                toolTipParts.Add($"f_{{m,y,d,20,fi}} = {UnitService.StressConverter.GetDisplayString(model.fMyd)}");
            }

            if (model.SigmaMzd != 0)
            {
                toolTipParts.Add($"σ_{{m,z,d}} = {UnitService.StressConverter.GetDisplayString(model.SigmaMzd)}");
                toolTipParts.Add($"f_{{m,z,d,20,fi}} = {UnitService.StressConverter.GetDisplayString(model.fMzd)}");
            }

            // km is appended for 6.19 only when z-bending is nonzero, and for 6.20 only when
            // y-bending is nonzero. For example, 6.20 with SigmaMyd = 0 lists no km.
            if ((model.SigmaMzd != 0 && model is Eq6_19_CombinedBendingCompressionUtilization) ||
                (model.SigmaMyd != 0 && model is Eq6_20_CombinedBendingCompressionUtilization))
            {
                toolTipParts.Add($"k_{{m}} = {model.km.ToString("N2")}");
            }

            return new SimpleToolTip(model.Equation, toolTipParts.CombineStrings("\n"));
        }
    }
}

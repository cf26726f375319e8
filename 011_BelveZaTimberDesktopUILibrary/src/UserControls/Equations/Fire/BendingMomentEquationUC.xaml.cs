/*
 * Fills the fire-situation bending panel from a bending model and a load combination. It sets the
 * title and the location of the governing sectional force first. Then each bending axis whose
 * design stress is nonzero gets its stress equation and its utilization equation rendered from
 * LaTeX into images, each with a tooltip. An axis with zero stress leaves those images as the XAML
 * defines them, and the km line is shown only when both axes carry stress. GetUtilizationTooltip
 * builds the variable list for either utilization equation from the nonzero stresses only.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Bending;
using EvmeLia.Migradoc.Library.Factories;
using System.Collections.Generic;
using System.Windows;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Fire
{
    /// <summary>
    /// Interaction logic for BendingMomentEquationUC.xaml
    /// </summary>
    public partial class BendingMomentEquationUC
    {


        /// <summary>
        /// Each block below reads values from the model and only formats them, with the UnitService
        /// converters choosing the display units.
        /// </summary>
        public BendingMomentEquationUC(Section6_1_6Bending_Fire model, BelveZa.Library.Models.LoadCombination loadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;

            // Sectional Force Location
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.BendingMomentConverter);

            // MyD
            if (model.Eq_SigmaMyd.Sigma != 0)
            {
                string latexString = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
                SigmaMYdImage.Source = EquationImageFactory.GetEquationsAsImage(latexString, fontName: "Segoe UI");

                string latexString3 = model.Eq6_11_BendingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
                UtilizationEq6_11Image.Source = EquationImageFactory.GetEquationsAsImage(latexString3, fontName: "Segoe UI");
                UtilizationEq6_11Image.ToolTip = GetUtilizationTooltip(model.Eq6_11_BendingUtilization);

                // Tooltip
                SigmaMYdImage.ToolTip = model.Eq_SigmaMyd.GetToolTipText("y");
            }

            // MzD
            if (model.Eq_SigmaMzd.Sigma != 0)
            {
                string latexString = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
                SigmaMZdImage.Source = EquationImageFactory.GetEquationsAsImage(latexString, fontName: "Segoe UI");

                string latexString3 = model.Eq6_12_BendingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
                UtilizationEq6_12Image.Source = EquationImageFactory.GetEquationsAsImage(latexString3, fontName: "Segoe UI");
                UtilizationEq6_12Image.ToolTip = GetUtilizationTooltip(model.Eq6_12_BendingUtilization);

                // Tooltip
                SigmaMZdImage.ToolTip = model.Eq_SigmaMzd.GetToolTipText("z");
            }

            // km
            if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma != 0)
            {
                KmTextBlock.SubscriptText = $"k_{{m}} = {model.km.ToString("N2")}";
            }
            else
            {
                this.KmTextBlock.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Lists the stress and fire design strength for each axis whose stress is nonzero, and
        /// adds km under the condition below.
        /// </summary>
        private SimpleToolTip GetUtilizationTooltip(IEq_BendingUtilization eq_BendingUtilization)
        {
            var strings = new List<string>();

            if (eq_BendingUtilization.SigmaMyd != 0)
            {
                strings.Add($"σ_{{m,y,d}} = {UnitService.StressConverter.GetDisplayString(eq_BendingUtilization.SigmaMyd)}");
                strings.Add($"f_{{m,y,d,20,fi}} = {UnitService.StressConverter.GetDisplayString(eq_BendingUtilization.fMyd)}");
            }
            if (eq_BendingUtilization.SigmaMzd != 0)
            {
                strings.Add($"σ_{{m,z,d}} = {UnitService.StressConverter.GetDisplayString(eq_BendingUtilization.SigmaMzd)}");
                strings.Add($"f_{{m,z,d,20,fi}} = {UnitService.StressConverter.GetDisplayString(eq_BendingUtilization.fMzd)}");
            }

            // km is added only when the equation's other axis is stressed: Eq 6.12 with a nonzero
            // y stress, or Eq 6.11 with a nonzero z stress. For example, Eq 6.11 with σm,y,d = 5
            // and σm,z,d = 0 gives only the σm,y,d and fm,y,d lines.
            if ((eq_BendingUtilization.SigmaMyd != 0 && eq_BendingUtilization is Eq6_12_BendingUtilization)
                || (eq_BendingUtilization.SigmaMzd != 0 && eq_BendingUtilization is Eq6_11_BendingUtilization))
            {
                strings.Add($"k_{{m}} = {eq_BendingUtilization.km.ToString("N2")}");
            }

            // Joining with newlines puts each variable on its own row of the tooltip.
            string utilizationVariables = strings.CombineStrings("\n");

            return new SimpleToolTip(eq_BendingUtilization.Equation, variableValues: utilizationVariables);
        }
    }



}

/*
 * Fills the equation panel for the Section6_3_3_GermanNA check. The y-bending stress, its
 * resistance and the Eq61 utilization are always rendered. The z-bending and compression rows get
 * images only when their stress is non-zero. The Eq60 utilization goes into one of two image
 * slots, chosen by which of those stresses is present, and is not shown when both are zero. The
 * two GetToolTip overloads build multi-line tooltips that list only the stress terms that are
 * non-zero.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UIAddon;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;
using BelveZa.Library.Models;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using EvmeLia.Migradoc.Library.Factories;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS
{
    public partial class LTBGermanNABaseEquationUC : UserControl
    {
        public LTBGermanNABaseEquationUC(
            Section6_3_3_GermanNA model,
            LoadCombination loadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;
            // Unlike the plain variant, the location string also takes the force converter.
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination,
                UnitService.XAxesConverter, UnitService.ForceConverter, UnitService.BendingMomentConverter);

            var sigmaMYdLatexString = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            SigmaMYdImage.Source = EquationImageFactory.GetEquationsAsImage(sigmaMYdLatexString, 15);

            var fmydLatexString = model.Eq2_17_DesignResistanceFmyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            ResistanceYImage.Source = EquationImageFactory.GetEquationsAsImage(fmydLatexString, 15);

            var eq61LatexString = model.EqNA61_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImageEq61.Source = EquationImageFactory.GetEquationsAsImage(eq61LatexString, 15);

            // Resolves to the overload that takes EqNA61_LTBAndBucklingUtilization, which lists
            // kcy.
            UtilizationImageEq61.ToolTip = GetToolTip(model.EqNA61_LTBAndBucklingUtilization);

            // Built once before the branches, because it may be placed in either of two slots
            // further down.
            var eq60LatexString = model.EqNA60_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);

            // An exact comparison with zero. Any non-zero stress, however small, shows the
            // z-bending row and puts Eq60 in the first slot.
            if (model.Eq_SigmaMzd.Sigma != 0)
            {
                var sigmaMZdLatexString = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
                SigmaMZdImage.Source = EquationImageFactory.GetEquationsAsImage(sigmaMZdLatexString, 15);

                var fmzdLatexString = model.Eq2_17_DesignResistanceFmzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
                ResistanceZImage.Source = EquationImageFactory.GetEquationsAsImage(fmzdLatexString, 15);

                UtilizationImageEq60_1.Source = EquationImageFactory.GetEquationsAsImage(eq60LatexString, 15);
                UtilizationImageEq60_1.ToolTip = GetToolTip(model.EqNA60_LTBAndBucklingUtilization);
            }

            // The compression row depends only on its own stress, independently of the z-bending
            // branch above.
            if (model.Eq_SigmaC0d.Sigma != 0)
            {
                var sigmaC0dLatexString = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(UnitService.StressConverter);
                SigmaC0dImage.Source = EquationImageFactory.GetEquationsAsImage(sigmaC0dLatexString, 15);

                var fc0dLatexString = model.Eq2_17_DesignResistanceFc0d.GetEquationLatexStringWithResults(UnitService.StressConverter);
                Resistance0Image.Source = EquationImageFactory.GetEquationsAsImage(fc0dLatexString, 15);
            }

            // The second Eq60 slot is used only when the first was skipped, so the equation never
            // appears twice. For example, with compression present and no z-bending, only slot 2
            // is filled; with both present, only slot 1 is filled.
            if (model.Eq_SigmaC0d.Sigma != 0 && model.Eq_SigmaMzd.Sigma == 0)
            {
                UtilizationImageEq60_2.Source = EquationImageFactory.GetEquationsAsImage(eq60LatexString, 15);
                UtilizationImageEq60_2.ToolTip = GetToolTip(model.EqNA60_LTBAndBucklingUtilization);
            }

            KModTextBlock.SubscriptText = model.Eq_kMod.GetkModString();
            KCritTextBlock.SubscriptText = "k_{crit} = " + model.Eq6_34_Kcrit.kCrit.ToString("N3");
            KcyTextBlock.SubscriptText = model.Eq6_25_Kcy.GetKcyText();
            KczTextBlock.SubscriptText = model.Eq6_26_Kcz.GetKczText();

            // These tooltips are set on every image, including images whose Source was left unset
            // by the branches above.
            SigmaMYdImage.ToolTip = model.Eq_SigmaMyd.GetToolTipText("y");
            SigmaMZdImage.ToolTip = model.Eq_SigmaMzd.GetToolTipText("z");
            SigmaC0dImage.ToolTip = model.Eq_SigmaC0d.GetToolTipText();
            ResistanceYImage.ToolTip = model.Eq2_17_DesignResistanceFmyd.GetToolTip("f_{mk}");
            ResistanceZImage.ToolTip = model.Eq2_17_DesignResistanceFmzd.GetToolTip("f_{mk}");
            Resistance0Image.ToolTip = model.Eq2_17_DesignResistanceFc0d.GetToolTip("f_{c,0,k}");
        }

        /// <summary>
        /// Adds a group of lines only for each non-zero stress, in a fixed order: compression with
        /// kcy, then y-bending with kCrit, then z-bending. For example, with only y-bending
        /// present, the tooltip has three lines. The lines are joined with "\n" under the equation.
        /// </summary>
        private UserControls.Equations.Tooltips.SimpleToolTip GetToolTip(EqNA61_LTBAndBucklingUtilization model) 
        {
            var toolTipComponents = new List<string>();

            // Within a group, each stress is paired with its design strength, formatted through
            // the same stress converter.
            if (model.sigma_c0d != 0)
            {
                toolTipComponents.Add($"σ_{{c,0,d}} = {UnitService.StressConverter.GetDisplayString(model.sigma_c0d)}");
                toolTipComponents.Add($"f_{{c,0,d}} = {UnitService.StressConverter.GetDisplayString(model.fc0d)}");
                toolTipComponents.Add("k_{c,y} = " + model.kcy.ToString("N3"));
            }

            if (model.sigma_myd != 0)
            {
                toolTipComponents.Add($"σ_{{m,y,d}} = {UnitService.StressConverter.GetDisplayString(model.sigma_myd)}");
                toolTipComponents.Add($"f_{{m,y,d}} = {UnitService.StressConverter.GetDisplayString(model.fmyd)}");
                toolTipComponents.Add("k_{crit} = " + model.kCrit.ToString("N3"));
            }

            if (model.sigma_mzd != 0)
            {
                toolTipComponents.Add($"σ_{{m,z,d}} = {UnitService.StressConverter.GetDisplayString(model.sigma_mzd)}");
                toolTipComponents.Add($"f_{{m,z,d}} = {UnitService.StressConverter.GetDisplayString(model.fmzd)}");
            }

            return new UserControls.Equations.Tooltips.SimpleToolTip(
                model.Equation, toolTipComponents.CombineStrings("\n"));
        }

        /// <summary>
        /// Same layout as the Eq61 overload, with one difference: the compression group reports kcz
        /// instead of kcy.
        /// </summary>
        private UserControls.Equations.Tooltips.SimpleToolTip GetToolTip(EqNA60_LTBAndBucklingUtilization model)
        {
            var toolTipComponents = new List<string>();

            if (model.sigma_c0d != 0)
            {
                toolTipComponents.Add($"σ_{{c,0,d}} = {UnitService.StressConverter.GetDisplayString(model.sigma_c0d)}");
                toolTipComponents.Add($"f_{{c,0,d}} = {UnitService.StressConverter.GetDisplayString(model.fc0d)}");
                // This is the only line that differs from the Eq61 overload.
                toolTipComponents.Add("k_{c,z} = " + model.kcz.ToString("N3"));
            }

            if (model.sigma_myd != 0)
            {
                toolTipComponents.Add($"σ_{{m,y,d}} = {UnitService.StressConverter.GetDisplayString(model.sigma_myd)}");
                toolTipComponents.Add($"f_{{m,y,d}} = {UnitService.StressConverter.GetDisplayString(model.fmyd)}");
                // kCrit is listed only when y-bending stress is present, just as in the Eq61
                // overload.
                toolTipComponents.Add("k_{crit} = " + model.kCrit.ToString("N3"));
            }

            if (model.sigma_mzd != 0)
            {
                toolTipComponents.Add($"σ_{{m,z,d}} = {UnitService.StressConverter.GetDisplayString(model.sigma_mzd)}");
                toolTipComponents.Add($"f_{{m,z,d}} = {UnitService.StressConverter.GetDisplayString(model.fmzd)}");
            }

            return new UserControls.Equations.Tooltips.SimpleToolTip(
                model.Equation, toolTipComponents.CombineStrings("\n"));
        }
    }
}

/*
 * Fills a WPF user control with rendered formulas for a combined bending and compression check of
 * a Section6_2_4 model. Each sub-equation yields a LaTeX string with results in UnitService units,
 * and EquationImageFactory turns it into the image shown in a named XAML element. Zero design
 * bending stresses decide which rows appear: the y stress, y resistance and Eq6_19 utilization are
 * drawn only when σm,y,d is nonzero, and the z set with Eq6_20 only when σm,z,d is nonzero.
 * Compression rows, kmod and all tooltips are set unconditionally. GetUtilizationToolTip lists the
 * values behind each utilization ratio.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_1.Section6_2_4_CombinedBendingCompression;
using BelveZa.Timber.Library.StressCalculators;
using EvmeLia.Migradoc.Library.Factories;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS
{
    /// <summary>
    /// Interaction logic for CombinedBendingCompressionBaseEquationUC.xaml
    /// </summary>
    public partial class CombinedBendingCompressionBaseEquationUC : UserControl
    {
        /// <summary>
        /// CombinedBendingCompressionBaseEquationUC
        /// </summary>
        /// <param name="model"></param>
        /// <param name="loadCombination"></param>
        public CombinedBendingCompressionBaseEquationUC(BelveZa.Timber.Library.EN1995_1_1.Section6_2_4_CombinedBendingCompression.Section6_2_4 model, BelveZa.Library.Models.LoadCombination loadCombination)
        {
            // Must precede every other step, because each later line writes to controls this call
            // creates.
            InitializeComponent();
            this.Title.Text = model.Description;
            this.LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter, UnitService.BendingMomentConverter);

            // The utilization image here is tied to its axis, unlike in the buckling control: with
            // σm,y,d = 0, Eq6_19 is never rendered, so a case with both bending stresses zero
            // shows no utilization image at all. The as cast must succeed, or reading Sigma
            // throws.
            if ((model.Eq_SigmaMyd as Eq_SigmaMEd).Sigma != 0)
            {
                string latexFormula = (model.Eq_SigmaMyd as BelveZa.Timber.Library.StressCalculators.Eq_SigmaMEd).GetEquationLatexStringWithResults(UnitService.StressConverter);
                SigmaMYdImage.Source = EquationImageFactory.GetEquationsAsImage(latexFormula, 15, "Segoe UI");

                string latexFormulaResistance = model.Eq2_17_DesignResistanceFmyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
                ResistanceYImage.Source = EquationImageFactory.GetEquationsAsImage(latexFormulaResistance, 15, "Segoe UI");

                string latexFormula1 = model.Eq6_19_CombinedBendingCompressionUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
                UtilizationEq6_19Image.Source = EquationImageFactory.GetEquationsAsImage(latexFormula1, 15, "Segoe UI");
                UtilizationEq6_19Image.ToolTip = GetUtilizationToolTip(model.Eq6_19_CombinedBendingCompressionUtilization);
            }

            // The z-axis counterpart: σm,z,d = 0 leaves the z stress, z resistance and Eq6_20
            // images without a source.
            if ((model.Eq_SigmaMzd as Eq_SigmaMEd).Sigma != 0)
            {
                string latexFormulaMz = (model.Eq_SigmaMzd as BelveZa.Timber.Library.StressCalculators.Eq_SigmaMEd).GetEquationLatexStringWithResults(UnitService.StressConverter);
                SigmaMZdImage.Source = EquationImageFactory.GetEquationsAsImage(latexFormulaMz, 15, "Segoe UI");

                string latexFormulaResistanceZ = model.Eq2_17_DesignResistanceFmzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
                ResistanceZImage.Source = EquationImageFactory.GetEquationsAsImage(latexFormulaResistanceZ, 15, "Segoe UI");

                string latexFormula2 = model.Eq6_20_CombinedBendingCompressionUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
                UtilizationEq6_20Image.Source = EquationImageFactory.GetEquationsAsImage(latexFormula2, 15, "Segoe UI");
                UtilizationEq6_20Image.ToolTip = GetUtilizationToolTip(model.Eq6_20_CombinedBendingCompressionUtilization);
            }

            // Compression stress and resistance are drawn in every case, including σc,0,d = 0.
            string latexFormulaSigmaC0d = (model.Eq_SigmaC0d as BelveZa.Timber.Library.StressCalculators.Eq_SigmaNEd).GetEquationLatexStringWithResults(UnitService.StressConverter);
            SigmaC0dImage.Source = EquationImageFactory.GetEquationsAsImage(latexFormulaSigmaC0d, 15, "Segoe UI");

            string latexFormulaResistance0 = model.Eq2_17_DesignResistanceFc0d.GetEquationLatexStringWithResults(UnitService.StressConverter);
            Resistance0Image.Source = EquationImageFactory.GetEquationsAsImage(latexFormulaResistance0, 15, "Segoe UI");

            this.KModTextBlock.SubscriptText = model.Eq_kMod.GetkModString();

            // km appears only when bending acts about both axes, formatted to two decimals (0.7
            // shows as 0.70). Otherwise the block is collapsed so it takes no layout space.
            if ((model.Eq_SigmaMzd as Eq_SigmaMEd).Sigma != 0 && (model.Eq_SigmaMyd as Eq_SigmaMEd).Sigma != 0)
            {
                this.KmTextBlock.SubscriptText = "k_{m} = " + model.km.ToString("N2");
            }
            else
            {
                this.KmTextBlock.Visibility = Visibility.Collapsed;
            }

            // These tooltips are assigned even to images that were left without a source above.
            SigmaMYdImage.ToolTip = (model.Eq_SigmaMyd as BelveZa.Timber.Library.StressCalculators.Eq_SigmaMEd).GetToolTipText("y");
            SigmaMZdImage.ToolTip = (model.Eq_SigmaMzd as BelveZa.Timber.Library.StressCalculators.Eq_SigmaMEd).GetToolTipText("z");
            SigmaC0dImage.ToolTip = (model.Eq_SigmaC0d as BelveZa.Timber.Library.StressCalculators.Eq_SigmaNEd).GetToolTipText();
            ResistanceYImage.ToolTip = (model.Eq2_17_DesignResistanceFmyd as BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance.Eq2_17_DesignResistance).GetToolTip("f_{mk}");
            ResistanceZImage.ToolTip = (model.Eq2_17_DesignResistanceFmzd as BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance.Eq2_17_DesignResistance).GetToolTip("f_{mk}");
            Resistance0Image.ToolTip = (model.Eq2_17_DesignResistanceFc0d as BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance.Eq2_17_DesignResistance).GetToolTip("f_{c,0,k}");

        }

        /// <summary>
        /// GetUtilizationToolTip
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private SimpleToolTip GetUtilizationToolTip(IEq_CombinedBendingCompressionUtilization model)
        {
            // Builds the tooltip text from the inputs of one utilization. Each stress appears with
            // its matching strength, and a zero stress drops both lines. Doubled braces in the
            // interpolated strings emit single braces, producing LaTeX-style subscripts.
            List<string> stressList = new List<string>();
            if (model.SigmaC0d != 0)
            {
                stressList.Add($"σ_{{c,0,d}} = {BelveZa.Timber.DesktopUI.Library.Services.UnitService.StressConverter.GetDisplayString(model.SigmaC0d, true)}");
                stressList.Add($"f_{{c,0,d}} = {BelveZa.Timber.DesktopUI.Library.Services.UnitService.StressConverter.GetDisplayString(model.fc0d, true)}");
            }

            if (model.SigmaMyd != 0)
            {
                stressList.Add($"σ_{{m,y,d}} = {BelveZa.Timber.DesktopUI.Library.Services.UnitService.StressConverter.GetDisplayString(model.SigmaMyd, true)}");
                stressList.Add($"f_{{m,y,d}} = {BelveZa.Timber.DesktopUI.Library.Services.UnitService.StressConverter.GetDisplayString(model.fMyd, true)}");
            }

            if (model.SigmaMzd != 0)
            {
                stressList.Add($"σ_{{m,z,d}} = {BelveZa.Timber.DesktopUI.Library.Services.UnitService.StressConverter.GetDisplayString(model.SigmaMzd, true)}");
                stressList.Add($"f_{{m,z,d}} = {BelveZa.Timber.DesktopUI.Library.Services.UnitService.StressConverter.GetDisplayString(model.fMzd, true)}");
            }

            // km is listed when the other axis carries bending: σm,z,d for 6.19 and σm,y,d for
            // 6.20. A 6.19 tooltip with σc,0,d, σm,y,d and σm,z,d all nonzero lists seven lines:
            // two for compression, two for y bending, two for z bending, and km.
            if ((model.SigmaMzd != 0 && model is Eq6_19_CombinedBendingCompressionUtilization) || (model.SigmaMyd != 0 && model is Eq6_20_CombinedBendingCompressionUtilization))
            {
                stressList.Add($"k_{{m}} = {model.km.ToString("N2")}");
            }

            // The equation text and the joined list go into a SimpleToolTip; when all three
            // stresses are zero the list is empty.
            return new BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips.SimpleToolTip(model.Equation, stressList.CombineStrings());
        }

    }
}

/*
 * Fills a WPF user control with rendered formulas for a combined bending and buckling check. The
 * constructor reads each sub-equation of the Section6_3_2 model and turns it into a LaTeX string
 * with results in the units chosen by UnitService. EquationImageFactory then turns that string
 * into the image shown in a named XAML element. Bending rows for an axis are drawn only when that
 * axis's design bending stress is nonzero, and the same zero tests decide which slot receives the
 * 6.24 utilization and whether km is written. GetUtilizationToolTip builds the tooltip for both
 * utilization images, listing the intermediate values behind each ratio.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.StressCalculators;
using EvmeLia.Migradoc.Library.Factories;
using System.Collections.Generic;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS
{
    /// <summary>
    /// Interaction logic for CombinedBendingAndBucklingBaseEquationUC.xaml
    /// </summary>
    public partial class CombinedBendingAndBucklingBaseEquationUC : UserControl
    {
        /// <summary>
        /// CombinedBendingAndBucklingBaseEquationUC
        /// </summary>
        /// <param name="model"></param>
        /// <param name="loadCombination"></param>
        public CombinedBendingAndBucklingBaseEquationUC(BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling.Section6_3_2 model, BelveZa.Library.Models.LoadCombination loadCombination)
        {
            // Has to run first, since every later step writes to elements it creates.
            InitializeComponent();
            this.Title.Text = model.Description;
            // The location string comes from the load combination, with x position, force and
            // moment formatted by the UnitService converters.
            this.LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter, UnitService.BendingMomentConverter);


                // The as cast yields null if Eq_SigmaMyd is not an Eq_SigmaMEd, and reading Sigma
                // would then throw; a stress of exactly zero leaves both y-axis images without a
                // source.
                if ((model.Eq_SigmaMyd as Eq_SigmaMEd).Sigma != 0)
            {
                    string latexFormula = (model.Eq_SigmaMyd as BelveZa.Timber.Library.StressCalculators.Eq_SigmaMEd).GetEquationLatexStringWithResults(UnitService.StressConverter);
                    // Size 15 and the Segoe UI font are used for every image in this control.
                    SigmaMYdImage.Source = EquationImageFactory.GetEquationsAsImage(latexFormula, 15, "Segoe UI");

                    string latexFormulaResistance = model.Eq2_17_DesignResistanceFmyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
                    ResistanceYImage.Source = EquationImageFactory.GetEquationsAsImage(latexFormulaResistance, 15, "Segoe UI");
                }

            // Same test for the z axis: σm,z,d = 0 leaves the z stress and z resistance images
            // without a source.
            if ((model.Eq_SigmaMzd as Eq_SigmaMEd).Sigma != 0)
            {
                string latexFormulaMz = (model.Eq_SigmaMzd as BelveZa.Timber.Library.StressCalculators.Eq_SigmaMEd).GetEquationLatexStringWithResults(UnitService.StressConverter);
                SigmaMZdImage.Source = EquationImageFactory.GetEquationsAsImage(latexFormulaMz, 15, "Segoe UI");

                string latexFormulaResistanceZ = model.Eq2_17_DesignResistanceFmzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
                ResistanceZImage.Source = EquationImageFactory.GetEquationsAsImage(latexFormulaResistanceZ, 15, "Segoe UI");
            }

            // Eq6_23 is drawn unconditionally, unlike the bending rows, and its tooltip lists kc,y
            // with the nonzero stresses behind its ratio.
            string latexFormula1 = model.Eq6_23_CombinedBendingBucklingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationEq6_23Image.Source = EquationImageFactory.GetEquationsAsImage(latexFormula1, 15, "Segoe UI");
            UtilizationEq6_23Image.ToolTip = GetUtilizationToolTip(model.Eq6_23_CombinedBendingBucklingUtilization);

            // Eq6_24 goes to one of two image slots. Image2 is used only when z bending is present
            // and y bending is zero, and Image1 in every other case, including both being zero.
            // For example, σm,y,d = 0 with σm,z,d = 3 picks Image2, while σm,y,d = 5 with any z
            // value picks Image1.
            if ((model.Eq_SigmaMzd as Eq_SigmaMEd).Sigma != 0 && (model.Eq_SigmaMyd as Eq_SigmaMEd).Sigma == 0)
            {
                string latexFormula2 = model.Eq6_24_CombinedBendingBucklingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
                UtilizationEq6_24Image2.Source = EquationImageFactory.GetEquationsAsImage(latexFormula2, 15, "Segoe UI");
                UtilizationEq6_24Image2.ToolTip = GetUtilizationToolTip(model.Eq6_24_CombinedBendingBucklingUtilization);
            }
            else
            {
                string latexFormula2 = model.Eq6_24_CombinedBendingBucklingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
                UtilizationEq6_24Image1.Source = EquationImageFactory.GetEquationsAsImage(latexFormula2, 15, "Segoe UI");
                UtilizationEq6_24Image1.ToolTip = GetUtilizationToolTip(model.Eq6_24_CombinedBendingBucklingUtilization);
            }

            // Compression stress and its resistance are drawn whatever their value, even when
            // σc,0,d is zero.
            string latexFormulaSigmaC0d = (model.Eq_SigmaC0d as BelveZa.Timber.Library.StressCalculators.Eq_SigmaNEd).GetEquationLatexStringWithResults(UnitService.StressConverter);
            SigmaC0dImage.Source = EquationImageFactory.GetEquationsAsImage(latexFormulaSigmaC0d, 15, "Segoe UI");

            string latexFormulaResistance0 = model.Eq2_17_DesignResistanceFc0d.GetEquationLatexStringWithResults(UnitService.StressConverter);
            Resistance0Image.Source = EquationImageFactory.GetEquationsAsImage(latexFormulaResistance0, 15, "Segoe UI");

            this.KModTextBlock.SubscriptText = model.Eq_kMod.GetkModString();
            // Effective lengths about y and z use the x-axis converter, the same one used for the
            // location string.
            this.LefyTextBlock.SubscriptText = model.GetLefYText(UnitService.XAxesConverter);
            this.LefzTextBlock.SubscriptText = model.GetLefZText(UnitService.XAxesConverter);
            this.KcyTextBlock.SubscriptText = model.Eq6_25_Kcy.GetKcyText();
            this.KczTextBlock.SubscriptText = model.Eq6_26_Kcz.GetKczText();


            // km is written only when both bending stresses are nonzero, with two decimals (0.7
            // shows as 0.70); otherwise its text is not set here.
            if((model.Eq_SigmaMzd as Eq_SigmaMEd).Sigma != 0 && (model.Eq_SigmaMyd as Eq_SigmaMEd).Sigma != 0)
            {
                this.KmTextBlock.SubscriptText = "k_{m} = " + model.km.ToString("N2");
            }

            // Tooltips are attached to all six images, even those a zero stress left without a
            // source above.
            SigmaMYdImage.ToolTip = (model.Eq_SigmaMyd as BelveZa.Timber.Library.StressCalculators.Eq_SigmaMEd).GetToolTipText("y");
            SigmaMZdImage.ToolTip = (model.Eq_SigmaMzd as BelveZa.Timber.Library.StressCalculators.Eq_SigmaMEd).GetToolTipText("z");
            SigmaC0dImage.ToolTip = (model.Eq_SigmaC0d as BelveZa.Timber.Library.StressCalculators.Eq_SigmaNEd).GetToolTipText();
            // The resistances are cast to Eq2_17_DesignResistance to call GetToolTip, with the
            // characteristic strength symbol passed as LaTeX text.
            ResistanceYImage.ToolTip = (model.Eq2_17_DesignResistanceFmyd as BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance.Eq2_17_DesignResistance).GetToolTip("f_{mk}");
            ResistanceZImage.ToolTip = (model.Eq2_17_DesignResistanceFmzd as BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance.Eq2_17_DesignResistance).GetToolTip("f_{mk}");
            Resistance0Image.ToolTip = (model.Eq2_17_DesignResistanceFc0d as BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance.Eq2_17_DesignResistance).GetToolTip("f_{c,0,k}");

        }

        /// <summary>
        /// GetUtilizationToolTip
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private SimpleToolTip GetUtilizationToolTip(IEq_CombinedBendingBucklingUtilization model)
        {
            // Collects one "symbol = value" line per term of the utilization. The doubled braces
            // in the interpolated strings emit single braces, giving LaTeX-style subscripts such
            // as σ_{c,0,d}.
            List<string> stressList = new  List<string>();
            // Compression stress and strength are listed as a pair, and only when σc,0,d is
            // nonzero.
            if (model.SigmaC0d != 0)
            {
                stressList.Add($"σ_{{c,0,d}} = {BelveZa.Timber.DesktopUI.Library.Services.UnitService.StressConverter.GetDisplayString(model.SigmaC0d, true)}");
                stressList.Add($"f_{{c,0,d}} = {BelveZa.Timber.DesktopUI.Library.Services.UnitService.StressConverter.GetDisplayString(model.fc0d, true)}");
            }

            // The buckling factor follows the concrete type: kc,y for 6.23 and kc,z for 6.24, with
            // three decimals (0.8765 gives 0.877). Any other implementation adds no factor.
            if(model is Eq6_23_CombinedBendingBucklingUtilization cy)
            {
                stressList.Add($"k_{{c,y}} = {cy.kcy.ToString("N3")}");
            }
            else if(model is Eq6_24_CombinedBendingBucklingUtilization cz) 
            {
                stressList.Add($"k_{{c,z}} = {cz.kcz.ToString("N3")}");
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

            // km is added only when the equation's other axis carries bending: z bending for 6.23,
            // y bending for 6.24. A 6.23 tooltip with σc,0,d = 0, σm,y,d nonzero and σm,z,d = 0
            // therefore has three lines: kc,y, σm,y,d and fm,y,d.
            if((model.SigmaMzd != 0 && model is Eq6_23_CombinedBendingBucklingUtilization) || (model.SigmaMyd != 0 && model is Eq6_24_CombinedBendingBucklingUtilization))
            {
                stressList.Add($"k_{{m}} = {model.km.ToString("N2")}");
            }

            // model.Equation becomes the tooltip's first argument and the joined lines its second.
            return new BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips.SimpleToolTip(model.Equation, stressList.CombineStrings());
        }
    }
}

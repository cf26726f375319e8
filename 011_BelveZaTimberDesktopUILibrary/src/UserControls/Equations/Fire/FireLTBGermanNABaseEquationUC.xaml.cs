/*
 * Builds a read-only panel that shows a fire-situation check of lateral-torsional buckling
 * combined with buckling, under a national annex model, for one load combination. The constructor
 * reads the model's equation objects, turns each into a LaTeX string with results through
 * UnitService converters, and renders it as an image with EquationImageFactory. The y bending
 * stress and the EqNA61 utilization are always drawn, while the other stress images and the EqNA60
 * utilization depend on which stresses are nonzero. Two GetToolTip overloads build hover text that
 * lists only the nonzero stress terms with their design strengths and factors.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.LTB;
using BelveZa.Timber.DesktopUI.Library.Services;
using EvmeLia.Migradoc.Library.Factories;
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FireLTBGermanNABaseEquationUC.xaml
    /// </summary>
    public partial class FireLTBGermanNABaseEquationUC : UserControl
    {
        public FireLTBGermanNABaseEquationUC(Section6_3_3_GermanNAFire model, LoadCombination loadCombination)
        {
            // InitializeComponent must run first, because every named element assigned below is
            // created by it.
            InitializeComponent();

            Title.Text = model.Description;

            // The location text combines the axis position, force and bending moment for the load
            // combination, each formatted by its UnitService converter.
            LocationTextBlock.Text = model.GetSectionalForceLocationString(loadCombination
                , UnitService.XAxesConverter
                , UnitService.ForceConverter
                , UnitService.BendingMomentConverter);

            string sigmaMyd_EqLatex = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            SigmaMYdImage.Source = EquationImageFactory.GetEquationsAsImage(sigmaMyd_EqLatex, 15, "Segoe UI");

            string normalZDivideFc0d_EqLatex = model.EqNA61_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImageEq61.Source = EquationImageFactory.GetEquationsAsImage(normalZDivideFc0d_EqLatex, 15, "Segoe UI");
            UtilizationImageEq61.ToolTip = GetToolTip(model.EqNA61_LTBAndBucklingUtilization);

            // The EqNA60 LaTeX is built once here because it may be drawn into either of two image
            // slots below.
            string normalYDivideFc0d_EqLatex = model.EqNA60_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);

            // When z bending stress is present, the z stress image and the first EqNA60 slot are
            // filled; with no z stress, both stay empty.
            if (model.Eq_SigmaMzd.Sigma != 0)
            {
                string sigmaMzd_EqLatex = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
                SigmaMZdImage.Source = EquationImageFactory.GetEquationsAsImage(sigmaMzd_EqLatex, 15, "Segoe UI");

                UtilizationImageEq60_1.Source = EquationImageFactory.GetEquationsAsImage(normalYDivideFc0d_EqLatex, 15, "Segoe UI");
                UtilizationImageEq60_1.ToolTip = GetToolTip(model.EqNA60_LTBAndBucklingUtilization);
            }

            // The compression stress image is drawn only when the axial stress is nonzero.
            if (model.Eq_SigmaC0d.Sigma != 0)
            {
                string sigmaC0d_EqLatex = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(UnitService.StressConverter);
                SigmaC0dImage.Source = EquationImageFactory.GetEquationsAsImage(sigmaC0d_EqLatex, 15, "Segoe UI");
            }

            // The second EqNA60 slot is used only when there is compression but no z bending, so
            // the equation appears in at most one slot; if both stresses are zero it is not drawn
            // at all.
            if (model.Eq_SigmaC0d.Sigma != 0
                && model.Eq_SigmaMzd.Sigma == 0)
            {
                UtilizationImageEq60_2.Source = EquationImageFactory.GetEquationsAsImage(normalYDivideFc0d_EqLatex, 15, "Segoe UI");
                UtilizationImageEq60_2.ToolTip = GetToolTip(model.EqNA60_LTBAndBucklingUtilization);
            }


            // kCrit is shown with three decimals, so 0.8456 becomes 0.846, with the decimal
            // separator taken from the current culture.
            KCritTextBlock.Text = $"k_" + "{crit} = " + model.Eq6_34_Kcrit.kCrit.ToString("N3");
            KcyTextBlock.Text = model.Eq6_25_Kcy.GetKcyText();
            KczTextBlock.Text = model.Eq6_26_Kcz.GetKczText();

            // Tooltips go on all three stress images whether or not their Source was set above;
            // the axis letter that is passed selects the y or z label.
            SigmaMYdImage.ToolTip = model.Eq_SigmaMyd.GetToolTipText("y");
            SigmaMZdImage.ToolTip = model.Eq_SigmaMzd.GetToolTipText("z");
            SigmaC0dImage.ToolTip = model.Eq_SigmaC0d.GetToolTipText();
        }


        /// <summary>
        /// Each nonzero stress adds lines in the order compression, y bending, z bending: three
        /// lines each for compression and y bending, two for z bending, joined with newlines. If
        /// all three stresses are zero, the body text is empty. In this overload, compression is
        /// paired with kcy.
        /// </summary>
        private SimpleToolTip GetToolTip(EqNA61_LTBAndBucklingUtilization model)
        {
            List<string> strings = new List<string>();

            if (model.sigma_c0d != 0)
            {
                strings.Add("σ_{c,0,d} = " + UnitService.StressConverter.GetDisplayString(model.sigma_c0d));
                strings.Add("f_{c,0,d,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.fc0d));
                strings.Add("k_{c,y} = " + model.kcy.ToString("N3"));
            }

            if (model.sigma_myd != 0)
            {
                strings.Add("σ_{m,y,d} = " + UnitService.StressConverter.GetDisplayString(model.sigma_myd));
                strings.Add("f_{m,y,d,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.fmyd));
                strings.Add("k_{crit} = " + model.kCrit.ToString("N3"));
            }

            if (model.sigma_mzd != 0)
            {
                strings.Add("σ_{m,z,d} = " + UnitService.StressConverter.GetDisplayString(model.sigma_mzd));
                strings.Add("f_{m,z,d,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.fmzd));
            }

            return new SimpleToolTip(model.Equation, strings.CombineStrings("\n"));
        }

        /// <summary>
        /// Matches the EqNA61 overload line for line, except that compression is paired with kcz
        /// instead of kcy.
        /// </summary>
        private SimpleToolTip GetToolTip(EqNA60_LTBAndBucklingUtilization model)
        {
            List<string> strings = new List<string>();

            if (model.sigma_c0d != 0)
            {
                strings.Add("σ_{c,0,d} = " + UnitService.StressConverter.GetDisplayString(model.sigma_c0d));
                strings.Add("f_{c,0,d,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.fc0d));
                strings.Add("k_{c,z} = " + model.kcz.ToString("N3"));
            }

            if (model.sigma_myd != 0)
            {
                strings.Add("σ_{m,y,d} = " + UnitService.StressConverter.GetDisplayString(model.sigma_myd));
                strings.Add("f_{m,y,d,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.fmyd));
                strings.Add("k_{crit} = " + model.kCrit.ToString("N3"));
            }

            if (model.sigma_mzd != 0)
            {
                strings.Add("σ_{m,z,d} = " + UnitService.StressConverter.GetDisplayString(model.sigma_mzd));
                strings.Add("f_{m,z,d,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.fmzd));
            }

            return new SimpleToolTip(model.Equation, strings.CombineStrings("\n"));
        }
    }
}

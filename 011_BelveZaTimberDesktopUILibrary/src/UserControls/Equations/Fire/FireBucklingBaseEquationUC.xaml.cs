/*
 * Fills a fire-design buckling result view from a model and a load combination. The constructor
 * sets the title and the force-location text, turns each stress and utilization equation from its
 * LaTeX string into an image at size 15 in Segoe UI, and attaches tooltips. Bending-stress images
 * are drawn only when that stress is nonzero. The 6.24 utilization goes into one of two image
 * slots, chosen by which bending stresses exist. GetUtilizationToolTip builds the tooltip for each
 * utilization image from that equation's stresses and fire strengths, listing only the terms whose
 * stress is nonzero.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Buckling;
using BelveZa.Timber.Library.StressCalculators;
using EvmeLia.Migradoc.Library.Factories;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Fire
{
    /// <summary>
    ///     Interaction logic for FireBucklingBaseEquationUC.xaml
    /// </summary>
    public partial class FireBucklingBaseEquationUC : UserControl
    {
        public FireBucklingBaseEquationUC(Section6_3_2_Fire model, BelveZa.Library.Models.LoadCombination loadCombination)
        {
            // InitializeComponent must run before anything else, because it creates the named
            // elements such as Title and the image controls that the lines below assign to.
            InitializeComponent();

            Title.Text = model.Description;

            LocationTextBlock.Text = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter, UnitService.BendingMomentConverter);

            // Images for Hover to see the equations
            string SigmaMydString = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            string SigmaMzdString = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            string SigmaC0dString = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(UnitService.StressConverter);
            string Eq6_23String = model.Eq6_23_CombinedBendingBucklingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            string Eq6_24String = model.Eq6_24_CombinedBendingBucklingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);

            // When the y-bending stress is zero, SigmaMYdImage gets no source and shows nothing,
            // although its tooltip is still assigned further down.
            if (model.Eq_SigmaMyd.Sigma != 0)
            {
                SigmaMYdImage.Source = EquationImageFactory.GetEquationsAsImage(SigmaMydString, 15, "Segoe UI");
            }

            if (model.Eq_SigmaMzd.Sigma != 0)
            {
                SigmaMZdImage.Source = EquationImageFactory.GetEquationsAsImage(SigmaMzdString, 15, "Segoe UI");
            }


            UtilizationEq6_23Image.Source = EquationImageFactory.GetEquationsAsImage(Eq6_23String, 15, "Segoe UI");
            UtilizationEq6_23Image.ToolTip = GetUtilizationToolTip(model.Eq6_23_CombinedBendingBucklingUtilization);

            // The 6.24 utilization goes to the second slot only when z-bending is present and
            // y-bending is absent. Every other case uses the first slot, including the case where
            // both are zero. For example, SigmaMyd = 0 and SigmaMzd = 3 gives Image2, while
            // SigmaMyd = 2 and SigmaMzd = 0 gives Image1.
            if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma == 0)
            {
                UtilizationEq6_24Image2.Source = EquationImageFactory.GetEquationsAsImage(Eq6_24String, 15, "Segoe UI");
                UtilizationEq6_24Image2.ToolTip = GetUtilizationToolTip(model.Eq6_24_CombinedBendingBucklingUtilization);
            }
            else
            {
                UtilizationEq6_24Image1.Source = EquationImageFactory.GetEquationsAsImage(Eq6_24String, 15, "Segoe UI");
                UtilizationEq6_24Image1.ToolTip = GetUtilizationToolTip(model.Eq6_24_CombinedBendingBucklingUtilization);
            }

            SigmaC0dImage.Source = EquationImageFactory.GetEquationsAsImage(SigmaC0dString, 15, "Segoe UI");

            LefyTextBlock.Text = model.GetLefYText(UnitService.XAxesConverter);
            LefzTextBlock.Text = model.GetLefZText(UnitService.XAxesConverter);

            KcyTextBlock.Text = model.Eq6_25_Kcy.GetKcyText();
            KczTextBlock.Text = model.Eq6_26_Kcz.GetKczText();

            // km is written only when both bending stresses are nonzero. Otherwise KmTextBlock
            // keeps whatever text the XAML gives it.
            if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma != 0)
            {
                KmTextBlock.Text = "k_{m} = " + model.km.ToString("N2");
            }

            // Images for ToolTip to hover to see the equations
            SigmaMYdImage.ToolTip = model.Eq_SigmaMyd.GetToolTipText("y");
            SigmaMZdImage.ToolTip = model.Eq_SigmaMzd.GetToolTipText("z");
            SigmaC0dImage.ToolTip = model.Eq_SigmaC0d.GetToolTipText();
        }

        /// <summary>
        /// Each entry pairs a design stress with its fire design strength. The entries are joined
        /// with newlines and shown under the equation's own header text.
        /// </summary>
        private SimpleToolTip GetUtilizationToolTip(IEq_CombinedBendingBucklingUtilization model)
        {
            var toolTipParts = new List<string>();

            // From Eq_UtilizationBase base class
            if (model.SigmaC0d != 0)
            {
                toolTipParts.Add($"σ_{{c,0,d}} = {UnitService.StressConverter.GetDisplayString(model.SigmaC0d)}");
                toolTipParts.Add($"f_{{c,0,d,20,fi}} = {UnitService.StressConverter.GetDisplayString(model.fc0d)}");
            }

            // From Eq_6_23_CombinedBendingBucklingUtilization and Eq_6_24_CombinedBendingBucklingUtilization
            if (model is Eq6_23_CombinedBendingBucklingUtilization eq6_23_Instance)
            {
                toolTipParts.Add($"k_{{c,y}} = {eq6_23_Instance.kcy.ToString("N3")}");
            }
            else if (model is Eq6_24_CombinedBendingBucklingUtilization eq6_24_Instance)
            {
                toolTipParts.Add($"k_{{c,z}} = {eq6_24_Instance.kcz.ToString("N3")}");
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

            // km is listed for 6.23 only when the z-bending stress is nonzero, and for 6.24 only
            // when the y-bending stress is nonzero. For example, 6.23 with SigmaMzd = 0 omits it.
            if ((model.SigmaMzd != 0 && model is Eq6_23_CombinedBendingBucklingUtilization) ||
                          (model.SigmaMyd != 0 && model is Eq6_24_CombinedBendingBucklingUtilization))
            {
                toolTipParts.Add($"k_{{m}} = {model.km.ToString("N2")}");
            }

            return new SimpleToolTip(model.Equation, toolTipParts.CombineStrings("\n"));
        }
    }
}

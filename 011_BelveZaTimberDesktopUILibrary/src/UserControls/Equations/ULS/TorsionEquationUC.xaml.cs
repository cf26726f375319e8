/*
 * Fills the ULS torsion panel from a torsion check model. The torsional shear stress, the design
 * resistance and the Eq 6.14 utilization are rendered from LaTeX into images. kmod, kshape and,
 * for rectangular sections only, k2 are shown as text. Tooltips on each image list the values
 * behind it, and the force location is formatted with the bending moment converter.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_8_Torsion;
using BelveZa.Timber.Library.StressCalculators;
using EvmeLia.Migradoc.Library.Factories;
using System.Windows;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS
{
    /// <summary>
    /// Interaction logic for TorsionEquationUC.xaml
    /// </summary>
    public partial class TorsionEquationUC
    {

        public TorsionEquationUC(Section6_1_8 model, BelveZa.Library.Models.LoadCombination loadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;

            // Sectional Force Location
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.BendingMomentConverter);

            // τ
            string latexString = model.Eq_Tau_tor_d.GetEquationLatexStringWithResults(UnitService.StressConverter);
            TauImage.Source = EquationImageFactory.GetEquationsAsImage(latexString, fontName: "Segoe UI");

            // fᵥ
            string latexString2 = model.Eq2_17_DesignResistance.GetEquationLatexStringWithResults(UnitService.StressConverter);
            ResistanceImage.Source = EquationImageFactory.GetEquationsAsImage(latexString2, fontName: "Segoe UI");

            // Utilization
            string latexString3 = model.Eq6_14_TorsionUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(latexString3, fontName: "Segoe UI");

            // kMod
            KModTextBlock.SubscriptText = model.Eq_kMod.GetkModString();

            # region Shape
            // kshape comes from the Eq 6.15 result and is shown with two decimals, so 1.2345
            // becomes 1.23.
            ShapeTextBlock.SubscriptText = $"k_{{Shape}} = {model.Eq6_15_KShape.kShape.ToString("n2")}";
            #endregion

            # region K2
            // k2 is read only from the rectangular-section stress equation; for any other stress
            // equation type K2TextBlock keeps its XAML defaults.
            if (model.Eq_Tau_tor_d is Eq_Tau_torD_RectangularTimberSection rectangularSection)
            {
                K2TextBlock.SubscriptText = $"k_{{2}} = {rectangularSection.k2.ToString("n2")}";
            }
            #endregion

            // Tooltips 
            TauImage.ToolTip = model.Eq_Tau_tor_d.GetToolTipText();

            var fT0dToolTipText = model.Eq2_17_DesignResistance.GetToolTip("f_{vk}");
            ResistanceImage.ToolTip = fT0dToolTipText; ;

            // Three lines list τtor,d, kshape and fvd. Here kshape is read from the utilization
            // equation rather than from Eq6_15_KShape, and it uses the same two-decimal format as
            // the text block above.
            var utilizationToolTipText = new SimpleToolTip(model.Eq6_14_TorsionUtilization.Equation, variableValues: $"τ_{{tor,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq6_14_TorsionUtilization.tau_tor_d)}" + "\n" + 
                $"k_{{shape}} = {model.Eq6_14_TorsionUtilization.kShape.ToString("n2")}" + "\n" +
                $"f_{{vd}} = {UnitService.StressConverter.GetDisplayString(model.Eq6_14_TorsionUtilization.fvd)}");
            UtilizationImage.ToolTip = utilizationToolTipText;
        }
    }



}

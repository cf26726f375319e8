/*
 * Fills an equation panel for a Section6_3_3 check from its model and a load combination. The
 * constructor turns each equation of the model into a LaTeX string with results, formatted through
 * a unit converter, and renders it to an image with EquationImageFactory. Other values appear as
 * subscript text, and tooltips are attached at the end. Stress, utilization and moment values use
 * the shared UnitService converters, while the lambda equation uses a static converter owned by
 * this class.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UIAddon;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;
using BelveZa.Library.Models;
using System.Windows;
using System.Windows.Controls;
using EvmeLia.Migradoc.Library.Factories;
using GarveZa.Library.Units;
using GarveZa.Library;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS
{
    public partial class LTBEquationUC : UserControl
    {
        /// <summary>
        /// Static, so every instance of this control shares it. The quantity is a plain Number with
        /// unit 1, shown with at most 3 decimals and at least 4 significant figures.
        /// </summary>
        private static IUnitConverter<Number> _lambdaConverter = new UnitConverter<Number>()
        {
            SelectedUnit = new UnitSettings<Number>()
            {
                DefaultUnit = (Number)1,
                MaximumNumbersOfDecimals = 3,
                MinimumSignificantFigures = 4
            }
        };

        public LTBEquationUC(Section6_3_3 model, LoadCombination loadCombination)
        {
            // Creates the named XAML elements, so it must run before any of them is assigned
            // below, or they would still be null.
            InitializeComponent();

            Title.Text = model.Description;
            // The location text is built from the load combination, with positions passed through
            // the x-axis converter and moments through the bending moment converter.
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, 
                UnitService.XAxesConverter, UnitService.BendingMomentConverter);

            var sigmaMYdLatexString = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            // Every image in this control is rendered with the same second argument, 15, so they
            // stay consistent with each other.
            SigmaMYdImage.Source = EquationImageFactory.GetEquationsAsImage(sigmaMYdLatexString, 15);

            var fmydLatexString = model.Eq2_17_DesignResistance.GetEquationLatexStringWithResults(UnitService.StressConverter);
            ResistanceImage.Source = EquationImageFactory.GetEquationsAsImage(fmydLatexString, 15);

            var eq661LatexString = model.Eq6_33_LTBUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(eq661LatexString, 15);

            // Mcr has no equation object here, so it is shown as text with units and trimmed
            // zeros, and with null reference values and culture.
            McrImage.SubscriptText = "M_{y,crit} = " + UnitService.BendingMomentConverter.GetDisplayString(model.Mcr,
                showUnits: true, referenceValues: null, trimZeros: true, culture: null);

            var sigmaMcritLatexString = model.Eq6_31_Sigma_M_Crit.GetEquationLatexStringWithResults(UnitService.StressConverter);
            SigmaMCritImage.Source = EquationImageFactory.GetEquationsAsImage(sigmaMcritLatexString, 15);

            // Uses the class's own Number converter instead of a UnitService one, since this
            // result is a plain Number.
            var lambdaMLatexString = model.Eq6_30_Lambda_Rel_M.GetEquationLatexStringWithResults(_lambdaConverter);
            LambdaImage.Source = EquationImageFactory.GetEquationsAsImage(lambdaMLatexString, 15);

            // "N3" rounds to three decimals with the current culture's number format, so 0.87349
            // displays as 0.873.
            KCritImage.SubscriptText = "k_{crit} = " + model.Eq6_34_Kcrit.kCrit.ToString("N3");
            KModTextBlock.SubscriptText = model.Eq_kMod.GetkModString();

            SigmaMYdImage.ToolTip = model.Eq_SigmaMyd.GetToolTipText("y");
            ResistanceImage.ToolTip = model.Eq2_17_DesignResistance.GetToolTip("f_{mk}");
            // This tooltip is assembled inline from the utilization equation's own inputs, with
            // one value per line and stresses formatted by the stress converter.
            UtilizationImage.ToolTip = new UserControls.Equations.Tooltips.SimpleToolTip(
                model.Eq6_33_LTBUtilization.Equation,
                $"σ_{{m,y,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq6_33_LTBUtilization.sigma_md)}" +
                $"\nk_{{crit}} = {model.Eq6_33_LTBUtilization.kCrit.ToString("N3")}" +
                $"\nf_{{m,y,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq6_33_LTBUtilization.fmd)}");
            SigmaMCritImage.ToolTip = model.Eq6_31_Sigma_M_Crit.GetToolTipText();
            LambdaImage.ToolTip = model.Eq6_30_Lambda_Rel_M.GetToolTipText();
        }
    }
}

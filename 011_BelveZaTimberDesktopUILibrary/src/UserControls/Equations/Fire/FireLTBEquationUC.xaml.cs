/*
 * Builds a WPF panel that shows a fire-situation lateral-torsional buckling check. The constructor
 * renders LaTeX images for the bending stress, the utilization, the critical bending stress and
 * the relative slenderness. It also writes the critical moment and kcrit as subscript text, then
 * attaches tooltips. Slenderness is dimensionless, so it uses a private number converter, while
 * the other values use the shared UnitService converters.
 */
using System.Windows.Controls;
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.LTB;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;
using EvmeLia.Migradoc.Library.Factories;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Fire;

public partial class FireLTBEquationUC : UserControl
{
    public FireLTBEquationUC(Section6_3_3_LTB_Fire model, LoadCombination loadCombination)
    {
        this.InitializeComponent();
        Title.Text = model.Description;
        // Location text uses the x-axis and bending-moment converters, because this check is
        // driven by the major-axis moment.
        LocationTextBlock.SubscriptText = SectionalForceLocationStringExtensions.GetSectionalForceLocationString(model, loadCombination, UnitService.XAxesConverter, UnitService.BendingMomentConverter);

        var sigmaMString = ((Eq_SigmaMEd)model.Eq_SigmaMyd).GetEquationLatexStringWithResults(UnitService.StressConverter);
        SigmaMYdImage.Source = EquationImageFactory.GetEquationsAsImage(sigmaMString);

        var utilizationString = ((Eq_UtilizationBase)model.Eq6_33_LTBUtilization).GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
        UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(utilizationString);

        // The critical moment is shown as formatted text rather than a rendered equation.
        McrImage.SubscriptText = "M_{y,crit} = " + UnitService.BendingMomentConverter.GetDisplayString(model.Mcr);


        var sigmaMcritString = model.Eq6_31_Sigma_M_Crit.GetEquationLatexStringWithResults(UnitService.StressConverter);
        SigmaMCritImage.Source = EquationImageFactory.GetEquationsAsImage(sigmaMcritString);
        // Relative slenderness has no physical unit, so it uses _lambdaConverter instead of a
        // UnitService converter.
        var lambdaMString = model.Eq6_30_Lambda_Rel_M.GetEquationLatexStringWithResults(_lambdaConverter);
        LambdaImage.Source = EquationImageFactory.GetEquationsAsImage(lambdaMString);
        // "N3" shows kcrit with three decimals, for example 0.8567 displays as "0.857".
        KCritImage.SubscriptText = "k_{crit} = " + model.Eq6_34_Kcrit.kCrit.ToString("N3");

        SigmaMYdImage.ToolTip = model.Eq_SigmaMyd.GetToolTipText("y");
        // The utilization tooltip lists the bending stress, kcrit and the fire bending strength on
        // separate lines, taken from the utilization equation itself.
        UtilizationImage.ToolTip = new SimpleToolTip(model.Eq6_33_LTBUtilization.Equation, "σ_{m,y,d} = " + UnitService.StressConverter.GetDisplayString(model.Eq6_33_LTBUtilization.sigma_md)
                                                                                                 + "\nk_{crit} = " + model.Eq6_33_LTBUtilization.kCrit.ToString("N3")
                                                                                                 + "\nf_{md,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.Eq6_33_LTBUtilization.fmd));
        SigmaMCritImage.ToolTip = model.Eq6_31_Sigma_M_Crit.GetToolTipText();
        // The slenderness tooltip uses the fire-specific text variant, unlike the other tooltips
        // in this control.
        LambdaImage.ToolTip = model.Eq6_30_Lambda_Rel_M.GetToolTipTextFire();

    }

    /// <summary>
    /// A static instance is shared by every FireLTBEquationUC and built once per type. It formats
    /// plain numbers with at most three decimals and a minimum of four significant figures.
    /// </summary>
    private static IUnitConverter<Number> _lambdaConverter = new UnitConverter<Number>()
    {
        SelectedUnit = new UnitSettings<Number>()
        {
            DefaultUnit = Number.Decimals,
            MaximumNumbersOfDecimals = 3,
            MinimumSignificantFigures = 4
        }
    };
}

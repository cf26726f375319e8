/*
 * Builds a ULS result panel for a section under biaxial bending and axial force. Each constructor
 * fills the title and load location and renders the utilization equation as an image. It then has
 * the model's section calculator draw the neutral-axis, strain and stress images at a shared size
 * of 250, and finally fills the resisting-moment, neutral-axis depth and angle texts. One
 * constructor takes the fire-damaged variant and draws its charred section; the other draws the
 * plain section and can add a minimum-capacity note. InitializeComponent must run first, because
 * every later step writes to named XAML elements.
 */
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.DesktopUI.Library.UIAddon;
using BelveZa.Concrete.DesktopUI.Library.Services;
using EvmeLia.Migradoc.Library.Factories;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using BelveZa.Library.Models;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.ULS;
/// <summary>
/// Interaction logic for BiaxialBendingAndAxialForceEquationUC.xaml
/// </summary>
public partial class BiaxialBendingAndAxialForceEquationUC : UserControl
{
    private readonly DrawingServices _drawingServices = new DrawingServices();
    /// <summary>
    /// This model can be passed to the helpers typed for BiaxialBendingAndAxialForce only because
    /// it derives from that type. Its neutral-axis image is drawn over the original section
    /// together with the damaged-zones calculator, and no minimum-capacity text is set here.
    /// </summary>
    public BiaxialBendingAndAxialForceEquationUC(FigureB_2_BiaxialBendingAndAxialForce model, LoadCombination LoadCombination)
    {
        InitializeComponent();
        SetTitle(model, LoadCombination);
        SetUtilization(model);
        double size = 250;
        model.ConcreteSectionCalculator.SetCharredNeutralToImage(model.BeamSectionOriginal.ConcreteSection, model.DamagedZonesCalculator, NeutralAxisImage, size);
        model.ConcreteSectionCalculator.SetStrainToImage(StrainAxisImage, size);
        model.ConcreteSectionCalculator.SetEpsilonCText(EpsilonCText);
        model.ConcreteSectionCalculator.SetStressToImage(StressAxisImage, size);
        SetTexter(model);
    }
    public BiaxialBendingAndAxialForceEquationUC(BiaxialBendingAndAxialForce model, LoadCombination LoadCombination)
    {
        InitializeComponent();
        SetTitle(model, LoadCombination);
        SetUtilization(model);
        double size = 250;
        model.ConcreteSectionCalculator.SetNeutralAxisToImage(model.ConcreteSection, NeutralAxisImage, size);
        model.ConcreteSectionCalculator.SetStrainToImage(StrainAxisImage, size);
        model.ConcreteSectionCalculator.SetEpsilonCText(EpsilonCText);
        model.ConcreteSectionCalculator.SetStressToImage(StressAxisImage, size);
        SetTexter(model);

        // A null, empty or whitespace string leaves the minimum-capacity block untouched.
        if (!string.IsNullOrWhiteSpace(model.MinimumCapacityString))
        {
            MinimumCapacityTextBlock.SubscriptText = model.MinimumCapacityString;
            MinimumCapacityTextBlock.Visibility = System.Windows.Visibility.Visible;
        }

    }
    private void SetTitle(BiaxialBendingAndAxialForce model, LoadCombination LoadCombination)
    {
        Title.Text = model.Description;
        LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(LoadCombination,
            UnitService.XAxesConverter,
            UnitService.ForceConverter,
            UnitService.BendingMomentConverter);
    }
    private void SetUtilization(BiaxialBendingAndAxialForce model)
    {
        // The LaTeX string carries the computed values formatted by the utilization converter; the
        // tooltip then adds MEd and MRd in bending-moment units.
        string equationString = model.Eq_BendingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);

        UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(equationString);

        UtilizationImage.ToolTip = new TextBlockWithSubscript
        {
            SubscriptText =
                $"M_{{Ed}}={UnitService.BendingMomentConverter.GetDisplayString(model.MEd)}" +
                $"\nM_{{Rd}}={UnitService.BendingMomentConverter.GetDisplayString(model.MRd)}",
        };

    }
    private void SetTexter(BiaxialBendingAndAxialForce model)
    {
        var calc = model.ConcreteSectionCalculator;
        MRdText.SubscriptText = $"M_{{Rd}}={UnitService.BendingMomentConverter.GetDisplayString(model.MRd)}";

        // For the two sign-specific bending types, the resulting-moment equation image and its
        // tooltip are never set.
        if (model is not Section6_1_NegMyBending and not Section6_1_PosMyBending)
        {
            string equationString = model.ResultingMomentEquation.GetEquationLatexStringWithResults(UnitService.BendingMomentConverter);

            MEdImage.Source = EquationImageFactory.GetEquationsAsImage(equationString);

            MEdImage.ToolTip = model.ResultingMomentEquation.GetResultingMomentEquationToolTip();
        }

        NeutralText.SubscriptText = $"x={UnitService.GeometryConverter.GetDisplayString(calc.GetNeutralAxisDepth())}";

        // Rounding to two decimals serves only the hide check below, because the text itself uses
        // N0. So 0.004 rounds to 0 and is hidden, while 0.4 passes the check and shows as "0°".
        var angle = Math.Round(calc.GetNeutralAxisAngleInDegrees(), 2);

        if (angle != 0 && angle != 180 && angle != -180)
        {
            NeutralAnglesText.SubscriptText = $"Neutral axis angle={angle:N0}°";
        }
    }
}

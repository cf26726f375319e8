/*
 * Builds the result view for a biaxial bending check with axial force, either for a
 * normal-temperature model or for the FigureB_2 fire model. Each constructor does the same steps
 * in order: it fills the title and location, renders the Eq. 5.39 utilisation, and draws six
 * 250-unit images (neutral axis, strain and stress) from the model's two calculators for pure My
 * and pure Mz. It then writes the resistance texts. The FigureB_2 model is accepted wherever
 * BiaxialBendingAndAxialForce_5_8_9 is expected, so both constructors share the private setters.
 * All numbers pass through the unit converters of UnitService.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions.Concrete;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UIAddon;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.ULS;

/// <summary>
/// Interaction logic for BiaxialBendingAndAxialForce5_8_9EquationUC.xaml
/// </summary>
public partial class BiaxialBendingAndAxialForce5_8_9EquationUC
{
    /// <summary>
    /// Read only by SetCharredNeutral.
    /// </summary>
    private readonly DrawingServices _drawingServices = new();

    /// <summary>
    /// Fills nothing beyond the XAML, so every text and image keeps its markup default.
    /// </summary>
    public BiaxialBendingAndAxialForce5_8_9EquationUC()
    {
        InitializeComponent();
    }

    public BiaxialBendingAndAxialForce5_8_9EquationUC(FigureB_2_BiaxialBendingAndAxialForce_5_8_9 model, LoadCombination LoadCombination)
    {
        InitializeComponent();

        SetTitle(model, LoadCombination);
        SetUtilization(model);

        double imageSize = 250;
        // The fire variant draws the neutral axis over the original concrete section together with
        // the damaged-zone calculator, so charred zones appear in the My and Mz images.
        model.ConcreteSectionCalculatorPureMy.SetCharredNeutralToImage(model.BeamSectionOriginal.ConcreteSection, model.DamagedZonesCalculator,
            NeutralAxisImageMy, imageSize);
        model.ConcreteSectionCalculatorPureMz.SetCharredNeutralToImage(model.BeamSectionOriginal.ConcreteSection, model.DamagedZonesCalculator,
            NeutralAxisImageMz, imageSize);
        model.ConcreteSectionCalculatorPureMy.SetStrainToImage(StrainAxisImageMy, imageSize);
        model.ConcreteSectionCalculatorPureMz.SetStrainToImage(StrainAxisImageMz, imageSize);
        model.ConcreteSectionCalculatorPureMy.SetStressToImage(StressAxisImageMy, imageSize);
        model.ConcreteSectionCalculatorPureMz.SetStressToImage(StressAxisImageMz, imageSize);

        SetTexter(model);
    }

    public BiaxialBendingAndAxialForce5_8_9EquationUC(BiaxialBendingAndAxialForce_5_8_9 model, LoadCombination LoadCombination)
    {
        InitializeComponent();

        SetTitle(model, LoadCombination);
        SetUtilization(model);

        double imageSize = 250;
        // The normal variant draws the neutral axis over the model's own concrete section, with no
        // damaged zones.
        model.ConcreteSectionCalculatorPureMy.SetNeutralAxisToImage(model.ConcreteSection, NeutralAxisImageMy, imageSize);
        model.ConcreteSectionCalculatorPureMz.SetNeutralAxisToImage(model.ConcreteSection, NeutralAxisImageMz, imageSize);
        model.ConcreteSectionCalculatorPureMy.SetStrainToImage(StrainAxisImageMy, imageSize);
        model.ConcreteSectionCalculatorPureMz.SetStrainToImage(StrainAxisImageMz, imageSize);
        model.ConcreteSectionCalculatorPureMy.SetStressToImage(StressAxisImageMy, imageSize);
        model.ConcreteSectionCalculatorPureMz.SetStressToImage(StressAxisImageMz, imageSize);

        SetTexter(model);

        // The minimum-capacity line appears only when the model supplies non-blank text. The fire
        // constructor never sets it, so there it keeps its XAML visibility.
        if (!string.IsNullOrWhiteSpace(model.MinimumCapacityString))
        {
            MinimumCapacityTextBlock.SubscriptText = model.MinimumCapacityString;
            MinimumCapacityTextBlock.Visibility = Visibility.Visible;
        }
    }

    private void SetTitle(BiaxialBendingAndAxialForce_5_8_9 model,LoadCombination LoadCombination)
    {
        Title.Text = model.Description;
        // The location text depends on the load combination and uses the axis, force and
        // bending-moment converters.
        LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(LoadCombination, UnitService.XAxesConverter,
            UnitService.ForceConverter, UnitService.BendingMomentConverter);
    }

    private void SetUtilization(BiaxialBendingAndAxialForce_5_8_9 model)
    {
        var utilizationString = model.Eq_5_39CombinedBendingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);

        UtilizationImage.Source =
            EquationImageFactory.GetEquationsAsImage(utilizationString, 15, "Segoe UI");
        // The tooltip lists design moments and resistances about both axes, plus a to two
        // decimals, so the user can check the utilisation image by hand.
        UtilizationImage.ToolTip = new TextBlockWithSubscript()
        {
            SubscriptText = $"M_{{y,Ed}}={UnitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd)}" +
                            $"\nM_{{y,Rd}}={UnitService.BendingMomentConverter.GetDisplayString(model.MyRd)}" +
                            $"\nM_{{z,Ed}}={UnitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd)}" +
                            $"\nM_{{z,Rd}}={UnitService.BendingMomentConverter.GetDisplayString(model.MzRd)}" +
                            $"\na={model.a:N2}"
        };
    }

    /// <summary>
    /// Derives the compressed block depth from the neutral axis depth times lambda. Lambda comes
    /// from a rectangular stress block, or is 1 for any other stress-strain relation. For example,
    /// depth 100 with lambda 0.8 draws a block of 80. The drawing goes to an off-screen canvas, is
    /// rendered to a bitmap, and always replaces NeutralAxisImageMy.
    /// </summary>
    private void SetCharredNeutral(FigureB_2_BiaxialBendingAndAxialForce model, double imageSize)
    {
        var ConcreteSectionCalculator = model.ConcreteSectionCalculator;

        var lambda = 1d;
        if (ConcreteSectionCalculator.StressStrainRelations is RectangularStressBlockStressStrainRelations temp)
            lambda = temp.Lambda;

        var damagedZoneCalculator = model.DamagedZonesCalculator;
        var concreteSection = model.BeamSectionOriginal.ConcreteSection;

        var canvas = new Canvas()
        {
            Height = imageSize,
            Width = imageSize,
        };
        // The canvas is never placed in a visual tree, so its actual size is set here before
        // anything is drawn on it.
        CanvasExtension.UpdateCanvasActualSize(canvas);

        _drawingServices.GetCharredDrawing(canvas, concreteSection, false, ConcreteSectionCalculator.GetNeutralAxisDepth(),
            ConcreteSectionCalculator.GetNeutralAxisDepth() * lambda, ConcreteSectionCalculator.GetNeutralAxisAngleInDegrees(), damagedZoneCalculator,
            ConcreteSectionCalculator.GetReinforcementContribution());

        NeutralAxisImageMy.Source = canvas.GetRenderTargetBitmap();
    }

    private void SetTexter(BiaxialBendingAndAxialForce_5_8_9 model)
    {
        MyRdText.SubscriptText = $"M_{{y,Rd}}={UnitService.BendingMomentConverter.GetDisplayString(model.MyRd)}";
        MzRdText.SubscriptText = $"M_{{z,Rd}}={UnitService.BendingMomentConverter.GetDisplayString(model.MzRd)}";
        NRdText.SubscriptText = $"N_{{Rd}}={UnitService.ForceConverter.GetDisplayString(model.NRd)}";
        aText.SubscriptText = $"a={model.a:N2}";
    }

    /// <summary>
    /// Builds one line per reinforcement stress, "σ_s(depth) = stress", sorted by depth, with
    /// newlines only between lines. Empty input gives an empty string.
    /// </summary>
    private string GetSigmaSToolTipText(
        IEnumerable<(double depth, double stress)> stress)
    {
        // Duplicates are removed by displayed depth: of two depths that format to the same value,
        // only the first in input order is kept.
        var filteredList = stress
            .DistinctBy(x => UnitService.GeometryConverter.GetDisplayDouble(x.depth)).OrderBy(item => item.depth).ToList();

        var toolTip = new StringBuilder();
        for (int i = 0; i < filteredList.Count; i++)
        {
            toolTip.Append(
                $"𝜎_{{s}}({UnitService.GeometryConverter.GetDisplayString(filteredList[i].depth)}) = {UnitService.StressConverter.GetDisplayString(filteredList[i].stress)}");

            if (i < filteredList.Count - 1)
                toolTip.Append("\n");
        }

        return toolTip.ToString();
    }
}

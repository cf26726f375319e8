/*
 * Converts a calculation-side concrete section into the matching UI view model.
 * GetIConcreteViewModel picks a private builder by runtime type (rectangular, circular or
 * T-shape). Each builder reads the section's stirrups, longitudinal bars, cover, dimensions and
 * material dg, then passes them to the view model's constructor. Longitudinal bars are grouped by
 * zPosition, and each group becomes one layer whose distance is Height / 2 - |z|, the depth from
 * the outer face on that bar's side. The only shared state is the fixed design code field, which
 * the rectangular and T-shape builders pass on.
 */
using BelveZa.Concrete.DesktopUI.Library.Enums;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.DesktopUI.Library.Models;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using System.Collections.ObjectModel;
using System.Windows;

namespace BelveZa.Concrete.DesktopUI.Library.Adapters;
/// <summary>
/// Adapter for converting concrete cross-sections into their view models.
/// </summary>
public static class IConcreteViewModelAdapter
{
    /// <summary>
    /// Both the rectangular and the T-shape view models receive this code as their rebar selection
    /// design code; the circular view model is built without one.
    /// </summary>
    private static readonly BelveZa.Concrete.Library.Enums.DesignCode FixedLayerPositionsDesignCode = BelveZa.Concrete.Library.Enums.DesignCode.EuroCode;

    /// <summary>
    /// Convert IConcreteSection to IConcreteViewModel, we always work with UI as Reinforcement layers, in calculations, we get the right values.
    /// </summary>
    public static IConcreteViewModel GetIConcreteViewModel(IConcreteSection section)
    {
        // Checks run in this order, and any other section type falls through to the
        // ArgumentException. A null section also matches no pattern and ends there.
        if (section is RectangularConcreteSection rectangular)
            return GetConcreteViewModel(rectangular);
        if (section is CircularConcreteSection circular)
            return GetConcreteViewModel(circular);
        if (section is TShapeConcreteSection tShape)
            return GetConcreteViewModel(tShape);

        throw new ArgumentException("Unsupported IConcreteSection type");
    }

    /// <summary>
    /// Convert RectangularConcreteSection to RectangularConcreteViewModel
    /// </summary>
    private static RectangularConcreteViewModel GetConcreteViewModel(RectangularConcreteSection rectangular)
    {
        RectangularShearReinforcement stirrups = rectangular.ShearReinforcements.FirstOrDefault();

        string stirrupsMaterial = stirrups.GetStirrupsMaterialCanvasName();
        // When there are no stirrups, the view model gets a 0.008 size and a 0.2 spacing.
        double stirrupsSize = stirrups != null ? stirrups.GetStirrupsSize() : 0.008;
        double stirrupsSpacing = stirrups != null ? stirrups.GetStirrupsSpacing() : 0.2;
        //Comment: There can only be one rebar material used for longitudinal reinforcement
        string longitudinalMaterial = rectangular.LongitudinalReinforcements.FirstOrDefault().GetLongitudinalMaterialCanvasName();

        // The number of stirrup entries is used directly as the enum value, so a section with two
        // entries becomes (StirrupsType)2.
        StirrupsType stirrupsType = (StirrupsType)rectangular.ShearReinforcements.Count;

        double height = rectangular.Height;
        double width = rectangular.Width;
        ConcreteCoverModel concreteCover = rectangular.ConcreteCover;
        double stirrupsSize1 = stirrupsSize;
        double stirrupsSpacing1 = stirrupsSpacing;
        // Bars with z > 0 go to the top list and z < 0 to the bottom list, so bars lying exactly
        // at z = 0 appear in neither.
        var topReinforcement = GetRectangleTopLongitudinalReinforcementViewModels(rectangular, rectangular.LongitudinalReinforcements);
        var bottomReinforcement = GetRectangleBottomLongitudinalReinforcementViewModels(rectangular, rectangular.LongitudinalReinforcements);
        StirrupsType stirrupsType1 = stirrupsType;
        string? stirrupsMaterial1 = stirrupsMaterial;
        double concreteDesignStrength = rectangular.Material.dg;
        string longitudinalMaterial1 = longitudinalMaterial;
        var rebarSelectionDesignCode = FixedLayerPositionsDesignCode;
        // Standard and steel class come only from the first stirrup's material; without it they
        // fall back to the enum default and Unknown.
        var standard = stirrups?.Material?.Standard ?? default(ReinforcementStandard);
        ReinforcementStandard standard1 = standard;
        var selectedReinforcingSteelClass = stirrups?.Material?.Class ?? BelveZa.Concrete.Library.Enums.ReinforcingSteelClass.Unknown;
        ReinforcingSteelClass selectedReinforcingSteelClass1 = selectedReinforcingSteelClass;

        // Arguments are positional, so their order must match the RectangularConcreteViewModel
        // constructor exactly.
        return new RectangularConcreteViewModel(height, width, concreteCover, stirrupsSize1, stirrupsSpacing1, topReinforcement, bottomReinforcement, stirrupsType1, stirrupsMaterial1, concreteDesignStrength, longitudinalMaterial1, rebarSelectionDesignCode, standard1, selectedReinforcingSteelClass1);

    }

    /// <summary>
    /// Convert CircularConcreteSection to CircularConcreteViewModel
    /// </summary>
    private static CircularConcreteViewModel GetConcreteViewModel(CircularConcreteSection section)
    {
        // The material names stay empty strings when the section has no stirrup or no longitudinal
        // bars.
        string material = "";
        if (section.ShearReinforcement is not null)
        {
            material = section.ShearReinforcement.GetStirrupsMaterialCanvasName();
        }
        string longitudinalMaterial = "";
        double size = 0;
        if (section.LongitudinalReinforcements.Any())
        {
            longitudinalMaterial = section.LongitudinalReinforcements.First().GetLongitudinalMaterialCanvasName();
            // Only the first bar's diameter is read, and all bars are shown as one
            // ReinforcementViewModel with their total count, a distance of 0 and the flag set to
            // true.
            size = section.LongitudinalReinforcements.First().Rebar.NominelDiameter;
        }

        // Without shear reinforcement, the stirrup diameter falls back to 0.008, the spacing to
        // 0.2, and the use-stirrups flag is false.
        return new CircularConcreteViewModel(section.Diameter, section.ConcreteCover, section.ShearReinforcement?.Rebar.NominelDiameter ?? 0.008, section.ShearReinforcement?.Spacing ?? .2, section.ShearReinforcement is not null, new ReinforcementViewModel(section.LongitudinalReinforcements.Count, size, 0, true), material, section.Material.dg, longitudinalMaterial);
    }

    /// <summary>
    /// Builds the T-shape view model from two sources: up to two flange layers taken from mesh
    /// bars, and one directional entry for each zPosition group of other bars. Both come from the
    /// same bar list.
    /// </summary>
    private static TShapeConcreteViewModel GetConcreteViewModel(TShapeConcreteSection section)
    {
        RectangularShearReinforcement stirrup = section.ShearReinforcements.FirstOrDefault();

        string stirrupsMaterial = stirrup.GetStirrupsMaterialCanvasName();
        double stirrupsSize = stirrup != null ? stirrup.GetStirrupsSize() : 0.008;
        double stirrupsSpacing = stirrup != null ? stirrup.GetStirrupsSpacing() : 0.2;

        bool isShearReinforced = section.IsShearReinforced();
        var flangeGroup = GetTShapeFlangeLongitudinalReinforcementViewModels(section, section.LongitudinalReinforcements);
        // Only the first two flange groups become layer1 and layer2, so any further mesh layers
        // are dropped. layer1 is null when no RebarInNet bar exists.
        var layer1 = flangeGroup.FirstOrDefault();
        var layer2 = flangeGroup.Skip(1).FirstOrDefault();
        // The second layer's distance is recomputed as flange thickness minus its face distance.
        // For example, a 0.2 flange with c = 0.04 gives 0.16.
        if (layer2 is not null) layer2.c = section.ThicknessFlange - layer2.c;

        string longitudinalMaterial = "";
        if (section.LongitudinalReinforcements.Any())
        {
            longitudinalMaterial = section.LongitudinalReinforcements.First().GetLongitudinalMaterialCanvasName();
        }

        double widthFlange = section.WidthFlange;
        double widthWeb = section.WidthWeb;
        double thicknessFlange = section.ThicknessFlange;
        double height = section.Height;
        double concreteCover = section.ConcreteCover;
        double stirrupsSize1 = stirrupsSize;
        double stirrupsSpacing1 = stirrupsSpacing;
        bool isShearReinforced1 = isShearReinforced;
        ReinforcementLayerViewModel layer11 = layer1;
        ReinforcementLayerViewModel? layer21 = layer2;
        // A group is included here if it has any non-mesh bar, so a group mixing mesh and plain
        // bars shows up both here and in the flange layers.
        var iReinforcementViewModels = GetTShapeDirectionalLongitudinalReinforcementViewModels(section, section.LongitudinalReinforcements);
        double concreteDesignStrength = section.Material.dg;
        string stirrupsMaterial1 = stirrupsMaterial;
        string longitudinalMaterial1 = longitudinalMaterial;
        var rebarSelectionDesignCode = FixedLayerPositionsDesignCode;
        var standard = stirrup?.Material?.Standard ?? default(ReinforcementStandard);
        ReinforcementStandard standard1 = standard;
        var selectedReinforcingSteelClass = stirrup?.Material?.Class ?? BelveZa.Concrete.Library.Enums.ReinforcingSteelClass.Unknown;
        ReinforcingSteelClass selectedReinforcingSteelClass1 = selectedReinforcingSteelClass;

        return new TShapeConcreteViewModel(
            widthFlange: widthFlange, widthWeb: widthWeb, thicknessFlange: thicknessFlange, height: height,
            cover: concreteCover, stirrupSize: stirrupsSize1, stirrupSpacing: stirrupsSpacing1,
            useStirrups: isShearReinforced1, reinforcement1: layer11, reinforcement2: layer21,
            reinforcementBottomList: iReinforcementViewModels, dg: concreteDesignStrength,
            stirrupName: stirrupsMaterial1, longitudinalReinforcementName: longitudinalMaterial1,
            designCode: rebarSelectionDesignCode, stirrupStandard: standard1, stirrupSteelClass: selectedReinforcingSteelClass1);

    }

    /// <summary>
    /// Grouping uses exact double equality on zPosition, so bars whose heights differ only by
    /// rounding form separate layers. Each layer takes its diameter from the first bar in its
    /// group.
    /// </summary>
    private static ObservableCollection<ReinforcementViewModel> GetRectangleTopLongitudinalReinforcementViewModels(RectangularConcreteSection section, List<LongitudinalReinforcement> longitudinalReinforcements)
    {
        ObservableCollection<ReinforcementViewModel> result = new ObservableCollection<ReinforcementViewModel>();

        foreach (var group in longitudinalReinforcements.GroupBy(item => item.zPosition))
        {
            if (group.Key > 0)
            {
                // With Height 0.5 and a group at z = 0.2, the distance is 0.25 - 0.2 = 0.05.
                result.Add(new ReinforcementViewModel(group.Count(), group.First().Rebar.NominelDiameter, section.Height / 2 - Math.Abs(group.Key), false));
            }
        }

        return result;
    }

    /// <summary>
    /// Mirrors the top builder but keeps only groups with negative zPosition. Because the distance
    /// uses |z|, bottom layers are also measured from their own face.
    /// </summary>
    private static ObservableCollection<ReinforcementViewModel> GetRectangleBottomLongitudinalReinforcementViewModels(RectangularConcreteSection section, List<LongitudinalReinforcement> longitudinalReinforcements)
    {
        ObservableCollection<ReinforcementViewModel> result = new ObservableCollection<ReinforcementViewModel>();

        foreach (var group in longitudinalReinforcements.GroupBy(item => item.zPosition))
        {
            if (group.Key < 0)
            {
                result.Add(new ReinforcementViewModel(group.Count(), group.First().Rebar.NominelDiameter, section.Height / 2 - Math.Abs(group.Key), false));
            }
        }

        return result;
    }
    /// <summary>
    /// Builds one directional entry per zPosition group that contains at least one non-mesh bar.
    /// Each entry is tagged Bottom or Top by the sign of z.
    /// </summary>
    private static ObservableCollection<DirectionalReinforcementViewModel> GetTShapeDirectionalLongitudinalReinforcementViewModels(TShapeConcreteSection section, List<LongitudinalReinforcement> longitudinalReinforcements)
    {
        ObservableCollection<DirectionalReinforcementViewModel> result = new ObservableCollection<DirectionalReinforcementViewModel>();

        foreach (var group in longitudinalReinforcements.GroupBy(item => item.zPosition))
        {
            if (group.Any(item2 => item2.Rebar is not RebarInNet))
            {
                // A group at z = 0 takes the else branch and is tagged Top.
                if (group.Key < 0)
                    result.Add(new DirectionalReinforcementViewModel(group.Count(), group.First().Rebar.NominelDiameter, section.Height / 2 - Math.Abs(group.Key), false, VerticalAlignment.Bottom));
                else
                    result.Add(new DirectionalReinforcementViewModel(group.Count(), group.First().Rebar.NominelDiameter, section.Height / 2 - Math.Abs(group.Key), false, VerticalAlignment.Top));
            }
        }

        return result;
    }
    /// <summary>
    /// Builds one flange layer per zPosition group that contains any RebarInNet bar. The layers
    /// keep the order in which their groups first appear in the bar list.
    /// </summary>
    private static ObservableCollection<ReinforcementLayerViewModel> GetTShapeFlangeLongitudinalReinforcementViewModels(TShapeConcreteSection section, List<LongitudinalReinforcement> longitudinalReinforcements)
    {
        ObservableCollection<ReinforcementLayerViewModel> result = new ObservableCollection<ReinforcementLayerViewModel>();

        foreach (var group in longitudinalReinforcements.GroupBy(item => item.zPosition))
        {
            if (group.Any(item2 => item2.Rebar is RebarInNet))
            {
                // Spacing is the flange width divided by the number of bars at that height, so a
                // 1.2 flange with 6 bars gives 0.2.
                result.Add(new ReinforcementLayerViewModel(group.First().Rebar.NominelDiameter, section.WidthFlange / group.Count(), section.Height / 2 - Math.Abs(group.Key), false));
            }
        }

        return result;
    }


}

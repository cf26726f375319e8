/*
 * Turns a column view model into a ColumnConcreteSectionDrawer for a WPF Canvas. Adapt collects
 * three sets of draw models from the view model and the section services: bar circles, a stirrup
 * outline and text labels for the bar rows. Service coordinates are centred on the section, so bar
 * and stirrup models shift them by half the width (y) and half the height (z) before drawing. When
 * UseStirrups is off, a stirrup size of zero goes to the services and no stirrup model is
 * produced.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.Library.Models.Drawings;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.Adapters;

internal class ColumnConcreteViewModelAdapter : IConcreteSectionDrawingAdapter
{
    private ConcreteSectionServices _concreteSectionServices = new ConcreteSectionServices();
    private ShearReinforcementLayupService _shearReinforcementLayupService = new ShearReinforcementLayupService();

    public ColumnConcreteViewModelAdapter(ColumnConcreteViewModel viewModel)
    {
        Model = viewModel;
    }

    public ColumnConcreteViewModel Model { get; }

    /// <summary>
    /// Calls the private, parameterless GetRebarCrossSectionDrawModels, not the public overload.
    /// Height is passed to the drawer before Width.
    /// </summary>
    public ConcreteSectionDrawer Adapt(Canvas canvas)
    {
        var longsDrawModel = ConvertToLongitudinalRebarDescriptionDrawModel();

        var rebarCrossSectionDrawModels = GetRebarCrossSectionDrawModels();
        var stirrupsDrawModels = GetStirrupsDrawModel();

        return new ColumnConcreteSectionDrawer(canvas, Model.Height, Model.Width, rebarCrossSectionDrawModels, stirrupsDrawModels, longsDrawModel);
    }

    /// <summary>
    /// Public overload for bars supplied by the caller. y is shifted by half the width, while z is
    /// negated before half the height is added, so a bar at z = 100 in a 400-high section lands at
    /// −100 + 200 = 100.
    /// </summary>
    public IEnumerable<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModels(IEnumerable<LongitudinalReinforcement> longitudinals)
    {
        List<RebarCrossSectionDrawModel> rebarCrossSectionDrawModels = new List<RebarCrossSectionDrawModel>();

        var halfWidth = Model.Width / 2;
        var halfHeight = Model.Height / 2;

        foreach (var longitudinal in longitudinals)
        {
            rebarCrossSectionDrawModels.Add(
                new RebarCrossSectionDrawModel(
                    longitudinal.yPosition + halfWidth,
                    -longitudinal.zPosition + halfHeight,
                    longitudinal.Rebar.NominelDiameter
                    ));
        }
        return rebarCrossSectionDrawModels;
    }

    private IEnumerable<LongitudinalRebarDescriptionDrawModel> ConvertToLongitudinalRebarDescriptionDrawModel()
    {
        // Without stirrups, the bars are placed as if the stirrup had zero diameter.
        var stirrupSize = Model.UseStirrups ? Model.StirrupSize : 0;

        List<LongitudinalRebarDescriptionDrawModel> longitudinalRebarDescriptionDrawModels = new List<LongitudinalRebarDescriptionDrawModel>();

        var topLeftLongitudinalReinforcements = _concreteSectionServices.GetCornersLongitudinalReinforcementForColumnCrossSection(Model.Height, Model.Width, Model.Cover, stirrupSize, Model.ReinforcementCorners.Size);
        // The highest and lowest corner z values mark the top and bottom bar rows where the labels
        // go. These values are not shifted by half the height.
        var maxZCoord = topLeftLongitudinalReinforcements.Max(item => item.Item2);
        var minZCoord = topLeftLongitudinalReinforcements.Min(item => item.Item2);

        string topReinforcementString = "";
        // The corner count is halved because each of the two rows holds half the corner bars. With
        // n = 4, the label starts with 2.
        if (Model.ReinforcementCorners.Size > 0 && Model.ReinforcementCorners.n > 0)
            topReinforcementString = (Model.ReinforcementCorners.n / 2).ToString() + Model.LongitudinalReinforcementName + GeometryConverter.GetDisplayString(Model.ReinforcementCorners.Size, false);

        string sideReinforcementString = "";
        if (Model.ReinforcementTopBottom.Size > 0 && Model.ReinforcementTopBottom.n > 0)
            sideReinforcementString = Model.ReinforcementTopBottom.n.ToString() + Model.LongitudinalReinforcementName + GeometryConverter.GetDisplayString(Model.ReinforcementTopBottom.Size, false);

        string topString = topReinforcementString + " " + sideReinforcementString;
        // When top/bottom and corner bars share a size, the two parts merge into one count: 2
        // top/bottom bars plus 4 / 2 corners gives 4. This branch is also taken when both sizes
        // are zero.
        if(Model.ReinforcementTopBottom.Size == Model.ReinforcementCorners.Size)
            topString = (Model.ReinforcementTopBottom.n + Model.ReinforcementCorners.n / 2).ToString() + Model.LongitudinalReinforcementName + GeometryConverter.GetDisplayString(Model.ReinforcementTopBottom.Size, false);

        // The same label is added twice, once for the top row (max z) and once for the bottom row
        // (min z).
        longitudinalRebarDescriptionDrawModels.Add(new LongitudinalRebarDescriptionDrawModel(topString, maxZCoord));
        longitudinalRebarDescriptionDrawModels.Add(new LongitudinalRebarDescriptionDrawModel(topString, minZCoord));

        var sortLongitudinalReinforcements = _concreteSectionServices.GetSidesLongitudinalReinforcementForColumnCrossSection(Model.Height,Model.Width,Model.Cover, stirrupSize, Model.ReinforcementCorners.Size, Model.ReinforcementSides.n, Model.ReinforcementSides.Size);
        // The count in the side label is fixed at 2, whatever ReinforcementSides.n holds.
        var sideString = 2.ToString() + Model.LongitudinalReinforcementName + GeometryConverter.GetDisplayString(Model.ReinforcementSides.Size, false);
        // DistinctBy on z keeps one label per side level, even when the service returns several
        // bars at the same z.
        foreach (var item2 in sortLongitudinalReinforcements.DistinctBy(item2 => item2.Item2))
        {
            longitudinalRebarDescriptionDrawModels.Add(new LongitudinalRebarDescriptionDrawModel(sideString, item2.Item2));
        }

        return longitudinalRebarDescriptionDrawModels;
    }

    private List<RectangularStirrupsDrawModel> GetStirrupsDrawModel()
    {
        List<RectangularStirrupsDrawModel> rectangularStirrupsDrawModels = new List<RectangularStirrupsDrawModel>();
        // Without stirrups an empty list is returned, so the drawer gets no stirrup outline.
        if (!Model.UseStirrups)
            return rectangularStirrupsDrawModels;

        List<(Coordinate topLeftCorner, Coordinate bottomRightCorner)> layup = new List<(Coordinate topLeftCorner, Coordinate bottomRightCorner)>();
        // The collection expression wraps the service result as a single element, so the loop
        // below runs once. The empty list from the line above is discarded.
        layup = [_shearReinforcementLayupService.Get2LeggedShearReinforcementLayupRectangularConcreteSection(Model.Height, Model.Width, Model.Cover)];

        // The label reads stirrup name, displayed size, "/", displayed spacing.
        string stirrupsDescriptionString = Model.StirrupName + GeometryConverter.GetDisplayString(Model.StirrupSize,false) + "/" + GeometryConverter.GetDisplayString(Model.StirrupSpacing,false);
        foreach (var item in layup)
        {
            // Both corners shift by half the width and half the height, like the bars. The mandrel
            // diameter comes from the service for the stirrup size, standard and steel class.
            RectangularStirrupsDrawModel rectangularStirrupsDrawModel = new RectangularStirrupsDrawModel(
                item.topLeftCorner.y + Model.Width/2,
                item.bottomRightCorner.y + Model.Width / 2,
                item.topLeftCorner.z + Model.Height / 2,
                item.bottomRightCorner.z + Model.Height / 2,
                Model.StirrupSize,
                _concreteSectionServices.GetMendrelDiameter(Model.StirrupSize, Model.StirrupStandard, Model.StirrupSteelClass),
                stirrupsDescriptionString);
            rectangularStirrupsDrawModels.Add(rectangularStirrupsDrawModel);
        }
        return rectangularStirrupsDrawModels;
    }

    private List<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModels()
    {
        var stirrupSize = Model.UseStirrups ? Model.StirrupSize : 0;

        List<RebarCrossSectionDrawModel> rebarCrossSectionDrawModels = new List<RebarCrossSectionDrawModel>();
        var halfWidth = Model.Width / 2;
        var halfHeight = Model.Height / 2;
        // Groups are added in order: corners, then top/bottom, then sides. Each circle uses its
        // group's Size as diameter, and z is not negated here, unlike in the public overload.
        var longitudinalReinforcementsCorners = _concreteSectionServices.GetCornersLongitudinalReinforcementForColumnCrossSection(Model.Height, Model.Width, Model.Cover, stirrupSize, Model.ReinforcementCorners.Size);
        foreach (var item in longitudinalReinforcementsCorners)
            rebarCrossSectionDrawModels.Add(new RebarCrossSectionDrawModel(item.Item1 + halfWidth, item.Item2 + halfHeight, Model.ReinforcementCorners.Size));

        // The top/bottom and side queries receive the corner bar size as well as their own count
        // and size.
        var longitudinalReinforcementsTopBottom = _concreteSectionServices.GetTopBottomLongitudinalReinforcementForColumnCrossSection(Model.Height, Model.Width, Model.Cover, stirrupSize, Model.ReinforcementCorners.Size, Model.ReinforcementTopBottom.n, Model.ReinforcementTopBottom.Size);
        foreach (var item in longitudinalReinforcementsTopBottom)
            rebarCrossSectionDrawModels.Add(new RebarCrossSectionDrawModel(item.Item1 + halfWidth, item.Item2 + halfHeight, Model.ReinforcementTopBottom.Size));

        var longitudinalReinforcementsSides = _concreteSectionServices.GetSidesLongitudinalReinforcementForColumnCrossSection(Model.Height, Model.Width, Model.Cover, stirrupSize, Model.ReinforcementCorners.Size, Model.ReinforcementSides.n, Model.ReinforcementSides.Size);
        foreach (var item in longitudinalReinforcementsSides)
            rebarCrossSectionDrawModels.Add(new RebarCrossSectionDrawModel(item.Item1 + halfWidth, item.Item2 + halfHeight, Model.ReinforcementSides.Size));

        return rebarCrossSectionDrawModels;
    }
}

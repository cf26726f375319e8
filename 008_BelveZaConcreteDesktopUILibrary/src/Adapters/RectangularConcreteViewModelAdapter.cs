/*
 * Builds a RectangularConcreteSectionDrawer straight from the user's RectangularConcreteViewModel
 * input. ConcreteSectionServices turns each top and bottom reinforcement row (count n, Size,
 * distance c) into bar positions. Those centred y/z positions are then shifted by half the width
 * and height into drawing coordinates. Adapt gathers the bars, one label per row, and stirrup
 * outlines from ShearReinforcementLayupService. The four-legged layup also needs the horizontal
 * position of every bar, which GetAllYPositionLongitudinalRebars collects. Each call recomputes
 * everything from the current view model.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using BelveZa.Concrete.DesktopUI.Library.Enums;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.DesktopUI.Library.Models;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Drawings;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services;
using ZenraTor.WPF.Library.Services;
using GarveZa.Library;
using System;
using System.Collections.Generic;
using System.Linq;
using Coordinate = BelveZa.Concrete.Library.Models.Drawings.Coordinate;
using LongitudinalReinforcement = BelveZa.Concrete.Library.Models.Reinforcement.LongitudinalReinforcement;

namespace BelveZa.Concrete.DesktopUI.Library.Adapters;

internal class RectangularConcreteViewModelAdapter : IConcreteSectionDrawingAdapter
{
    /// <summary>
    /// Both services are created once per adapter and used by all the helpers below.
    /// </summary>
    private ConcreteSectionServices _concreteSectionServices = new ConcreteSectionServices();
    private ShearReinforcementLayupService _shearReinforcementLayupService = new ShearReinforcementLayupService();
    #region constructor
    public RectangularConcreteViewModelAdapter(RectangularConcreteViewModel viewModel)
    {
        Model = viewModel;
    }
    #endregion

    #region fields

    public RectangularConcreteViewModel Model
    {
        get;
    }
    #endregion

    #region methods
    /// <summary>
    /// Method
    /// 
    /// </summary>
    /// <param name="canvas"></param>
    /// <returns></returns>
    public ConcreteSectionDrawer Adapt(System.Windows.Controls.Canvas canvas)
    {
        // The drawer always gets the full width and height; this adapter has no net-slab or
        // charred handling.
        var rebarDescriptions = ConvertToLongitudinalRebarDescriptionDrawModel();
        var rebars = GetRebarCrossSectionDrawModels();
        var stirrups = GetStirrupsDrawModel();

        return new RectangularConcreteSectionDrawer(
            canvas, Model.Height, Model.Width,
            rebars, stirrups, rebarDescriptions);
    }

    /// <summary>
    /// Method
    /// 
    /// </summary>
    /// <param name="longitudinals"></param>
    /// <returns></returns>
    public IEnumerable<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModels(
        IEnumerable<LongitudinalReinforcement> longitudinals)
    {
        // Vertical position is -z + half height, so with Height 500 a bar at z 200 lands at y 50.
        // The drawn size is the rebar's NominelDiameter.
        List<RebarCrossSectionDrawModel> rebars = [];
        double xOffset = Model.Width / 2;
        double yOffset = Model.Height / 2;
        foreach (LongitudinalReinforcement longitudinalReinforcement in longitudinals)
        {
            //Alt negativt z-koordinat, giver positivt tal i model
            rebars.Add(
                new RebarCrossSectionDrawModel(
                    xCoordinate: longitudinalReinforcement.yPosition + xOffset,
                    yCoordinate: -longitudinalReinforcement.zPosition + yOffset,
                    diameter: longitudinalReinforcement.Rebar.NominelDiameter));
        }
        return rebars;
    }
    #endregion

    #region helper methods
    /// <summary>
    /// Helper method for Adapt
    /// </summary>
    /// <returns></returns>
    private IEnumerable<LongitudinalRebarDescriptionDrawModel> ConvertToLongitudinalRebarDescriptionDrawModel()
    {
        List<LongitudinalRebarDescriptionDrawModel> longitudinalRebarDescriptionDrawModels = [];
        // Builds one label per top row. Positions are computed with c as the distance from top,
        // and only the first position's Item2, unshifted by half height, becomes the label's y.
        // The text is n, the name and the size, so n 3 gives "3" + name + size.
        foreach (ReinforcementViewModel reinforcementViewModel in Model.ReinforcementTopList)
        {
            var list = _concreteSectionServices.GetLongitudinalReinforcementForRectangularCrossSection(
              height: Model.Height,
              width: Model.Width,
              concreteCover: Model.GetConcreteCover(),
              stirrupsDiameter: Model.StirrupSize,
              numberOfRebars: reinforcementViewModel.n,
              rebarDiameter: reinforcementViewModel.Size,
              distanceFromTop: reinforcementViewModel.c);

            // Take(1) adds no label when the service returns no positions for the row.
            foreach (var item in list.Take(1))
            {
                longitudinalRebarDescriptionDrawModels.Add(new LongitudinalRebarDescriptionDrawModel(
                description: reinforcementViewModel.n.ToString() + Model.LongitudinalReinforcementName + UnitService.GeometryConverter.GetDisplayString(reinforcementViewModel.Size),
                yCoordinate: item.Item2));
            }
        }
        // Bottom rows pass Height - c as the distance; for example, Height 500 and c 50 give 450.
        foreach (ReinforcementViewModel reinforcementViewModel in Model.ReinforcementBottomList)
        {
            var list = _concreteSectionServices.GetLongitudinalReinforcementForRectangularCrossSection(
              height: Model.Height,
              width: Model.Width,
              concreteCover: Model.GetConcreteCover(),
              stirrupsDiameter: Model.StirrupSize,
              numberOfRebars: reinforcementViewModel.n,
              rebarDiameter: reinforcementViewModel.Size,
              distanceFromTop: Model.Height - reinforcementViewModel.c);

            foreach (var item in list.Take(1))
            {
                longitudinalRebarDescriptionDrawModels.Add(new LongitudinalRebarDescriptionDrawModel(
                description: reinforcementViewModel.n.ToString() + Model.LongitudinalReinforcementName + UnitService.GeometryConverter.GetDisplayString(reinforcementViewModel.Size),
                yCoordinate: item.Item2));
            }
        }
        return longitudinalRebarDescriptionDrawModels;
    }

    /// <summary>
    /// Helper method for Adapt
    /// </summary>
    /// <returns></returns>
    private List<RectangularStirrupsDrawModel> GetStirrupsDrawModel()
    {
        List<RectangularStirrupsDrawModel> rectangularStirrupsDrawModels = [];
        // With no stirrups the list is empty, so the drawer gets neither outlines nor a stirrup
        // label.
        if (Model.UseStirrups == StirrupsType.None) return rectangularStirrupsDrawModels;
        List<(Coordinate Coor1, Coordinate Coor2)> yzLayups = [];
        if (Model.UseStirrups == StirrupsType.TwoLegged)
        {
            // The two-legged case gives a single outline computed from height, width and cover
            // alone.
            yzLayups = [_shearReinforcementLayupService.Get2LeggedShearReinforcementLayupRectangularConcreteSection(
                Model.Height, Model.Width, Model.GetConcreteCover())];
        }
        else if (Model.UseStirrups == StirrupsType.FourLegged)
        {
            // The four-legged case passes the horizontal position of every bar and the largest bar
            // size across all rows, together with the stirrup size, to the layup service.
            var allYPositionLongitudinalRebars = GetAllYPositionLongitudinalRebars();
            var diameterLongitudinal = ((IConcreteViewModel)Model).GetAllReinforcementViewModels().Max(item => item.Size);
            yzLayups =
                _shearReinforcementLayupService.Get4LeggedShearReinforcementLayupRectangularConcreteSection(
                    Model.Height, Model.Width, Model.GetConcreteCover(),
                    allYPositionLongitudinalRebars, diameterLongitudinal
                    , Model.StirrupSize);
        }
        else throw new Exception("unknown StirrupsType");

        foreach ((Coordinate Coor1, Coordinate Coor2) in yzLayups)
        {

            // The label reads name + stirrup size + "/" + spacing and is the same for every
            // outline.
            string descriptionText = Model.StirrupName + UnitService.GeometryConverter.GetDisplayString(Model.StirrupSize) + "/" + UnitService.GeometryConverter.GetDisplayString(Model.StirrupSpacing);
            // Each layup is two corner coordinates in centred y/z. y becomes drawing x and z
            // becomes drawing y, both shifted by half width or height without mirroring, so y -200
            // in a 500 wide section gives x 50. The mandrel diameter comes from the stirrup size,
            // standard and steel class.
            RectangularStirrupsDrawModel rectangularStirrupsDrawModel = new RectangularStirrupsDrawModel(
                xMin: Coor1.y + Model.Width / 2,
                xMax: Coor2.y + Model.Width / 2,
                yMin: Coor1.z + Model.Height / 2,
                yMax: Coor2.z + Model.Height / 2,
                nominalDiameter: Model.StirrupSize,
                mandrelDiameter: _concreteSectionServices.GetMendrelDiameter(
                    Model.StirrupSize, Model.StirrupStandard, Model.StirrupSteelClass),
                stirrupsDescription: descriptionText);
            rectangularStirrupsDrawModels.Add(rectangularStirrupsDrawModel);
        }
        return rectangularStirrupsDrawModels;
    }
    private List<double> GetAllYPositionLongitudinalRebars()
    {
        // Collects Item1 (the horizontal y) of every bar in every row. Top rows pass c and bottom
        // rows pass Height - c as the distance from top. The actual StirrupSize is passed even
        // when UseStirrups is None.
        List<double> allYPositionLongitudinalRebars = [];
        foreach (ReinforcementViewModel reinforcementViewModel in Model.ReinforcementTopList)
        {
            var yzrebars = _concreteSectionServices
                .GetLongitudinalReinforcementForRectangularCrossSection(
                    Model.Height, Model.Width, Model.GetConcreteCover(),
                    Model.StirrupSize, (double)reinforcementViewModel.n,
                    reinforcementViewModel.Size, reinforcementViewModel.c);
            allYPositionLongitudinalRebars.AddRange(yzrebars.Select(item3 => item3.Item1));
        }
        foreach (ReinforcementViewModel reinforcementViewModel in Model.ReinforcementBottomList)
        {
            var yzrebars = _concreteSectionServices
                .GetLongitudinalReinforcementForRectangularCrossSection(
                    Model.Height, Model.Width, Model.GetConcreteCover(),
                    Model.StirrupSize, (double)reinforcementViewModel.n,
                    reinforcementViewModel.Size, Model.Height - reinforcementViewModel.c);
            allYPositionLongitudinalRebars.AddRange(yzrebars.Select(item3 => item3.Item1));
        }
        return allYPositionLongitudinalRebars;
    }
    /// <summary>
    /// Helper method for Adapt
    /// </summary>
    /// <returns></returns>
    private List<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModels()
    {
        // With no stirrups, 0 is passed as the stirrup diameter instead of StirrupSize.
        var d_stirrup = (Model.UseStirrups == StirrupsType.None ? 0d : Model.StirrupSize);
        List<RebarCrossSectionDrawModel> rebars = [];
        double xOffset = Model.Width / 2;
        double yOffset = Model.Height / 2;
        foreach (ReinforcementViewModel reinforcementViewModel in Model.ReinforcementTopList)
        {
            // Here top rows pass Height - c and bottom rows pass c as the distance from top, the
            // reverse of the label and stirrup-position helpers. For example, Height 500 and c 50
            // give 450 for a top row.
            var yzrebars = _concreteSectionServices
                .GetLongitudinalReinforcementForRectangularCrossSection(
                    Model.Height, Model.Width, Model.GetConcreteCover(),
                    d_stirrup, (double)reinforcementViewModel.n,
                    reinforcementViewModel.Size, Model.Height - reinforcementViewModel.c);
            foreach (var item in yzrebars)
            {
                // Item1 and Item2 are shifted by half width and half height without mirroring, and
                // every bar of a row is drawn at the row's Size.
                rebars.Add(
                new RebarCrossSectionDrawModel(
                    xCoordinate: item.Item1 + xOffset,
                    yCoordinate: item.Item2 + yOffset,
                    diameter: reinforcementViewModel.Size));
            }
        }
        foreach (ReinforcementViewModel reinforcementViewModel in Model.ReinforcementBottomList)
        {
            var yzrebars = _concreteSectionServices
               .GetLongitudinalReinforcementForRectangularCrossSection(
                    Model.Height, Model.Width, Model.GetConcreteCover(),
                    d_stirrup, (double)reinforcementViewModel.n,
                    reinforcementViewModel.Size, reinforcementViewModel.c);
            foreach (var item in yzrebars)
            {
                rebars.Add(
                new RebarCrossSectionDrawModel(
                    xCoordinate: item.Item1 + xOffset,
                    yCoordinate: item.Item2 + yOffset,
                    diameter: reinforcementViewModel.Size));
            }
        }
        return rebars;
    }
    #endregion
}

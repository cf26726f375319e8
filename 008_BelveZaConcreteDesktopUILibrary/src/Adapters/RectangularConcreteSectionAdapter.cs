/*
 * Turns a RectangularConcreteSection into a RectangularConcreteSectionDrawer for a WPF Canvas,
 * shifting the section's centred bar coordinates by half the width and height into drawing
 * coordinates. Each Adapt entry point builds a rebar list, taken either from the model's own bars
 * or from bending-capacity contributions, and hands it to BuildDrawer, which adds bar labels and
 * stirrups. When every bar is a RebarInNet and the section is wider than high, the section is
 * treated as a net slab or wall. In that case only a strip as wide as the core height is drawn,
 * and ReduceToNetStrip cuts each bar layer down to the bars that fit in it. The core height comes
 * from GetNetCore, which reads the charred distances that AdaptCharred stores in _charred.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using BelveZa.Concrete.DesktopUI.Library.Enums;
using BelveZa.Concrete.DesktopUI.Library.Models;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Drawings;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services;
using GarveZa.Library;
using ZenraTor.WPF.Library.Services;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using LongitudinalReinforcement = BelveZa.Concrete.Library.Models.Reinforcement.LongitudinalReinforcement;

namespace BelveZa.Concrete.DesktopUI.Library.Adapters;
internal class RectangularConcreteSectionAdapter : IConcreteSectionDrawingAdapterForConcreteSection
{
    /// <summary>
    /// Set only by AdaptCharred, and set to null when the given distances are not the rectangular
    /// kind. GetNetCore reads it. It stays set for any later Adapt call on the same instance, so
    /// those calls also draw the reduced core.
    /// </summary>
    private ICharredDistancesRectangular? _charred;

    private ConcreteSectionServices _concreteSectionServices = new ConcreteSectionServices();
    #region constructor
    public RectangularConcreteSectionAdapter(RectangularConcreteSection model)
    {
        Model = model;
    }
    #endregion

    #region fields

    public RectangularConcreteSection Model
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
        // Uses the model's own bars, so no force data is involved: a bar is flagged not in use
        // purely from UseInCompression being false.
        return BuildDrawer(canvas, GetRebarCrossSectionDrawModels());
    }

    public ConcreteSectionDrawer Adapt(System.Windows.Controls.Canvas canvas, List<BelveZa.Concrete.BendingMomentCapacity.Library.Models.ReinforcementContribution>? contributions)
    {
        // A null contribution list falls back to the model's own bars rather than drawing nothing.
        if (contributions == null) return Adapt(canvas);
        return BuildDrawer(canvas, GetRebarCrossSectionDrawModels(contributions));
    }
    public ConcreteSectionDrawer AdaptCharred(System.Windows.Controls.Canvas canvas, List<BelveZa.Concrete.BendingMomentCapacity.Library.Models.ReinforcementContribution>? contributions, ICharredDistances charredDistances)
    {
        // Returns before _charred is touched, so a null list leaves any earlier charred distances
        // in place.
        if (contributions == null) return Adapt(canvas);
        this._charred = charredDistances as ICharredDistancesRectangular;

        // The charred distances act only through _charred inside BuildDrawer; the rebar list comes
        // from the same path as the uncharred overload.
        return BuildDrawer(canvas, GetRebarCrossSectionDrawModelsCharred(contributions, charredDistances));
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
        // Unlike the private helpers, z is added to the half height without being mirrored, no
        // not-in-use flag is set and no net-strip reduction is applied. For example, Height 500
        // and z -200 give y 50.
        List<RebarCrossSectionDrawModel> rebars = [];
        double xOffset = Model.Width / 2;
        double yOffset = Model.Height / 2;
        foreach (LongitudinalReinforcement longitudinalReinforcement in longitudinals)
        {
            rebars.Add(
                new RebarCrossSectionDrawModel(
                    xCoordinate: longitudinalReinforcement.yPosition + xOffset,
                    yCoordinate: longitudinalReinforcement.zPosition + yOffset,
                    diameter: longitudinalReinforcement.Rebar.GetActualDiameter()));
        }
        return rebars;
    }
    #endregion

    #region builder (middle-step)
    /// <summary>
    /// Internal helper for Adapt methods : 
    /// </summary>
    private RectangularConcreteSectionDrawer BuildDrawer(
    System.Windows.Controls.Canvas canvas,
    IEnumerable<RebarCrossSectionDrawModel> rebars)
    {
        // Labels and stirrups are always built from the full model, even when the rebars have been
        // reduced to a net strip.
        IEnumerable<LongitudinalRebarDescriptionDrawModel> rebarDescriptions = ConvertToLongitudinalRebarDescriptionDrawModel();
        IEnumerable<RectangularStirrupsDrawModel> stirrups = GetStirrupsDrawModel();

        bool isNetSlabOrWall = IsNetSlabOrWall();
        var (coreHeight, coreCenter) = GetNetCore();

        // For a net slab or wall the drawn section is only as wide as the core height. For
        // example, an uncharred section 1000 wide and 200 high is drawn 200 wide.
        double drawWidth = isNetSlabOrWall ? coreHeight : Model.Width;

        var drawer = new RectangularConcreteSectionDrawer(
            canvas, Model.Height, drawWidth,
            rebars, stirrups, rebarDescriptions);

        if (isNetSlabOrWall)
        {
            // For the net case the drawer is given the core height and its centre from GetNetCore,
            // together with these two flags.
            drawer.SuppressWidthMeasurement = true;
            drawer.ShowCutBorderLines = true;
            drawer.SetVerticalFit(coreHeight, coreCenter);
        }

        return drawer;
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
        // Bars sharing an exact zPosition form one label. The text is the count, the first bar's
        // material name and its actual diameter, and the raw zPosition, not shifted by the half
        // height, is the label's y. For example, four bars at z -200 give one label "4" + name +
        // diameter.
        var grouped = Model.LongitudinalReinforcements
            .GroupBy(item => item.zPosition);
        foreach (var group in grouped)
        {
            string longitudinalReinforcementName
                = group.First().GetLongitudinalMaterialCanvasName();

            longitudinalRebarDescriptionDrawModels.Add(new LongitudinalRebarDescriptionDrawModel(
                description: group.Count().ToString() + longitudinalReinforcementName
                + UnitService.GeometryConverter.GetDisplayString(group.First().Rebar.GetActualDiameter()),
                yCoordinate: group.Key));
        }

        return longitudinalRebarDescriptionDrawModels;
    }

    /// <summary>
    /// Helper method for Adapt
    /// </summary>
    /// <returns></returns>
    private IEnumerable<RectangularStirrupsDrawModel> GetStirrupsDrawModel()
    {
        // Stirrups are laid out from the full width and height, even in the net case.
        IEnumerable<RectangularStirrupsDrawModel> rectangularStirrupsDrawModels =
            Model.ShearReinforcements.GetStirrupsDrawModels(
                Model.Width,
                Model.Height);
        return rectangularStirrupsDrawModels;
    }
    /// <summary>
    /// Helper method for Adapt
    /// </summary>
    /// <returns></returns>
    private IEnumerable<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModels()
    {
        List<RebarCrossSectionDrawModel> rebars = [];
        double xOffset = Model.Width / 2;
        double yOffset = Model.Height / 2;
        foreach (LongitudinalReinforcement longitudinalReinforcement in Model.LongitudinalReinforcements)
        {
            rebars.Add(
                new RebarCrossSectionDrawModel(
                    xCoordinate: longitudinalReinforcement.yPosition + xOffset,
                    yCoordinate: Model.Height - (yOffset + longitudinalReinforcement.zPosition),
                    diameter: longitudinalReinforcement.Rebar.GetActualDiameter(),
                    rebarIsNotInUse: !longitudinalReinforcement.UseInCompression));
        }
        return IsNetSlabOrWall() ? ReduceToNetStrip(rebars) : rebars;
    }
    /// <summary>
    /// Helper method for Adapt
    /// </summary>
    /// <returns></returns>
    private IEnumerable<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModels(List<BelveZa.Concrete.BendingMomentCapacity.Library.Models.ReinforcementContribution> contributions)
    {
        List<RebarCrossSectionDrawModel> rebars = [];
        double xOffset = Model.Width / 2;
        double yOffset = Model.Height / 2;
        bool isNet = IsNetSlabOrWall();

        foreach (var contribution in contributions)
        {
            var longitudinalReinforcement = contribution.LongitudinalReinforcement;
            // A bar counts as not in use only when it is not used in compression and also carries
            // exactly zero force.
            bool notInUse = !(contribution.LongitudinalReinforcement.UseInCompression || contribution.Force != 0d);
            // In the net case the diameter is the actual diameter of the model bar nearest in
            // zPosition to this contribution's unrotated Y, instead of the contribution's own
            // Diameter.
            double drawnDiameter = isNet
                ? NetActualDiameterAtDepth(longitudinalReinforcement.UnRotatedCoordinate.Y)
                : longitudinalReinforcement.Diameter;
            rebars.Add(
                new RebarCrossSectionDrawModel(
                    xCoordinate: longitudinalReinforcement.UnRotatedCoordinate.X + xOffset,
                    yCoordinate: Model.Height - (yOffset + longitudinalReinforcement.UnRotatedCoordinate.Y),
                    diameter: drawnDiameter,
                    rebarIsNotInUse: notInUse));
        }
        return isNet ? ReduceToNetStrip(rebars) : rebars;
    }
    /// <summary>
    /// Helper method for Adapt
    /// </summary>
    /// <returns></returns>
    private IEnumerable<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModelsCharred(
        List<BelveZa.Concrete.BendingMomentCapacity.Library.Models.ReinforcementContribution> contributions,
        ICharredDistances charredDistances)
    {
        // The charred distances are not used here; they take effect only through _charred, which
        // AdaptCharred sets.
        return GetRebarCrossSectionDrawModels(contributions);
    }

    /// <summary>
    /// Helper method for Adapt
    /// </summary>
    /// <returns></returns>
    private bool IsNetSlabOrWall()
    {
        // A section with no bars is never a net slab. A 1000 wide, 200 high section whose bars are
        // all RebarInNet counts, but the same bars in a 200 wide, 1000 high section do not.
        if (Model.LongitudinalReinforcements.Count == 0) return false;
        bool allRebarsInNet = Model.LongitudinalReinforcements
            .All(r => r.Rebar is RebarInNet);
        return allRebarsInNet && Model.Width > Model.Height;
    }

    private double NetActualDiameterAtDepth(double y)
    {
        // OrderBy is stable, so a tie keeps the first bar in list order; with no bars the diameter
        // is 0.
        var nearest = Model.LongitudinalReinforcements
            .OrderBy(r => System.Math.Abs(r.zPosition - y))
            .FirstOrDefault();
        return nearest == null ? 0d : nearest.Rebar.GetActualDiameter();

    }

    private (double CoreHeight, double CoreCenter) GetNetCore()
    {
        // Without rectangular charred distances the core is the full height, centred at half
        // height.
        if (_charred is not ICharredDistancesRectangular charred)
        {
            return (Model.Height, Model.Height / 2d);
        }

        // For example, Height 200, azTop 20 and azBottom 30 give core 150 and centre 100 + (30 -
        // 20) / 2 = 105.
        double hCore = Model.Height - charred.azTop - charred.azBottom;
        // Net centre may sit slightly off geometric centre when charred depths differ
        // between faces; offset the strip centre accordingly.
        double center = Model.Height / 2d + (charred.azBottom - charred.azTop) / 2d;
        return (hCore, center);
    }

    private IEnumerable<RebarCrossSectionDrawModel> ReduceToNetStrip(
        IEnumerable<RebarCrossSectionDrawModel> rebars)
    {
        // Only the core height is used here; the core centre reaches the drawer through
        // SetVerticalFit in BuildDrawer, not through these coordinates.
        double coreHeight = GetNetCore().CoreHeight;
        List<RebarCrossSectionDrawModel> reduced = [];

        // Layers are found by canvas Y rounded to six decimals, so tiny floating-point differences
        // don't split one layer.
        foreach (IGrouping<double, RebarCrossSectionDrawModel> layer in rebars.GroupBy(r => Math.Round(r.YCoordinate, 6)))
        {
            List<RebarCrossSectionDrawModel> ordered = layer.OrderBy(r => r.XCoordinate).ToList();
            double spacing = GetLayerSpacing(ordered);
            // Counts how many bars fit across the core at the layer's own spacing, at least one
            // and at most the bars present. For example, core 200 and spacing 60 give floor(3.33)
            // = 3.
            int keepCount = spacing <= 0 ? 1 : Math.Max(1, (int)Math.Floor(coreHeight / spacing));
            keepCount = Math.Min(keepCount, ordered.Count);
            // Every kept bar copies its diameter and in-use flag from the leftmost bar of the
            // layer.
            RebarCrossSectionDrawModel template = ordered[0];
            for (int i = 0; i < keepCount; i++)
            {
                // Centre the kept subset within the core height.
                double y = spacing <= 0 ? coreHeight / 2d : coreHeight / 2d + (i - (keepCount - 1) / 2d) * spacing;
                // With core 200, spacing 60 and three bars kept, x is 100 + (-1, 0, 1) × 60 = 40,
                // 100, 160. A zero spacing gives one bar at 100.
                reduced.Add(new RebarCrossSectionDrawModel(
                    xCoordinate: y,
                    yCoordinate: template.YCoordinate,
                    diameter: template.Diameter,
                    rebarIsNotInUse: template.RebarIsNotInUse));
            }
        }

        return reduced;
    }

    private static double GetLayerSpacing(List<RebarCrossSectionDrawModel> ordered)
    {
        // Finds the smallest positive gap between neighbours sorted by X, skipping zero or
        // negative gaps from stacked bars. It returns 0 when there is no positive gap, for example
        // for a single bar.
        double minPositive = 0d;
        for (int i = 1; i < ordered.Count; i++)
        {
            double delta = ordered[i].XCoordinate - ordered[i - 1].XCoordinate;
            if (delta <= 0) continue;
            if (minPositive == 0 || delta < minPositive) minPositive = delta;
        }
        return minPositive;
    }

    #endregion
}

/*
 * Turns a finished circular concrete section into a CircularConcreteSectionDrawer for a WPF
 * Canvas. Each Adapt entry point builds the same three inputs: a bar description string, an
 * optional stirrup ring and a list of bar draw models. They differ only in where the bar positions
 * come from: the section's own reinforcement, the contributions of a capacity result, or those
 * contributions shifted by charred depths. A null contribution list falls back to the plain
 * drawing. Every position is shifted by the radius on both axes before it reaches the drawer.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services;
using System.Windows.Controls;
using XSection = BelveZa.Concrete.Library.Models.ConcreteSections.CircularConcreteSection;
using LongitudinalReinforcement = BelveZa.Concrete.Library.Models.Reinforcement.LongitudinalReinforcement;

namespace BelveZa.Concrete.DesktopUI.Library.Adapters
{
    internal class CircularConcreteSectionAdapter : IConcreteSectionDrawingAdapterForConcreteSection
    {
        private ConcreteSectionServices _concreteSectionServices = new();

        public CircularConcreteSectionAdapter(XSection model)
        {
            Model = model;
        }

        public XSection Model { get; }

        public ConcreteSectionDrawer Adapt(Canvas canvas)
        {
            // The label reflects only the first bar's material and size, and First() throws if the
            // section has no longitudinal bars.
            var longDescription = ConvertToLongitudinalRebarDescriptionDrawModel();
            var rebarCrossSectionDrawModels = GetRebarCrossSectionDrawModels();
            var stirrupsDrawModel = GetStirrupsDrawModel();

            return
                new CircularConcreteSectionDrawer(canvas, Model.Diameter, rebarCrossSectionDrawModels,
                    stirrupsDrawModel, longDescription);
        }

        /// <summary>
        /// Each contribution supplies its own bar, so only bars present in the capacity result are
        /// drawn.
        /// </summary>
        public ConcreteSectionDrawer Adapt(Canvas canvas, List<ReinforcementContribution> contributions)
        {
            if (contributions == null)
                return Adapt(canvas);
            
            var longDescription = ConvertToLongitudinalRebarDescriptionDrawModel();
            var rebarCrossSectionDrawModels = GetRebarCrossSectionDrawModels(contributions);
            var stirrupsDrawModel = GetStirrupsDrawModel();

            return
                new CircularConcreteSectionDrawer(canvas, Model.Diameter, rebarCrossSectionDrawModels,
                    stirrupsDrawModel, longDescription);
        }

        public ConcreteSectionDrawer AdaptCharred(Canvas canvas, List<ReinforcementContribution>? contributions, ICharredDistances charredDistances)
        {
            // With no contributions the charred distances are ignored and the unburnt section is
            // drawn.
            if (contributions == null)
                return Adapt(canvas);
            
            var longDescription = ConvertToLongitudinalRebarDescriptionDrawModel();
            var rebarCrossSectionDrawModels = GetRebarCrossSectionDrawModelsCharred(contributions, charredDistances);
            var stirrupsDrawModel = GetStirrupsDrawModel();

            return
                new CircularConcreteSectionDrawer(canvas, Model.Diameter, rebarCrossSectionDrawModels,
                    stirrupsDrawModel, longDescription);
        }

        /// <summary>
        /// Uses yPosition and zPosition directly, with no vertical mirroring, and passes no lighter
        /// flag, unlike the private overload below.
        /// </summary>
        public IEnumerable<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModels(
            IEnumerable<LongitudinalReinforcement
            > longitudinals)
        {
            var models = new List<RebarCrossSectionDrawModel>();

            // Adding the radius moves a centre-based position into the drawing box: with Diameter
            // 400, a bar at y = -150, z = 120 becomes (50, 320).
            var ox = Model.Diameter / 2;
            var oy = Model.Diameter / 2;
            
            foreach (var longitudinal in longitudinals)
            {
                models.Add(new RebarCrossSectionDrawModel(
                    longitudinal.yPosition + ox,
                    longitudinal.zPosition + oy,
                    longitudinal.Rebar.NominelDiameter));
            }

            return models;
        }

        /// <summary>
        /// Count, material canvas name and bar size are concatenated with no separators.
        /// </summary>
        private string ConvertToLongitudinalRebarDescriptionDrawModel()
        {
            var str = Model.LongitudinalReinforcements.Count().ToString() +
                   Model.LongitudinalReinforcements.First().GetLongitudinalMaterialCanvasName() +
                   UnitService.GeometryConverter.GetDisplayString(
                       Model.LongitudinalReinforcements.First().Rebar.NominelDiameter, false);

            return str;
        }

        private CircularStirrupsDrawModel? GetStirrupsDrawModel()
        {
            // A section without shear reinforcement yields a null stirrup model.
            if (Model.ShearReinforcement == null)
                return null;

            var rebar = Model.ShearReinforcement;
            var str = $"{rebar.GetStirrupsMaterialCanvasName()}" +
                      $"{UnitService.GeometryConverter.GetDisplayString(rebar.GetStirrupsSize(), false)}/" +
                      $"{UnitService.GeometryConverter.GetDisplayString(rebar.GetStirrupsSpacing(), false)}";

            // The ring diameter is the section diameter minus cover on both sides: Diameter 400
            // with cover 30 gives 340.
            var stirrupsDrawModel =
                new CircularStirrupsDrawModel(Model.Diameter - Model.ConcreteCover * 2, rebar.GetStirrupsSize(), str);

            return stirrupsDrawModel;
        }

        private IEnumerable<RebarCrossSectionDrawModel>
            GetRebarCrossSectionDrawModels()
        {
            var models = new List<RebarCrossSectionDrawModel>();

            var ox = Model.Diameter / 2;
            var oy = Model.Diameter / 2;


            foreach (var longitudinal in Model.LongitudinalReinforcements)
            {
                // Here every bar not used in compression gets the lighter flag, whatever its
                // force.
                models.Add(new RebarCrossSectionDrawModel(
                    longitudinal.yPosition + ox,
                    longitudinal.zPosition + oy,
                    longitudinal.Rebar.NominelDiameter, !longitudinal.UseInCompression));
            }

            return models;
        }

        private IEnumerable<RebarCrossSectionDrawModel>
            GetRebarCrossSectionDrawModels(List<ReinforcementContribution> contributions)
        {
            var models = new List<RebarCrossSectionDrawModel>();

            var ox = Model.Diameter / 2;
            var oy = Model.Diameter / 2;

            foreach (var contribution in contributions)
            {
                var longitudinal = contribution.LongitudinalReinforcement;
                // A bar is drawn lighter only when both hold: it is excluded from compression and
                // its force is exactly zero. An excluded bar that still carries force is drawn
                // normally.
                var drawInLighter = contribution.LongitudinalReinforcement.UseInCompression == false &&
                                    contribution.Force==0;
                
                // The vertical coordinate is mirrored inside the box. With Diameter 400, Y = 150
                // maps to 400 − (200 + 150) = 50 and Y = −150 maps to 350, while X only gets the
                // radius added.
                models.Add(new RebarCrossSectionDrawModel(
                    longitudinal.UnRotatedCoordinate.X + ox,
                    Model.Diameter - (oy + longitudinal.UnRotatedCoordinate.Y),
                    longitudinal.Diameter, drawInLighter));
            }

            return models;
        }
        
        private IEnumerable<RebarCrossSectionDrawModel>
            GetRebarCrossSectionDrawModelsCharred(List<ReinforcementContribution> contributions, ICharredDistances charredDistances)
        {
            // Only rectangular charred distances are accepted; any other type, or null, throws.
            var charredDistance = charredDistances as ICharredDistancesRectangular
                                  ?? throw new Exception("Charred distance does not match expected Type.");

            var models = new List<RebarCrossSectionDrawModel>();

            var ox = Model.Diameter / 2;
            var oy = Model.Diameter / 2;
            // Half the difference between top and bottom charred depths shifts every bar
            // vertically. With azTop 30 and azBottom 10 the shift is 10, so at Diameter 400 a bar
            // at Y = 150 lands at 400 − (200 + 150 + 10) = 40 instead of 50.
            var rotation = (charredDistance.azTop - charredDistance.azBottom) / 2;

            foreach (var contribution in contributions)
            {
                var longitudinal = contribution.LongitudinalReinforcement;
                var drawInLighter = contribution.LongitudinalReinforcement.UseInCompression == false 
                                    && contribution.Force==0;
                
                models.Add(new RebarCrossSectionDrawModel(
                    longitudinal.UnRotatedCoordinate.X + ox,
                    Model.Diameter - (oy + longitudinal.UnRotatedCoordinate.Y + rotation),
                    longitudinal.Diameter, drawInLighter));
            }

            return models;
        }
    }
}

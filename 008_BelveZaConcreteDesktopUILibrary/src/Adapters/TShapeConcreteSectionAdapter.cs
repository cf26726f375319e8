/*
 * Converts a T-shaped section model into a TShapeConcreteSectionDrawer for a WPF Canvas. Each
 * Adapt variant builds three inputs from Model: one bar label per elevation, one cross-section
 * model per bar, and the first stirrup model. These go to the drawer together with the flange and
 * web dimensions. The contribution overloads take bar positions from each contribution's unrotated
 * coordinate instead of the section's bar list. The charred variant also shifts every bar
 * vertically using T-shape charred distances. A null contribution list makes both overloads fall
 * back to the plain drawing.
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
using LongitudinalReinforcement = BelveZa.Concrete.Library.Models.Reinforcement.LongitudinalReinforcement;

namespace BelveZa.Concrete.DesktopUI.Library.Adapters
{
    /// <summary>
    /// Represents the drawing data for a T-shaped concrete section.
    /// </summary>
    internal class TShapeConcreteSectionAdapter : IConcreteSectionDrawingAdapterForConcreteSection
    {
        ConcreteSectionServices _concreteSectionServices = new ConcreteSectionServices();
        ConcreteSectionServices _sectionServices = new ConcreteSectionServices();

        /// <summary>
        /// Initializes a new instance of the <see cref="TShapeConcreteSectionAdapter"/> class.
        /// </summary>
        /// <param name="model">Represents the drawing data for a T-shaped concrete section.</param>
        public TShapeConcreteSectionAdapter(TShapeConcreteSection model)
        {
            Model = model;
        }

        /// <summary>
        /// Gets a drawing data for a T-shaped concrete section.
        /// </summary>
        public TShapeConcreteSection Model { get; }

        /// <summary>
        /// Retrive Drawer for current tshape section.
        /// </summary>
        /// <param name="canvas">Canvas to be drawn on.</param>
        /// <returns>Drawer corresponding to the current section.</returns>
        public ConcreteSectionDrawer Adapt(Canvas canvas)
        {   
            // All three helpers only read Model, so the order of these calls does not matter.
            IEnumerable<LongitudinalRebarDescriptionDrawModel> longitudinalRebarDescriptionDrawModels = ConvertToLongitudinalRebarDescriptionDrawModel();
            IEnumerable<RebarCrossSectionDrawModel> rebarCrossSectionDrawModels = GetRebarCrossSectionDrawModels();
            // This is null when Model.ShearReinforcements is empty, because only the first
            // converted stirrup is kept.
            RectangularStirrupsDrawModel rectangularStirrupsDrawModel = GetStirrupsDrawModel();

            return new TShapeConcreteSectionDrawer(canvas, Model.WidthFlange, Model.WidthWeb, Model.ThicknessFlange, Model.Height, rectangularStirrupsDrawModel, rebarCrossSectionDrawModels, longitudinalRebarDescriptionDrawModels);
        }
        public ConcreteSectionDrawer Adapt(Canvas canvas, List<ReinforcementContribution>? contributions)
        {
            // With no contributions, the bar flags come from each bar's UseInCompression setting
            // instead of from forces.
            if (contributions == null)
                return Adapt(canvas);

            IEnumerable<LongitudinalRebarDescriptionDrawModel> longitudinalRebarDescriptionDrawModels = ConvertToLongitudinalRebarDescriptionDrawModel();
            IEnumerable<RebarCrossSectionDrawModel> rebarCrossSectionDrawModels = GetRebarCrossSectionDrawModels(contributions);
            RectangularStirrupsDrawModel rectangularStirrupsDrawModel = GetStirrupsDrawModel();

            return new TShapeConcreteSectionDrawer(canvas, Model.WidthFlange, Model.WidthWeb, Model.ThicknessFlange, Model.Height, rectangularStirrupsDrawModel, rebarCrossSectionDrawModels, longitudinalRebarDescriptionDrawModels);
        }
        /// <summary>
        /// Retrive Drawer for current tshape section.
        /// </summary>
        /// <param name="canvas">Canvas to be drawn on.</param>
        /// <returns>Drawer corresponding to the current section.</returns>
        public ConcreteSectionDrawer AdaptCharred(Canvas canvas, List<ReinforcementContribution>? contributions, ICharredDistances charredDistances)
        {
            // A null contribution list returns the plain drawing before charredDistances is
            // type-checked or used.
            if (contributions == null)
                return Adapt(canvas);

            IEnumerable<LongitudinalRebarDescriptionDrawModel> longitudinalRebarDescriptionDrawModels = ConvertToLongitudinalRebarDescriptionDrawModel();
            IEnumerable<RebarCrossSectionDrawModel> rebarCrossSectionDrawModels = GetRebarCrossSectionDrawModelsCharred(contributions, charredDistances);
            RectangularStirrupsDrawModel rectangularStirrupsDrawModel = GetStirrupsDrawModel();

            return new TShapeConcreteSectionDrawer(canvas, Model.WidthFlange, Model.WidthWeb, Model.ThicknessFlange, Model.Height, rectangularStirrupsDrawModel, rebarCrossSectionDrawModels, longitudinalRebarDescriptionDrawModels);
        }
        /// <inheritdoc/>
        public IEnumerable<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModels(IEnumerable<LongitudinalReinforcement> longitudinals)
        {
            List<RebarCrossSectionDrawModel> rebarCrossSectionDrawModels = new List<RebarCrossSectionDrawModel>();

            // The flange is the widest part, so adding half its width moves x from the section
            // axis to the flange's left edge.
            double xCenter = Model.WidthFlange / 2;
            // Canvas y grows downward, so z is subtracted from half the height: with Height 500, a
            // bar at z = 200 is drawn at y = 50.
            double yCenter = Model.Height / 2;

            foreach (var reinforcement in longitudinals)
            {
                // The fourth argument is null here, while the private overload passes a flag
                // derived from UseInCompression.
                rebarCrossSectionDrawModels.
                    Add(new RebarCrossSectionDrawModel(
                        reinforcement.yPosition + xCenter,
                        yCenter - reinforcement.zPosition,
                        reinforcement.Rebar.NominelDiameter, null));
            }

            return rebarCrossSectionDrawModels;
        }

        private IEnumerable<LongitudinalRebarDescriptionDrawModel> ConvertToLongitudinalRebarDescriptionDrawModel()
        {
            List<LongitudinalRebarDescriptionDrawModel> longitudinalReinforcementDrawModels = new List<LongitudinalRebarDescriptionDrawModel>();

            // Bars are grouped by zPosition, giving one label per row. The label is the bar count,
            // then the material name and diameter of the first bar in the group, so a row of three
            // bars of diameter 16 reads "3", then the name, then "16". The label elevation is the
            // raw zPosition.
            foreach (var groups in Model.LongitudinalReinforcements.GroupBy(item => item.zPosition))
            {
                longitudinalReinforcementDrawModels.Add(new LongitudinalRebarDescriptionDrawModel($"{groups.Count()}" + groups.First().GetLongitudinalMaterialCanvasName() +
                    $"{UnitService.GeometryConverter.GetDisplayString(groups.First().Rebar.NominelDiameter)}", groups.Key));
            }

            return longitudinalReinforcementDrawModels;
        }
        private RectangularStirrupsDrawModel? GetStirrupsDrawModel()
        {
            // The flange width is passed as the width, so stirrup corners are shifted into the
            // same x frame as the bars.
            return RectangularShearReinforcementsExtensions.GetStirrupsDrawModels(Model.ShearReinforcements, Model.WidthFlange, Model.Height).FirstOrDefault();
        }
        private IEnumerable<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModels()
        {
            List<RebarCrossSectionDrawModel> rebarCrossSectionDrawModels = new List<RebarCrossSectionDrawModel>();

            double xCenter = Model.WidthFlange / 2;
            double yCenter = Model.Height / 2;

            foreach (LongitudinalReinforcement reinforcement in Model.LongitudinalReinforcements)
            {
                // The flag is true for bars that are not used in compression.
                rebarCrossSectionDrawModels.Add(new RebarCrossSectionDrawModel(
                        reinforcement.yPosition + xCenter,
                        yCenter - reinforcement.zPosition,
                        reinforcement.Rebar.NominelDiameter, !reinforcement.UseInCompression));
            }

            return rebarCrossSectionDrawModels;
        }
        private IEnumerable<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModels(List<ReinforcementContribution> contributions)
        {
            List<RebarCrossSectionDrawModel> rebarCrossSectionDrawModels = new List<RebarCrossSectionDrawModel>();

            double xRef = Model.WidthFlange / 2;
            double yRef = Model.Height / 2;

            foreach (ReinforcementContribution contribution in contributions)
            {
                var preparedReinforcement = contribution.LongitudinalReinforcement;
                // The flag is true only when the bar is not used in compression and its
                // contribution force is exactly zero.
                bool useInCompression = !contribution.LongitudinalReinforcement.UseInCompression && contribution.Force == 0;

                // Height - (Height/2 + Y) equals Height/2 - Y, so this uses the same downward
                // frame as the model-based overload: with Height 500 and Y = 200, the bar is drawn
                // at y = 50.
                rebarCrossSectionDrawModels.Add(new RebarCrossSectionDrawModel(
                        preparedReinforcement.UnRotatedCoordinate.X + xRef,
                        Model.Height - (yRef + preparedReinforcement.UnRotatedCoordinate.Y),
                        preparedReinforcement.Diameter, useInCompression));
            }

            return rebarCrossSectionDrawModels;
        }
        private IEnumerable<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModelsCharred(List<ReinforcementContribution> contributions, ICharredDistances charredDistances)
        {
            // Any charred distances that are not the T-shape kind stop the drawing with an
            // exception.
            if (charredDistances is not ICharredDistancesTShape charredDitanceRectShape)
                throw new Exception("Charred distance does not match expected Type.");

            List<RebarCrossSectionDrawModel> rebarCrossSectionDrawModels = new List<RebarCrossSectionDrawModel>();

            double xRef = Model.WidthFlange / 2;
            double yRef = Model.Height / 2;
            // Half the difference between the two charred distances is added to every bar's y:
            // with azFlangeTop 30 and azWebBottom 10, each bar moves 10 units down the canvas.
            double yOffSet = (charredDitanceRectShape.azFlangeTop - charredDitanceRectShape.azWebBottom) / 2;

            foreach (ReinforcementContribution contribution in contributions)
            {
                var preparedReinforcement = contribution.LongitudinalReinforcement;
                bool useInCompression = !contribution.LongitudinalReinforcement.UseInCompression && contribution.Force == 0;

                rebarCrossSectionDrawModels.Add(new RebarCrossSectionDrawModel(
                        preparedReinforcement.UnRotatedCoordinate.X + xRef,
                        Model.Height - (yRef + preparedReinforcement.UnRotatedCoordinate.Y) + yOffSet,
                        preparedReinforcement.Diameter, useInCompression));
            }

            return rebarCrossSectionDrawModels;
        }
    }
}

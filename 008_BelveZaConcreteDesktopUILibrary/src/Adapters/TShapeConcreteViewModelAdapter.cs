/*
 * Builds a TShapeConcreteSectionDrawer from the editable T-section view model instead of from a
 * finished section model. Bar positions come from ConcreteSectionServices layout routines. Web
 * rows are generated from WebReinforcementList, with a bar count and a cover distance c measured
 * from the face given by Reference. Flange layers are generated from FlangeReinforcement1 and,
 * when it is set, FlangeReinforcement2, using spacing. The stirrup outline exists only when
 * UseStirrups is true. Labels reuse the same layout calls but keep just the first generated
 * position of each row or layer for the label elevation.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.Adapters
{
    /// <summary>
    /// Represents the drawing data for a T-shaped concrete section.
    /// </summary>
    internal class TShapeConcreteViewModelAdapter : IConcreteSectionDrawingAdapter
    {
        ConcreteSectionServices _concreteSectionServices = new ConcreteSectionServices();
        ConcreteSectionServices _sectionServices = new ConcreteSectionServices();

        /// <summary>
        /// Initializes a new instance of the <see cref="TShapeConcreteViewModelAdapter"/> class.
        /// </summary>
        /// <param name="viewModel">Represents the drawing data for a T-shaped concrete section.</param>
        public TShapeConcreteViewModelAdapter(TShapeConcreteViewModel viewModel)
        {
            Model = viewModel;
        }

        /// <summary>
        /// Gets a drawing data for a T-shaped concrete section.
        /// </summary>
        public TShapeConcreteViewModel Model { get; }

        /// <summary>
        /// Retrive Drawer for current tshape section.
        /// </summary>
        /// <param name="canvas">Canvas to be drawn on.</param>
        /// <returns>Drawer corresponding to the current section.</returns>
        public ConcreteSectionDrawer Adapt(Canvas canvas)
        {
            IEnumerable<LongitudinalRebarDescriptionDrawModel> longitudinalRebarDescriptionDrawModels = ConvertToLongitudinalRebarDescriptionDrawModel();
            // The returned list holds the web bars first and the flange bars after them.
            List<RebarCrossSectionDrawModel> rebarCrossSectionDrawModels = GetRebarCrossSectionDrawModels();
            // This is null when stirrups are turned off, and the drawer receives it as null.
            RectangularStirrupsDrawModel? rectangularStirrupsDrawModel = GetStirrupsDrawModel();

            return new TShapeConcreteSectionDrawer(canvas, Model.WidthFlange, Model.WidthWeb, Model.ThicknessFlange, Model.Height, rectangularStirrupsDrawModel, rebarCrossSectionDrawModels, longitudinalRebarDescriptionDrawModels);
        }
        /// <inheritdoc/>
        public IEnumerable<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModels(IEnumerable<LongitudinalReinforcement> longitudinals)
        {
            List<RebarCrossSectionDrawModel> rebarCrossSectionDrawModels = new List<RebarCrossSectionDrawModel>();

            double xCenter = Model.WidthFlange / 2;
            double yCenter = Model.Height / 2;

            foreach (var reinforcement in longitudinals)
            {
                // This uses the three-argument bar constructor, so no extra flag is set.
                rebarCrossSectionDrawModels.
                    Add(new RebarCrossSectionDrawModel(
                        reinforcement.yPosition + xCenter,
                        yCenter - reinforcement.zPosition,
                        reinforcement.Rebar.NominelDiameter));
            }

            return rebarCrossSectionDrawModels;
        }

        private IEnumerable<LongitudinalRebarDescriptionDrawModel> ConvertToLongitudinalRebarDescriptionDrawModel()
        {
            List<LongitudinalRebarDescriptionDrawModel> longitudinalReinforcementDrawModels = new List<LongitudinalRebarDescriptionDrawModel>();

            foreach (var reinforcement in Model.WebReinforcementList)
            {
                // The label elevation is c, or Height - c when the reference is Bottom: with
                // Height 600 and c = 50 measured from the bottom, it is 550.
                var elevation = reinforcement.c;
                if (reinforcement.Reference == VerticalAlignment.Bottom)
                    elevation = Model.Height - reinforcement.c;

                // The label layout is computed across the flange width with Model.StirrupSize,
                // whatever UseStirrups is.
                var elevationRebarDrawModels = _concreteSectionServices.GetLongitudinalReinforcementForRectangularCrossSection(
                    Model.Height, Model.WidthFlange, Model.Cover, Model.StirrupSize, (double)reinforcement.n, reinforcement.Size, elevation);

                // Take(1) keeps a single label per row, at the first generated bar's Item2. A row
                // that yields no positions gets no label.
                foreach (var item in elevationRebarDrawModels.ToList().Take(1))
                {
                    longitudinalReinforcementDrawModels.Add(new LongitudinalRebarDescriptionDrawModel(
                        $"{reinforcement.n}{Model.LongitudinalReinforcementName}" + UnitService.GeometryConverter.GetDisplayString(reinforcement.Size),
                        item!.Item2));
                }

            }

            // Flange labels come after the web labels. AddRange accepts the flange list because
            // its element type converts to the base label type.
            longitudinalReinforcementDrawModels.AddRange(ConvertToFlangeLongitudinalRebarDescriptionDrawModel());

            return longitudinalReinforcementDrawModels;
        }
        private IEnumerable<FlangeLongitudinalRebarDescriptionDrawModel> ConvertToFlangeLongitudinalRebarDescriptionDrawModel()
        {
            List<FlangeLongitudinalRebarDescriptionDrawModel> flangeLongitudinalRebarDescriptionDrawModels = new List<FlangeLongitudinalRebarDescriptionDrawModel>();

            // Half the height minus half the flange thickness is added to each wall-relative label
            // elevation: with Height 600 and a flange 150 thick, the offset is 225.
            var elevation = Model.Height / 2 - Model.ThicknessFlange / 2;

            // Layer 1 is laid out in a wall as thick as the flange and as wide as it, placed at
            // its own c.
            var flangeReinforcement1Elevations =
                _concreteSectionServices.GetLongitudinalReinforcementForWall(
                    Model.ThicknessFlange, Model.WidthFlange, Model.FlangeReinforcement1.Spacing, Model.FlangeReinforcement1.Size, Model.FlangeReinforcement1.c);

            foreach (var item in flangeReinforcement1Elevations.ToList().Take(1))
            {
                flangeLongitudinalRebarDescriptionDrawModels.Add(new FlangeLongitudinalRebarDescriptionDrawModel(
                    $"{Model.LongitudinalReinforcementName}" + UnitService.GeometryConverter.GetDisplayString(Model.FlangeReinforcement1.Size) + "/" +
                    UnitService.GeometryConverter.GetDisplayString(Model.FlangeReinforcement1.Spacing), elevation + item!.Item2));
            }
            // The second flange layer is optional, and when it is absent no label is added for it.
            if (Model.FlangeReinforcement2 != null)
            {

                var flangeReinforcement2Elevations =
                    _concreteSectionServices.GetLongitudinalReinforcementForWall(
                        Model.ThicknessFlange, Model.WidthFlange, Model.FlangeReinforcement2.Spacing, Model.FlangeReinforcement2.Size, Model.ThicknessFlange - Model.FlangeReinforcement2.c);

                foreach (var item in flangeReinforcement2Elevations.ToList().Take(1))
                {
                    flangeLongitudinalRebarDescriptionDrawModels.Add(new FlangeLongitudinalRebarDescriptionDrawModel(
                        $"{Model.LongitudinalReinforcementName}" + UnitService.GeometryConverter.GetDisplayString(Model.FlangeReinforcement2.Size) + "/" +
                    UnitService.GeometryConverter.GetDisplayString(Model.FlangeReinforcement2.Spacing), elevation + item!.Item2));
                }
            }

            return flangeLongitudinalRebarDescriptionDrawModels;
        }
        private RectangularStirrupsDrawModel? GetStirrupsDrawModel()
        {
            if (!Model.UseStirrups)
                return null;

            var stirrupsName =
                 Model.StirrupName + UnitService.GeometryConverter.GetDisplayString(Model.StirrupSize) + "/" +
                    UnitService.GeometryConverter.GetDisplayString(Model.StirrupSpacing);

            // The rectangle encloses the web inside the cover. With WidthFlange 800, WidthWeb 300,
            // cover 30 and Height 600, x runs from 280 to 520 and y from 30 to 570. The mandrel
            // diameter depends on size, standard and steel class.
            var drawModel = new RectangularStirrupsDrawModel(
                (Model.WidthFlange - Model.WidthWeb) / 2 + Model.Cover, (Model.WidthFlange + Model.WidthWeb) / 2 - Model.Cover, 0 + Model.Cover, Model.Height - Model.Cover,
                Model.StirrupSize, _sectionServices.GetMendrelDiameter(Model.StirrupSize, Model.StirrupStandard, Model.StirrupSteelClass), stirrupsName!);

            return drawModel;
        }
        private List<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModels()
        {
            // When stirrups are off, the layout service gets a stirrup size of zero.
            var stirrupSize = Model.UseStirrups ? Model.StirrupSize : 0;

            List<RebarCrossSectionDrawModel> rebarCrossSectionDrawModels = new List<RebarCrossSectionDrawModel>();

            double xCenter = Model.WidthFlange / 2;
            double yCenter = Model.Height / 2;

            foreach (var reinforcement in Model.WebReinforcementList)
            {
                var elevation = reinforcement.c;
                // Here the elevation is flipped to Height - c when the reference is Top.
                if (reinforcement.Reference == VerticalAlignment.Top)
                    elevation = Model.Height - reinforcement.c;

                // Web bars are laid out across the web width, and their Item1 and Item2 are both
                // added to the centre offsets.
                var elevationRebarDrawModels = _concreteSectionServices.GetLongitudinalReinforcementForRectangularCrossSection(
                    Model.Height, Model.WidthWeb, Model.Cover, stirrupSize, (double)reinforcement.n, reinforcement.Size, elevation);

                foreach (var item in elevationRebarDrawModels)
                {
                    rebarCrossSectionDrawModels.Add(new RebarCrossSectionDrawModel(item!.Item1 + xCenter, item!.Item2 + yCenter, reinforcement.Size));
                }
            }
            // Flange bars are appended after the web bars. AddRange accepts them because the
            // flange bar type converts to the base bar type.
            rebarCrossSectionDrawModels.AddRange(GetFlangeRebarCrossSectionDrawModels());
            return rebarCrossSectionDrawModels;
        }
        private List<FlangeRebarCrossSectionDrawModel> GetFlangeRebarCrossSectionDrawModels()
        {
            List<FlangeRebarCrossSectionDrawModel> rebarCrossSectionDrawModels = new List<FlangeRebarCrossSectionDrawModel>();

            double xCenter = Model.WidthFlange / 2;
            double yCenter = Model.Height / 2;

            var flangeReinforcement1Elevations =
                _concreteSectionServices.GetLongitudinalReinforcementForWall(
                    Model.Height, Model.WidthFlange, Model.FlangeReinforcement1.Spacing, Model.FlangeReinforcement1.Size, Model.FlangeReinforcement1.c);

            foreach (var elevationRebarDrawModel in flangeReinforcement1Elevations)
            {
                rebarCrossSectionDrawModels.Add(new FlangeRebarCrossSectionDrawModel(
                    elevationRebarDrawModel!.Item1 + xCenter, yCenter - elevationRebarDrawModel!.Item2 , Model.FlangeReinforcement1.Size));
            }

            if (Model.FlangeReinforcement2 != null)
            {

                var flangeReinforcement2Elevations =
                    _concreteSectionServices.GetLongitudinalReinforcementForWall(
                        Model.Height, Model.WidthFlange, Model.FlangeReinforcement2.Spacing, Model.FlangeReinforcement2.Size, Model.ThicknessFlange - Model.FlangeReinforcement2.c);

                foreach (var elevationRebarDrawModel in flangeReinforcement2Elevations)
                {
                    rebarCrossSectionDrawModels.Add(new FlangeRebarCrossSectionDrawModel(
                        elevationRebarDrawModel!.Item1 + xCenter, yCenter - elevationRebarDrawModel!.Item2 , Model.FlangeReinforcement2.Size));
                }
            }

            return rebarCrossSectionDrawModels;
        }
    }
}

/*
 * Builds a CircularConcreteSectionDrawer from the editable circular-section view model rather than
 * from a finished section. Bar positions are not stored on the view model. They are computed on
 * each Adapt call by ConcreteSectionServices from bar count, diameter, bar size, cover and, when
 * stirrups are enabled, stirrup size, and are then shifted by the radius. The label and stirrup
 * ring are assembled from the view model's display names and sizes.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.Adapters
{
    internal class CircularConcreteViewModelAdapter : IConcreteSectionDrawingAdapter
    {
        /// <summary>
        /// Static, so one service instance is shared by every adapter of this type.
        /// </summary>
        private static ConcreteSectionServices _concreteSectionServices = new ConcreteSectionServices();
        private static ConcreteSectionServices _sectionServices = new ConcreteSectionServices();

        public CircularConcreteViewModelAdapter(CircularConcreteViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public CircularConcreteViewModel ViewModel { get; }

        public ConcreteSectionDrawer Adapt(Canvas canvas)
        {
            var longDescription = ConvertToLongitudinalRebarDescriptionDrawModel();
            var rebarCrossSectionDrawModels = GetRebarCrossSectionDrawModels();
            var stirrupsDrawModel = GetStirrupsDrawModel();

            return
                new CircularConcreteSectionDrawer(canvas, ViewModel.Diameter, rebarCrossSectionDrawModels,
                    stirrupsDrawModel, longDescription);
        }

        /// <summary>
        /// Takes each bar's size from its own rebar, whereas the private overload uses the view
        /// model's single bar size.
        /// </summary>
        public IEnumerable<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModels(
            IEnumerable<BelveZa.Concrete.Library.Models.Reinforcement.LongitudinalReinforcement
            > longitudinals)
        {
            var models = new List<RebarCrossSectionDrawModel>();

            var ox = ViewModel.Diameter / 2;
            var oy = ViewModel.Diameter / 2;

            foreach (var longitudinal in longitudinals)
            {
                models.Add(
                    new RebarCrossSectionDrawModel(
                        longitudinal.yPosition + ox,
                        longitudinal.zPosition + oy,
                        longitudinal.Rebar.NominelDiameter));
            }

            return models;
        }

        private string ConvertToLongitudinalRebarDescriptionDrawModel()
        {
            // Bar count, reinforcement name and size display string are concatenated with no
            // separators.
            var str = ViewModel.LongReinforcement.n.ToString() +
                      ViewModel.LongitudinalReinforcementName +
                      UnitService.GeometryConverter.GetDisplayString(ViewModel.LongReinforcement.Size, false);

            return str;
        }

        private CircularStirrupsDrawModel? GetStirrupsDrawModel()
        {
            // With stirrups switched off no ring model is produced.
            if (!ViewModel.UseStirrups)
                return null;

            var str = $"{ViewModel.StirrupName}" +
                      $"{UnitService.GeometryConverter.GetDisplayString(ViewModel.StirrupSize, false)}/" +
                      $"{UnitService.GeometryConverter.GetDisplayString(ViewModel.StirrupSpacing, false)}";

            // The ring diameter is the outer diameter less two covers: Diameter 300 with cover 25
            // gives 250.
            var stirrupsDrawModel =
                new CircularStirrupsDrawModel(ViewModel.Diameter - ViewModel.Cover * 2, ViewModel.StirrupSize, str);

            return stirrupsDrawModel;
        }

        private List<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModels()
        {
            // The layout call receives the stirrup size only when stirrups are used; otherwise it
            // receives 0.
            var d35Stir = ViewModel.UseStirrups ? ViewModel.StirrupSize : 0;
            var models = new List<RebarCrossSectionDrawModel>();

            var ox = ViewModel.Diameter / 2;
            var oy = ViewModel.Diameter / 2;

            var longitudinals = _concreteSectionServices.GetLongitudinalReinforcementForCircularCrossSection(
                ViewModel.LongReinforcement.n, ViewModel.Diameter, ViewModel.LongReinforcement.Size, ViewModel.Cover,
                d35Stir);

            foreach (var longitudinal in longitudinals)
            {
                // Z is not mirrored here, and every bar is drawn at the view model's size. With
                // Diameter 300, a bar at (−100, 0) is placed at (50, 150).
                models.Add(new RebarCrossSectionDrawModel(
                    longitudinal.Y + ox,
                    longitudinal.Z + oy,
                    ViewModel.LongReinforcement.Size));
            }

            return models;
        }
    }
}

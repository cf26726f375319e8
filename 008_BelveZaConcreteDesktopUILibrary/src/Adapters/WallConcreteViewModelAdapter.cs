/*
 * Turns a WallConcreteViewModel into a WallConcreteSectionDrawer for a WPF Canvas. Adapt asks
 * ConcreteSectionServices for the bar positions of Reinforcement1 and, when Reinforcement2 is set,
 * of a second layer. It converts those positions twice: into one text label per layer and into one
 * circle model per bar. The public overload converts already positioned LongitudinalReinforcement
 * items instead. The view model is read on every call, so edits to it show up the next time Adapt
 * runs.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.Adapters
{
    internal class WallConcreteViewModelAdapter : IConcreteSectionDrawingAdapter
    {
        public WallConcreteViewModelAdapter(WallConcreteViewModel viewModel)
        {
            Model = viewModel;
        }
        public WallConcreteViewModel Model { get; }
        ConcreteSectionServices _concreteSectionServices = new ConcreteSectionServices();
        ShearReinforcementLayupService _shearReinforcementLayupService = new ShearReinforcementLayupService();

        /// <summary>
        /// Reinforcement1 is dereferenced without a null check in both helpers, so it must be set
        /// before Adapt is called; Reinforcement2 may be null, which leaves out the second layer.
        /// </summary>
        public ConcreteSectionDrawer Adapt(Canvas canvas)
        {
            var longitudinalRebarDescriptionDrawModels = ConvertToLongitudinalRebarDescriptionDrawModel();
            var rebarCrossSectionDrawModels = GetRebarCrossSectionDrawModels();

            return new WallConcreteSectionDrawer(canvas,
                Model.Thickness,
                Model.Width,
                rebarCrossSectionDrawModels,
                longitudinalRebarDescriptionDrawModels);
        }

        /// <summary>
        /// Shifts each bar's y and z position by half the width and half the thickness and uses the
        /// bar's own NominelDiameter. Example: Width 1000, Thickness 200, yPosition -450 and
        /// zPosition 60 give (50, 160). Unlike the private overload, z is added to half the
        /// thickness rather than subtracted from it.
        /// </summary>
        public IEnumerable<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModels(IEnumerable<LongitudinalReinforcement> longitudinals)
        {
            var rebarCrossSectionDrawModels = new List<RebarCrossSectionDrawModel>();

            var halfWidth = Model.Width / 2;
            var halfDepth = Model.Thickness / 2;

            foreach (var item in longitudinals)
            {
                rebarCrossSectionDrawModels.Add(new RebarCrossSectionDrawModel(item.yPosition + halfWidth,
                    item.zPosition + halfDepth,
                    item.Rebar.NominelDiameter));
            }


            return rebarCrossSectionDrawModels;
        }

        /// <summary>
        /// Produces at most one label per layer. Take(1) keeps only the first bar the service
        /// returns, and the label is placed at that bar's Y. The text is the reinforcement name,
        /// then size, "/", and spacing. An empty result from the service gives no label for that
        /// layer.
        /// </summary>
        private IEnumerable<LongitudinalRebarDescriptionDrawModel> ConvertToLongitudinalRebarDescriptionDrawModel()
        {
            var longitudinalRebarDescriptionDrawModels = new List<LongitudinalRebarDescriptionDrawModel>();

            var rebarDistances1 = _concreteSectionServices.GetLongitudinalReinforcementForWall(Model.Thickness,
                Model.Width,
                Model.Reinforcement1.Spacing,
                Model.Reinforcement1.Size,
                Model.Reinforcement1.c);

            foreach (var item in rebarDistances1.Take(1))
            {
                longitudinalRebarDescriptionDrawModels.Add(new LongitudinalRebarDescriptionDrawModel(Model.LongitudinalReinforcementName
                    + GeometryConverter.GetDisplayString(Model.Reinforcement1.Size)
                    + "/"
                    + GeometryConverter.GetDisplayString(Model.Reinforcement1.Spacing),
                    item.Y));
            }
            if (Model.Reinforcement2 != null)
            {
                // The second layer is measured from the opposite face. Where the first layer
                // passes c, this call passes Thickness minus Reinforcement2.c, so Thickness 200
                // and c 40 give 160.
                var rebarDistances2 = _concreteSectionServices.GetLongitudinalReinforcementForWall(Model.Thickness,
                                    Model.Width,
                                    Model.Reinforcement2.Spacing,
                                    Model.Reinforcement2.Size,
                                    Model.Thickness - Model.Reinforcement2.c);

                foreach (var item in rebarDistances2.Take(1))
                {
                    longitudinalRebarDescriptionDrawModels.Add(new LongitudinalRebarDescriptionDrawModel(Model.LongitudinalReinforcementName
                        + GeometryConverter.GetDisplayString(Model.Reinforcement2.Size)
                        + "/"
                        + GeometryConverter.GetDisplayString(Model.Reinforcement2.Spacing),
                        item.Y));
                }
            }


            return longitudinalRebarDescriptionDrawModels;
        }

        /// <summary>
        /// Produces one circle per bar the service returns for each layer, sized by the layer's
        /// Size rather than by a per-bar diameter.
        /// </summary>
        private List<RebarCrossSectionDrawModel> GetRebarCrossSectionDrawModels()
        {
            var rebarCrossSectionDrawModels = new List<RebarCrossSectionDrawModel>();

            var halfWidth = Model.Width / 2;
            var halfDepth = Model.Thickness / 2;

            var rebarDistances1 = _concreteSectionServices.GetLongitudinalReinforcementForWall(Model.Thickness,
                Model.Width,
                Model.Reinforcement1.Spacing,
                Model.Reinforcement1.Size,
                Model.Reinforcement1.c);

            foreach (var item in rebarDistances1)
            {
                // X is shifted by half the width, and Y is mirrored about mid-thickness. For
                // example, Thickness 200 and item.Y 40 give a drawn y of 60.
                rebarCrossSectionDrawModels.Add(new RebarCrossSectionDrawModel(item.X + halfWidth, halfDepth - item.Y, Model.Reinforcement1.Size));
            }
            if (Model.Reinforcement2 != null)
            {
                var rebarDistances2 = _concreteSectionServices.GetLongitudinalReinforcementForWall(Model.Thickness,
                                   Model.Width,
                                   Model.Reinforcement2.Spacing,
                                   Model.Reinforcement2.Size,
                                   Model.Thickness - Model.Reinforcement2.c);
                foreach (var item in rebarDistances2)
                {
                    rebarCrossSectionDrawModels.Add(new RebarCrossSectionDrawModel(item.X + halfWidth, halfDepth - item.Y, Model.Reinforcement2.Size));
                }
            }

            return rebarCrossSectionDrawModels;
        }
    }
}

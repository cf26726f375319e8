/*
 * Builds the summary view model shown for a concrete cross-section. It pairs a UI view model with
 * its matching section type and gathers the material label, concrete strength, dimension rows,
 * stirrup text, longitudinal rebar layer rows and the longitudinal steel fyk string. The public
 * dispatcher tests each supported pair and forwards to a private overload for that pair. Each
 * overload reads geometry and materials from the section and reinforcement layers from the view
 * model. Every number is formatted through the shared UnitService stress and geometry converters,
 * so the strings follow whatever units those converters hold at call time, and each rebar list is
 * sorted by depth before it is returned.
 */
using BelveZa.Concrete.DesktopUI.Library.Models;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.Library.Extension;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services;
using ZenraTor.WPF.Library.Models;
using ZenraTor.WPF.Library.Services;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelveZa.Concrete.DesktopUI.Library.Helpers
{
    public static class ConcreteBeamSummerieHelper
    {
        /// <summary>
        /// The pairs are tested in order and the first match wins, so the rectangular beam pair is
        /// checked before the column and wall pairs, which also take a RectangularConcreteSection.
        /// A null viewModel fails every pattern test and then throws NullReferenceException on
        /// GetType in the final line.
        /// </summary>
        public static ConcreteBeamSummerieViewModel GetConcreteBeamSummerieViewModel(IConcreteViewModel viewModel, IConcreteSection section)
        {
            // Check if viewModel is RectangularConcreteViewModel and section is RectangularConcreteSection
            if (viewModel is RectangularConcreteViewModel concreteViewModel && section is RectangularConcreteSection rectangularSection)
            {
                return GetConcreteBeamSummerieViewModel(concreteViewModel, rectangularSection);
            }

            // Check if viewModel is CircularConcreteViewModel and section is CircularConcreteSection
            if (viewModel is CircularConcreteViewModel circularViewModel && section is CircularConcreteSection circularSection)
            {
                return GetConcreteBeamSummerieViewModel(circularViewModel, circularSection);
            }

            if (viewModel is TShapeConcreteViewModel tConcreteViewModel && section is TShapeConcreteSection tConcreteSection)
            {
                return GetConcreteBeamSummerieViewModel(tConcreteViewModel, tConcreteSection);
            }

            // Check if viewModel is ColumnConcreteViewModel and section is RectangularConcreteSection
            if (viewModel is ColumnConcreteViewModel columnViewModel && section is RectangularConcreteSection ColumnSection)
            {
                return GetConcreteBeamSummerieViewModel(columnViewModel, ColumnSection);
            }

            // Check if viewModel is WallConcreteViewModel and section is RectangularConcreteSection
            if (viewModel is WallConcreteViewModel wallViewModel && section is RectangularConcreteSection wallSection)
            {
                return GetConcreteBeamSummerieViewModel(wallViewModel, wallSection);
            }

            // Reached for any unsupported combination, for example a CircularConcreteViewModel
            // passed with a RectangularConcreteSection.
            throw new ArgumentException($"Unknown input type:{viewModel.GetType()} & {section.GetType()}");
        }

        /// <summary>
        /// Rectangular beam summary. A material named "Custom" is shown with the label "f_{ck}"
        /// instead of its name. The stirrup text comes from the view model's stirrup settings
        /// rather than from the section's shear reinforcements. The last argument is the fyk of the
        /// first longitudinal reinforcement, or an empty string when the section has none.
        /// </summary>
        private static ConcreteBeamSummerieViewModel GetConcreteBeamSummerieViewModel(RectangularConcreteViewModel concreteViewModel, RectangularConcreteSection section)
        {
            return new ConcreteBeamSummerieViewModel(
                section.Material.Name == "Custom" ? "f_{ck}" : section.Material.Name,
                UnitService.StressConverter.GetDisplayString(section.Material.fck),
                new List<ListViewViewModel>()
                {
                    new ListViewViewModel( "b_{w}", UnitService.GeometryConverter.GetDisplayString(section.Width)),
                    new ListViewViewModel("h", UnitService.GeometryConverter.GetDisplayString(section.Height)),
                    new ListViewViewModel("cc", UnitService.GeometryConverter.GetDisplayString(section.MinimumConcreteCover)),
                },
                section.ShearReinforcements.GetFykTitle(),
                section.ShearReinforcements.GetFyk(UnitService.StressConverter),
                concreteViewModel.GetRectangularStirrupsDescription(UnitService.GeometryConverter),
                GetAllRebarsTexts(concreteViewModel, section),
                section is null || !section.LongitudinalReinforcements.Any() ? "" : UnitService.StressConverter.GetDisplayString(section.LongitudinalReinforcements.First().Material.fyk));
        }

        /// <summary>
        /// Returns an empty string when UseStirrups is None. Otherwise it builds name + size + "/"
        /// + spacing, with both values formatted by the converter and its second argument set to
        /// false. For example, name "Custom", a size shown as "10" and a spacing shown as "150"
        /// give "ϕ10/150", and "2ϕ10/150" when four-legged.
        /// </summary>
        public static string GetRectangularStirrupsDescription(this RectangularConcreteViewModel concreteBeam, IUnitConverter<Lenght> GeometryConverter)
        {
            string desc = "";
            if (concreteBeam.UseStirrups != Enums.StirrupsType.None)
            {
                string stirrupName = concreteBeam.StirrupName;
                double stirrupSize = concreteBeam.StirrupSize;
                double stirrupSpacing = concreteBeam.StirrupSpacing;

                // The "Custom" name is replaced by the symbol before the leg prefix is added, so a
                // four-legged custom stirrup reads "2ϕ".
                if (stirrupName == "Custom")
                {
                    stirrupName = "ϕ";
                }

                // The "2" prefix stays in stirrupName, so the optional second line carries it too.
                if (concreteBeam.UseStirrups == Enums.StirrupsType.FourLegged)
                {
                    stirrupName = "2" + stirrupName;
                }

                desc += stirrupName + GeometryConverter.GetDisplayString(stirrupSize, false) + "/" + GeometryConverter.GetDisplayString(stirrupSpacing, false);

                // A second line is added only when both StirrupSize2 and StirrupSpacing2 have
                // values. If only one is set, the text stays on one line.
                if (concreteBeam.StirrupSize2.HasValue && concreteBeam.StirrupSpacing2.HasValue)
                {
                    double stirrupSize2 = concreteBeam.StirrupSize2.Value;
                    double stirrupSpacing2 = concreteBeam.StirrupSpacing2.Value;
                    // The separator is a space followed by a newline, so the second stirrup set
                    // appears on its own line.
                    desc += $" \n";
                    desc += stirrupName + GeometryConverter.GetDisplayString(stirrupSize2, false) + "/" + GeometryConverter.GetDisplayString(stirrupSpacing2, false);
                }
            }

            return desc;
        }


    

        /// <summary>
        /// Produces one row per reinforcement view model. Each row has a depth measured from the
        /// top face, its formatted text and the layer description. Every item is cast to
        /// ReinforcementViewModel, so any other type throws InvalidCastException.
        /// </summary>
        private static List<RebarsTextViewModel> GetAllRebarsTexts(RectangularConcreteViewModel viewModel, RectangularConcreteSection section)
        {
            var rebarsTexts = new List<RebarsTextViewModel>();

            foreach (var item in ((IConcreteViewModel)viewModel).GetAllReinforcementViewModels())
            {
                double depth = ((ReinforcementViewModel)item).c;
                // Layers in ReinforcementBottomList store c from the bottom face, so they are
                // turned into depths from the top. Other layers keep c as is.
                if (viewModel.ReinforcementBottomList.Contains(item))
                {
                    // For example, Height 500 and c 50 in the bottom list give depth 450.
                    depth = viewModel.Height - depth;
                }
  

          

                string depthText = UnitService.GeometryConverter.GetDisplayString(depth);
                rebarsTexts.Add(new RebarsTextViewModel(item.GetRebarLayerDescription(section), depthText, depth));
            }

            // Order the rebarsTexts list by depth
            var orderedRebarsTexts = rebarsTexts.OrderBy(item => item.d).ToList();

            return orderedRebarsTexts;
        }

        /// <summary>
        /// Column summary. It matches the rectangular beam summary except that the stirrup text
        /// comes from the section's ShearReinforcements instead of the view model.
        /// </summary>
        private static ConcreteBeamSummerieViewModel GetConcreteBeamSummerieViewModel(ColumnConcreteViewModel concreteViewModel, RectangularConcreteSection section)
        {
            return new ConcreteBeamSummerieViewModel(
                section.Material.Name == "Custom" ? "f_{ck}" : section.Material.Name,
                UnitService.StressConverter.GetDisplayString(section.Material.fck),
                new List<ListViewViewModel>()
                {
                    new ListViewViewModel( "b_{w}", UnitService.GeometryConverter.GetDisplayString(section.Width)),
                    new ListViewViewModel("h", UnitService.GeometryConverter.GetDisplayString(section.Height)),
                    new ListViewViewModel("cc", UnitService.GeometryConverter.GetDisplayString(section.MinimumConcreteCover)),
                },
                section.ShearReinforcements.GetFykTitle(),
                section.ShearReinforcements.GetFyk(UnitService.StressConverter),
                section.ShearReinforcements.GetStirrupsDescription(UnitService.GeometryConverter),
                GetAllRebarsTexts(concreteViewModel, section),
                section is null || !section.LongitudinalReinforcements.Any() ? "" : UnitService.StressConverter.GetDisplayString(section.LongitudinalReinforcements.First().Material.fyk));
        }



        /// <summary>
        /// Column layers are built from computed bar positions rather than from stored c values.
        /// ConcreteSectionServices returns (x, y) positions from Height, Width, Cover, the stirrup
        /// diameter and the bar sizes. The positions are grouped by y, and each group becomes one
        /// row. Grouping uses exact double equality, so bars whose y differs even slightly produce
        /// separate rows.
        /// </summary>
        private static List<RebarsTextViewModel> GetAllRebarsTexts(ColumnConcreteViewModel viewModel, RectangularConcreteSection section)
        {

            // When UseStirrups is false, a stirrup diameter of 0 is passed to every position
            // calculation.
            var stirrupDiameter = viewModel.UseStirrups ? viewModel.StirrupSize : 0;

            var rebarsTexts = new List<RebarsTextViewModel>();
            var sectionService = new ConcreteSectionServices();

            // When the top/bottom bars have the same size as the corner bars, they are folded into
            // the corner rows instead of being listed separately. In that case the top/bottom
            // positions are never computed.
            if (viewModel.ReinforcementTopBottom.Size == viewModel.ReinforcementCorners.Size)
            {
                IEnumerable<(double x, double y)> cornersReinforcementPositions = sectionService.GetCornersLongitudinalReinforcementForColumnCrossSection(viewModel.Height, viewModel.Width, viewModel.Cover, stirrupDiameter, viewModel.ReinforcementCorners.Size);
                var grouppedCornersReinforcementPositions = cornersReinforcementPositions.GroupBy(item => item.y);

                foreach (var g in grouppedCornersReinforcementPositions)
                {
                    // Depth is Height / 2 - y, which makes y relative to mid-height. For example,
                    // Height 400 gives depth 50 for y = 150 and depth 350 for y = -150.
                    double depth = viewModel.Height / 2 - g.Key;
                    string depthText = UnitService.GeometryConverter.GetDisplayString(depth);
                    // The first constructor argument is 2 + ReinforcementTopBottom.n, so with n =
                    // 3 each corner row is described with 5 and the corner bar size.
                    var l = new ReinforcementViewModel(2 + viewModel.ReinforcementTopBottom.n, viewModel.ReinforcementCorners.Size, 0, true);
                    rebarsTexts.Add(new RebarsTextViewModel(l.GetRebarLayerDescription(section), depthText, depth));
                }
            }
            else
            {
                IEnumerable<(double x, double y)> cornersReinforcementPositions = sectionService.GetCornersLongitudinalReinforcementForColumnCrossSection(viewModel.Height, viewModel.Width, viewModel.Cover, stirrupDiameter, viewModel.ReinforcementCorners.Size);
                var grouppedCornersReinforcementPositions = cornersReinforcementPositions.GroupBy(item => item.y);

                foreach (var g in grouppedCornersReinforcementPositions)
                {
                    double depth = viewModel.Height / 2 - g.Key;
                    string depthText = UnitService.GeometryConverter.GetDisplayString(depth);
                    // When sizes differ, each corner row is built with 2 and the corner size only.
                    // The top/bottom bars get their own rows below.
                    var l = new ReinforcementViewModel(2, viewModel.ReinforcementCorners.Size, 0, true);
                    rebarsTexts.Add(new RebarsTextViewModel(l.GetRebarLayerDescription(section), depthText, depth));
                }

                // The top/bottom rows reuse the view model's own ReinforcementTopBottom
                // description. A row at the same y as a corner row gives a second entry with equal
                // depth, and the stable sort keeps the corner entry first.
                IEnumerable<(double x, double y)> topBottomReinforcementPositions = sectionService.GetTopBottomLongitudinalReinforcementForColumnCrossSection(viewModel.Height, viewModel.Width, viewModel.Cover, stirrupDiameter, viewModel.ReinforcementCorners.Size, viewModel.ReinforcementTopBottom.n, viewModel.ReinforcementTopBottom.Size); 
                var grouppedTopBottomReinforcementPositions = topBottomReinforcementPositions.GroupBy(item => item.y);
                foreach (var g in grouppedTopBottomReinforcementPositions)
                {
                    double depth = viewModel.Height / 2 - g.Key;
                    string depthText = UnitService.GeometryConverter.GetDisplayString(depth);
                    rebarsTexts.Add(new RebarsTextViewModel(viewModel.ReinforcementTopBottom.GetRebarLayerDescription(section), depthText, depth));
                }

            }


            // Side bars are computed in both branches. Each y group gets a row built with 2 and
            // the side bar size.
            IEnumerable<(double x, double y)> reinforcementPositions = sectionService.GetSidesLongitudinalReinforcementForColumnCrossSection(viewModel.Height, viewModel.Width, viewModel.Cover, stirrupDiameter, viewModel.ReinforcementCorners.Size, viewModel.ReinforcementSides.n, viewModel.ReinforcementSides.Size); 
            var grouppedReinforcementPositions = reinforcementPositions.GroupBy(item => item.y);
            foreach (var g in grouppedReinforcementPositions)
            {
                double depth = viewModel.Height / 2 - g.Key;
                string depthText = UnitService.GeometryConverter.GetDisplayString(depth);
                var l = new ReinforcementViewModel(2, viewModel.ReinforcementSides.Size, 0, true);
                rebarsTexts.Add(new RebarsTextViewModel(l.GetRebarLayerDescription(section), depthText, depth));
            }
            // Order the rebarsTexts list by depth
            var orderedRebarsTexts = rebarsTexts.OrderBy(item => item.d).ToList();
            return orderedRebarsTexts;
        }

        /// <summary>
        /// Circular summary with rows for diameter and cover only. The section holds at most one
        /// ShearReinforcement. When it is null, the title reads "No stirrups" and the fyk and
        /// stirrup strings are empty.
        /// </summary>
        private static ConcreteBeamSummerieViewModel GetConcreteBeamSummerieViewModel(CircularConcreteViewModel concreteViewModel, CircularConcreteSection section)
        {

            return new ConcreteBeamSummerieViewModel(
            section.Material.Name == "Custom" ? "f_{ck}" : section.Material.Name,
            UnitService.StressConverter.GetDisplayString(section.Material.fck),
            new List<ListViewViewModel>()
            {
                new ListViewViewModel( "D", UnitService.GeometryConverter.GetDisplayString(section.Diameter)),
                new ListViewViewModel("cc", UnitService.GeometryConverter.GetDisplayString(section.ConcreteCover)),
            },
            section.ShearReinforcement is not null ? "f_{yk}" : "No stirrups",
            section.ShearReinforcement is not null ? UnitService.StressConverter.GetDisplayString(section.ShearReinforcement.Material.fyk) : "",
            section.ShearReinforcement is not null ? section.GetStirrupsDescription(UnitService.GeometryConverter) : "",
            GetAllRebarsTextsForCircular(concreteViewModel, section),
              section is null || !section.LongitudinalReinforcements.Any() ? "" : UnitService.StressConverter.GetDisplayString(section.LongitudinalReinforcements.First().Material.fyk));
        }

        /// <summary>
        /// Circular layers get an empty depth text. Their c value is used only as the sort key.
        /// Every item is cast to ReinforcementViewModel, so any other type throws
        /// InvalidCastException.
        /// </summary>
        private static List<RebarsTextViewModel> GetAllRebarsTextsForCircular(CircularConcreteViewModel viewModel, CircularConcreteSection section)
        {
            var rebarsTexts = new List<RebarsTextViewModel>();

            foreach (var item in ((IConcreteViewModel)viewModel).GetAllReinforcementViewModels())
            {
                double depth = ((ReinforcementViewModel)item).c;
                var depthText = "";
                rebarsTexts.Add(new RebarsTextViewModel(item.GetRebarLayerDescription(section), depthText, depth));
            }

            // Order the rebarsTexts list by depth
            var orderedRebarsTexts = rebarsTexts.OrderBy(item => item.d).ToList();

            return orderedRebarsTexts;
        }

        /// <summary>
        /// T-shaped summary with rows for flange width, flange thickness, web width (labelled
        /// "t_{w}"), height and cover. The interpolated string around the material label yields the
        /// same text as the plain ternary used by the other overloads. Stirrup text comes from the
        /// view model.
        /// </summary>
        private static ConcreteBeamSummerieViewModel GetConcreteBeamSummerieViewModel(TShapeConcreteViewModel concreteViewModel, TShapeConcreteSection section)
        {
            return new ConcreteBeamSummerieViewModel(
               $"{((section.Material.Name == "Custom") ? "f_{ck}" : section.Material.Name)}",
               UnitService.StressConverter.GetDisplayString(section.Material.fck),
               new List<ListViewViewModel>()
               {
                   new ListViewViewModel( "b_{f}", UnitService.GeometryConverter.GetDisplayString(section.WidthFlange) ),
                   new ListViewViewModel( "t_{f}", UnitService.GeometryConverter.GetDisplayString(section.ThicknessFlange) ),
                   new ListViewViewModel( "t_{w}", UnitService.GeometryConverter.GetDisplayString(section.WidthWeb) ),
                   new ListViewViewModel( "h", UnitService.GeometryConverter.GetDisplayString(section.Height) ),
                   new ListViewViewModel("cc", UnitService.GeometryConverter.GetDisplayString(section.ConcreteCover)),
               },
               section.ShearReinforcements.GetFykTitle(),
               section.ShearReinforcements.GetFyk(UnitService.StressConverter),
               concreteViewModel.GetTShapeStirrupsDescription(UnitService.GeometryConverter),
               GetAllRebarsTexts(concreteViewModel, section),
             section is null || !section.LongitudinalReinforcements.Any() ? "" : UnitService.StressConverter.GetDisplayString(section.LongitudinalReinforcements.First().Material.fyk));
        }

        /// <summary>
        /// Same format as the rectangular version, but UseStirrups is a plain flag and there is no
        /// four-legged "2" prefix. Returns an empty string when the flag is false.
        /// </summary>
        public static string GetTShapeStirrupsDescription(this TShapeConcreteViewModel concreteBeam, IUnitConverter<Lenght> GeometryConverter)
        {

            string desc = "";

            if (concreteBeam.UseStirrups)
            {

                string stirrupName = concreteBeam.StirrupName;
                double stirrupSize = concreteBeam.StirrupSize;
                double stirrupSpacing = concreteBeam.StirrupSpacing;

                if (stirrupName == "Custom")
                {
                    stirrupName = "ϕ";
                }

                desc += $"{stirrupName}{GeometryConverter.GetDisplayString(stirrupSize, false)}/{GeometryConverter.GetDisplayString(stirrupSpacing, false)}";

                // As in the rectangular version, both StirrupSize2 and StirrupSpacing2 must be set
                // for the second line to appear.
                if (concreteBeam.StirrupSize2.HasValue && concreteBeam.StirrupSpacing2.HasValue)
                {

                    double stirrupSize2 = concreteBeam.StirrupSize2.Value;
                    double stirrupSpacing2 = concreteBeam.StirrupSpacing2.Value;
                    desc += $" \n";
                    desc += $"{stirrupName}{GeometryConverter.GetDisplayString(stirrupSize2, false)}/{GeometryConverter.GetDisplayString(stirrupSpacing2, false)}";

                }
            }
            return desc;
        }

        /// <summary>
        /// T-shape layers come in two kinds, each with its own rule for turning c into a depth from
        /// the top. The first matching type test decides which rule applies. Any other item type
        /// throws ArgumentException.
        /// </summary>
        private static List<RebarsTextViewModel> GetAllRebarsTexts(TShapeConcreteViewModel viewModel, TShapeConcreteSection section)
        {
            var rebarsTexts = new List<RebarsTextViewModel>();

            foreach (var item in ((IConcreteViewModel)viewModel).GetAllReinforcementViewModels())
            {
                if (item is DirectionalReinforcementViewModel dr)
                {
                    double depth = dr.c;
                    // Directional layers referenced to the bottom face are flipped: Height 600 and
                    // c 40 give depth 560.
                    if (dr.Reference == System.Windows.VerticalAlignment.Bottom)
                        depth = viewModel.Height - dr.c;


                    string depthText = UnitService.GeometryConverter.GetDisplayString(depth);
                    rebarsTexts.Add(new RebarsTextViewModel(item.GetRebarLayerDescription(section), depthText, depth));
                }
                else if (item is ReinforcementLayerViewModel rl)
                {
                    double depth = rl.c;
                    // Only the layer that is FlangeReinforcement2 is measured from the flange's
                    // lower face: ThicknessFlange 150 and c 30 give depth 120. Other layers keep
                    // c.
                    if (viewModel.FlangeReinforcement2 == item)
                    {
                        depth = viewModel.ThicknessFlange - depth;
                    }
                    string depthText = UnitService.GeometryConverter.GetDisplayString(depth);
                    rebarsTexts.Add(new RebarsTextViewModel(item.GetRebarLayerDescription(section), depthText, depth));
                }
                else
                    throw new ArgumentException($"Unknown reinforcement type: {item.GetType()}");

            }

            // Order the rebarsTexts list by depth
            var orderedRebarsTexts = rebarsTexts.OrderBy(item => item.d).ToList();

            return orderedRebarsTexts;
        }

        /// <summary>
        /// Wall summary. The section's Height is shown under the label "t", and the stirrup text
        /// comes from the section's ShearReinforcements.
        /// </summary>
        private static ConcreteBeamSummerieViewModel GetConcreteBeamSummerieViewModel(WallConcreteViewModel concreteViewModel, RectangularConcreteSection section)
        {
            return new ConcreteBeamSummerieViewModel(
              section.Material.Name == "Custom" ? "f_{ck}" : section.Material.Name,
              UnitService.StressConverter.GetDisplayString(section.Material.fck),
              new List<ListViewViewModel>()
              {
                    new ListViewViewModel( "b_{w}", UnitService.GeometryConverter.GetDisplayString(section.Width)),
                    new ListViewViewModel("t", UnitService.GeometryConverter.GetDisplayString(section.Height)),
                    new ListViewViewModel("cc", UnitService.GeometryConverter.GetDisplayString(section.MinimumConcreteCover)),
              },
              section.ShearReinforcements.GetFykTitle(),
              section.ShearReinforcements.GetFyk(UnitService.StressConverter),
              section.ShearReinforcements.GetStirrupsDescription(UnitService.GeometryConverter),
              GetAllRebarsTexts(concreteViewModel, section),
              section is null || !section.LongitudinalReinforcements.Any() ? "" : UnitService.StressConverter.GetDisplayString(section.LongitudinalReinforcements.First().Material.fyk));
        }


        /// <summary>
        /// Every item is cast to ReinforcementLayerViewModel, so any other type throws
        /// InvalidCastException. Depths use viewModel.Thickness, not the section's Height shown as
        /// "t" in the summary.
        /// </summary>
        private static List<RebarsTextViewModel> GetAllRebarsTexts(WallConcreteViewModel viewModel, RectangularConcreteSection section)
        {
            var rebarsTexts = new List<RebarsTextViewModel>();

            foreach (var item in ((IConcreteViewModel)viewModel).GetAllReinforcementViewModels())
            {
                var rl = (ReinforcementLayerViewModel)item;
                double depth = rl.c;
                // Only Reinforcement2 is measured from the opposite face: Thickness 200 and c 40
                // give depth 160. Other layers keep c.
                if (viewModel.Reinforcement2 == item)
                {
                    depth = viewModel.Thickness - depth;
                }
                string depthText = UnitService.GeometryConverter.GetDisplayString(depth);
                rebarsTexts.Add(new RebarsTextViewModel(item.GetRebarLayerDescription(section), depthText, depth));
            }

            // Order the rebarsTexts list by depth
            var orderedRebarsTexts = rebarsTexts.OrderBy(item => item.d).ToList();

            return orderedRebarsTexts;
        }



    }
}

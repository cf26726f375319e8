/*
 * Converts a V1 wall model into the V2 wall data model by copying each value across field by
 * field. The entry point ToV2 on a Wall passes its scalar values straight to the V2 constructor
 * and routes openings, stringer settings and load combinations through private overloads. Each
 * load combination in turn converts its four load lists through their own overloads. Every
 * collection overload walks its input once and returns a new List, so the V2 collections are built
 * in full at call time rather than lazily.
 */
using System.Collections.Generic;
using DeprecatedV1 = CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V1.Models;
using DeprecatedV2 = CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Models;

namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V1.Extensions
{
    internal static class WallExtensions
    {
        /// <summary>
        /// Arguments are positional, so their order must match the V2 constructor's parameter list
        /// exactly; swapping two of the double values would still compile. The last argument is a
        /// target-typed new() that creates a default instance of whatever type the V2 constructor's
        /// final parameter takes, because nothing from the V1 model feeds it. Version is not passed
        /// on.
        /// </summary>
        internal static DeprecatedV2.CyveVikWallDataModel ToV2(this DeprecatedV1.Wall model) => new
        (
            model.Width,
            model.Height,
            model.StringerDistanceLeft,
            model.StringerDistanceTop,
            model.StringerDistanceRight,
            model.StringerDistanceBottom,
            ToV2(model.Openings),
            ToV2(model.StringerSettings),
            ToV2(model.LoadCombinations),
            model.MaxCompression,
            model.XDistanceLeftAnchorage,
            model.XDistanceRightAnchorage,
            model.CalculateReaction,
            new()
        );

        /// <summary>
        /// Builds the list eagerly; an empty input gives an empty list, and a null input throws as
        /// soon as foreach starts enumerating it.
        /// </summary>
        private static IEnumerable<DeprecatedV2.Opening> ToV2(this IEnumerable<DeprecatedV1.Opening> model)
        {
            var newModel = new List<DeprecatedV2.Opening>();
            foreach (var item in model)
            {
                newModel.Add(ToV2(item));
            }
            return newModel;
        }

        /// <summary>
        /// Corner coordinates and the four stringer distances are copied unchanged, with no check
        /// against the wall's size.
        /// </summary>
        private static DeprecatedV2.Opening ToV2(this DeprecatedV1.Opening model) => new()
        {
            StringerDistanceBottom = model.StringerDistanceBottom,
            StringerDistanceLeft = model.StringerDistanceLeft,
            StringerDistanceRight = model.StringerDistanceRight,
            StringerDistanceTop = model.StringerDistanceTop,
            X1 = model.X1,
            Y1 = model.Y1,
            X2 = model.X2,
            Y2 = model.Y2,
        };

        private static DeprecatedV2.StringerSettings ToV2(this DeprecatedV1.StringerSettings model) => new()
        {
            UserXValues = model.UserXValues,
            UserYValues = model.UserYValues,
            XDistance = model.XDistance,
            YDistance = model.YDistance,
            XOpening = model.XOpening,
            YOpening = model.YOpening,
        };

        /// <summary>
        /// Follows the same eager pattern, but each item's own ToV2 also converts its nested load
        /// lists, so the whole load tree is built during this call.
        /// </summary>
        private static IEnumerable<DeprecatedV2.LoadCombination> ToV2(this IEnumerable<DeprecatedV1.LoadCombination> model)
        {
            var newModel = new List<DeprecatedV2.LoadCombination>();
            foreach (var item in model)
            {
                newModel.Add(ToV2(item));
            }
            return newModel;
        }

        /// <summary>
        /// The name goes through the V2 constructor, while the four load lists are set by the
        /// initializer and each is converted by its matching list overload.
        /// </summary>
        private static DeprecatedV2.LoadCombination ToV2(this DeprecatedV1.LoadCombination model) => new(model.Name)
        {
            PointLoads = ToV2(model.PointLoads),
            StringerFxLoads = ToV2(model.StringerFxLoads),
            StringerFyLoads = ToV2(model.StringerFyLoads),
            UniformLoads = ToV2(model.UniformLoads),
        };

        private static IEnumerable<DeprecatedV2.PointLoad> ToV2(this IEnumerable<DeprecatedV1.PointLoad> model)
        {
            var newModel = new List<DeprecatedV2.PointLoad>();
            foreach (var item in model)
            {
                newModel.Add(ToV2(item));
            }
            return newModel;
        }

        private static DeprecatedV2.PointLoad ToV2(this DeprecatedV1.PointLoad model) => new()
        {
            ForceFx = model.ForceFx,
            ForceFy = model.ForceFy,
            X = model.X,
            Y = model.Y,
        };

        private static IEnumerable<DeprecatedV2.StringerFxLoad> ToV2(this IEnumerable<DeprecatedV1.StringerFxLoad> model)
        {
            var newModel = new List<DeprecatedV2.StringerFxLoad>();
            foreach (var item in model)
            {
                newModel.Add(ToV2(item));
            }
            return newModel;
        }

        /// <summary>
        /// The span X1 to X2 and its height Y are copied in stored order; nothing here requires X1
        /// to be less than X2.
        /// </summary>
        private static DeprecatedV2.StringerFxLoad ToV2(this DeprecatedV1.StringerFxLoad model) => new()
        {
            Force = model.Force,
            Y = model.Y,
            X2 = model.X2,
            X1 = model.X1,
        };

        private static IEnumerable<DeprecatedV2.StringerFyLoad> ToV2(this IEnumerable<DeprecatedV1.StringerFyLoad> model)
        {
            var newModel = new List<DeprecatedV2.StringerFyLoad>();
            foreach (var item in model)
            {
                newModel.Add(ToV2(item));
            }
            return newModel;
        }

        private static DeprecatedV2.StringerFyLoad ToV2(this DeprecatedV1.StringerFyLoad model) => new()
        {
            Force = model.Force,
            X = model.X,
            Y2 = model.Y2,
            Y1 = model.Y1,
        };

        private static IEnumerable<DeprecatedV2.UniformLoad > ToV2(this IEnumerable<DeprecatedV1.UniformLoad> model)
        {
            var newModel = new List<DeprecatedV2.UniformLoad>();
            foreach (var item in model)
            {
                newModel.Add(ToV2(item));
            }
            return newModel;
        }

        private static DeprecatedV2.UniformLoad ToV2(this DeprecatedV1.UniformLoad model) => new()
        {
            Force = model.Force,
            X2 = model.X2,
            X1 = model.X1,
            Y = model.Y,
        };
    }
}

/*
 * Converts point loads and normal point loads into one list of graphics inputs for a single column
 * axis. Plain point loads come first, then normal ones, each in enumeration order. A plain load
 * puts its strong- or weak-axis value in the third argument, with zero in the second and no
 * direction. A normal load puts its normal load in the second argument, zero in the third, and a
 * direction taken from the sign of that axis's eccentricity.
 */
using DaldaVo.DesktopUI.Enums;
using DaldaVo.Graphics.Library.Models.InputModels;
using DaldaVo.Library.Models.Loads;

namespace DaldaVo.DesktopUI.Services.GraphicsConverters
{
    internal static class PointLoadConverter
    {
        /// <summary>
        /// Each sequence is enumerated once, and empty sequences give an empty list. If the axis
        /// type is unknown, the first item converted throws, so no partial list is returned.
        /// </summary>
        internal static List<PointLoadInput> ConvertToGraphicsPointLoads(
            IEnumerable<PointLoad> pointLoads,
            IEnumerable<NormalPointLoad> normalPointLoads,
            ColumnAxisType axisType
        )
        {
            var output = new List<PointLoadInput>();

            foreach (PointLoad pointLoad in pointLoads)
            {
                output.Add(ConvertToGraphicsPointLoad(pointLoad, axisType));
            }

            foreach (NormalPointLoad pointLoad in normalPointLoads)
            {
                output.Add(ConvertToGraphicsPointLoad(pointLoad, axisType));
            }

            // Null entries are removed before returning, and the null-forgiving operator only lets
            // the compiler accept the list as non-nullable.
            List<PointLoadInput?> tempOutput = output.FindAll(item => item != null);

            return tempOutput!;
        }

        /// <summary>
        /// Overload resolution picks this version for items typed as PointLoad and the next one for
        /// items typed as NormalPointLoad, following the loop variable's declared type.
        /// </summary>
        private static PointLoadInput? ConvertToGraphicsPointLoad(PointLoad pointLoad, ColumnAxisType axisType)
        {
            return axisType switch
            {
                ColumnAxisType.StrongAxis => ConvertToGraphicsStrongAxisPointLoad(pointLoad),
                ColumnAxisType.WeakAxis => ConvertToGraphicsWeakAxisPointLoad(pointLoad),
                _ => throw new Exception($"Failed to ConvertToGraphicsPointLoad: Unknown ColumnAxisType - {axisType}")
            };
        }

        private static PointLoadInput? ConvertToGraphicsPointLoad(NormalPointLoad pointLoad, ColumnAxisType axisType)
        {
            return axisType switch
            {
                ColumnAxisType.StrongAxis => ConvertToGraphicsStrongAxisNormalPointLoad(pointLoad),
                ColumnAxisType.WeakAxis => ConvertToGraphicsWeakAxisNormalPointLoad(pointLoad),
                _ => throw new Exception($"Failed to ConvertToGraphicsPointLoad: Unknown ColumnAxisType - {axisType}")
            };
        }

        private static PointLoadInput? ConvertToGraphicsStrongAxisPointLoad(PointLoad pointLoad)
        {
            // A plain point load has no normal part or direction, so only its strong-axis value
            // reaches the graphics input.
            return new PointLoadInput(pointLoad.Location, 0, pointLoad.StrongAxisLoad, null);
        }

        private static PointLoadInput? ConvertToGraphicsWeakAxisPointLoad(PointLoad pointLoad)
        {
            return new PointLoadInput(pointLoad.Location, 0, pointLoad.WeakAxisLoad, null);
        }

        private static PointLoadInput? ConvertToGraphicsWeakAxisNormalPointLoad(NormalPointLoad normalPointLoad)
        {
            // The direction stays null when the eccentricity is exactly zero. For example,
            // eccentricity 0.1 gives true and -0.1 gives false.
            bool? weakAxisDirection = null;

            if (normalPointLoad.WeakAxisEccentricity > 0) weakAxisDirection = true;
            if (normalPointLoad.WeakAxisEccentricity < 0) weakAxisDirection = false;

            return new PointLoadInput(normalPointLoad.Location, normalPointLoad.NormalLoad, 0, weakAxisDirection);
        }

        private static PointLoadInput? ConvertToGraphicsStrongAxisNormalPointLoad(NormalPointLoad normalPointLoad)
        {
            // This follows the same sign rule as the weak-axis version, but reads the strong-axis
            // eccentricity.
            bool? strongAxisDirection = null;

            if (normalPointLoad.StrongAxisEccentricity > 0) strongAxisDirection = true;
            if (normalPointLoad.StrongAxisEccentricity < 0) strongAxisDirection = false;

            return new PointLoadInput(normalPointLoad.Location, normalPointLoad.NormalLoad, 0, strongAxisDirection);
        }
    }
}

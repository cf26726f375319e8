/*
 * Draws a rotational spring support as one spiral placed at the reference coordinate, and gives
 * the point its reaction is anchored to. The drawing and the reaction point both scale from Size
 * through GetWidth, which is one third of Size. With Size 60 the spiral helper gets 20, and the
 * reaction point starts 30 units along +Y from the reference before RotateAboutReferenceCoordinate
 * is applied.
 */
using DaldaVo.Graphics.Library.Helpers;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports
{
    internal class RotationalSpringSupportShape : SupportShape
    {
        private const double _SpiralRatio = 1.0 / 3.0;

        #region constructor
        internal RotationalSpringSupportShape(Coordinate referenceCoordinate, double size, double rotation) : base(referenceCoordinate, size, rotation)
        {
        }
        #endregion

        #region override
        /// <summary>
        /// The geometry is rebuilt on every read, so a changed Size or reference coordinate shows
        /// up in the next geometry.
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get
            {
                return GenerateGeometry();
            }
        }
        #endregion
        #region private function
        private Geometry GenerateGeometry()
        {
            var geometry = new StreamGeometry();
            // The using block closes the context, and the StreamGeometry only holds the figures
            // once the context is closed.
            using (var context = geometry.Open())
            {
                GeometryHelpers.AddSpiral(context, ReferenceCoordinate.X, ReferenceCoordinate.Y, GetWidth());
            }

            return geometry;
        }
        private double GetWidth()
        {
            return Size * _SpiralRatio;
        }

        #endregion

        #region Internal Function
        internal override Coordinate GetReactionPoint()
        {
            // This is 1.25 times GetWidth plus a fixed 5-unit gap: with Size 60, 20 * 1.25 + 5 =
            // 30.
            var height = ReferenceCoordinate.Y + GetWidth() * 1.25 + 5;
            var width = ReferenceCoordinate.X;
            return RotateAboutReferenceCoordinate(new Coordinate(width, height));
        }
        #endregion
    }
}

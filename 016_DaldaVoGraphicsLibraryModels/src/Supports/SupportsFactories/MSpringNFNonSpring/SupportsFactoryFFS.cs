/*
 * For the FFS restraint code, returns a RotationalSpringSupportShape at 0 degrees. The position
 * type is ignored, so every position gets the same drawing.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.MSpringNFNonSpring
{
    internal class SupportsFactoryFFS : SupportsFactory
    {
        protected override SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            return new RotationalSpringSupportShape(referenceCoordinate, size, 0);
        }
    }
}

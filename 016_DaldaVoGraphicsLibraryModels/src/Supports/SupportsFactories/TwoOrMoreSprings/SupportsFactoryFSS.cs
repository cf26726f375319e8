/*
 * For FSS, returns SpringRollerSpringSFSSupportShape turned by -90 degrees. The position type is
 * ignored, so every position gets the same drawing.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.TwoOrMoreSprings
{
    internal class SupportsFactoryFSS : SupportsFactory
    {
        protected override SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            return new SpringRollerSpringSFSSupportShape(referenceCoordinate, size, -90);
        }
    }
}

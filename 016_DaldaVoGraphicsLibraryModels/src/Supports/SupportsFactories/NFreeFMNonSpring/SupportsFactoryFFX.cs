/*
 * For FFX, returns FixedRollerFFXSupportShape for every position, passing the position type on
 * unchanged to its constructor.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.NFreeFMNonSpring
{
    internal class SupportsFactoryFFX : SupportsFactory
    {
        protected override SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            return new FixedRollerFFXSupportShape(referenceCoordinate, size, positionType);
        }
    }
}

/*
 * For FXX, returns FixedRollerFXXSupportShape turned by -90 degrees. The position type is ignored,
 * so every position gets the same drawing.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.NFreeFMNonSpring
{
    internal class SupportsFactoryFXX : SupportsFactory
    {
        protected override SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            return new FixedRollerFXXSupportShape(referenceCoordinate, size, -90);
        }
    }
}

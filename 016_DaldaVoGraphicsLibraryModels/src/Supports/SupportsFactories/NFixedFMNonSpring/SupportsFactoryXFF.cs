/*
 * For XFF, an intermediate position gets RollerXFFSupportShape turned by -90 degrees. Start, end
 * and any other position get RollerSupportShape built from the position type itself.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.NFixedFMNonSpring
{
    internal class SupportsFactoryXFF : SupportsFactory
    {
        protected override SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            if (positionType == PositionType.Intermediate)
                return new RollerXFFSupportShape(referenceCoordinate, size, -90);
            else
                return new RollerSupportShape(referenceCoordinate, size, positionType);
        }
    }
}

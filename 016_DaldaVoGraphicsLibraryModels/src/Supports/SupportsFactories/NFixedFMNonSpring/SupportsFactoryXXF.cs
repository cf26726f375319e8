/*
 * For XXF, returns SimpleSupportShape for every position, passing the position type on unchanged
 * to its constructor.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.NFixedFMNonSpring
{
    internal class SupportsFactoryXXF : SupportsFactory
    {
        protected override SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            return new SimpleSupportShape(referenceCoordinate, size, positionType);
        }
    }
}

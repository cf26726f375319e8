/*
 * For the XSF restraint code, returns a VerticalSpringSupportShape turned by -90 degrees. The
 * position type is ignored, so every position gets the same drawing.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.FSpringNMNonSpring
{
    internal class SupportsFactoryXSF : SupportsFactory
    {
        protected override SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            return new VerticalSpringSupportShape(referenceCoordinate, size, -90);
        }
    }
}

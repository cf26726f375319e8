/*
 * For SXF, an intermediate position gets SpringIntermediateSXFSupport, built with no angle. Every
 * other position gets VerticalSpringSupportShape built from the position type itself.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.NSpringFMNonSpring
{
    internal class SupportsFactorySXF : SupportsFactory
    {
        protected override SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            if (positionType == PositionType.Intermediate)
                return new SpringIntermediateSXFSupport(referenceCoordinate, size);
            else
                return new VerticalSpringSupportShape(referenceCoordinate, size, positionType);
        }
    }
}

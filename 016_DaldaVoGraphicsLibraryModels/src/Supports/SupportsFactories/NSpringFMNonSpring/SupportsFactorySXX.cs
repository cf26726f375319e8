/*
 * For SXX, an intermediate position gets SpringFixedIntermidiateSXXSupport, built with no angle.
 * Every other position gets VerticalSpringRotationallyFixedShape built from the position type
 * itself.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.NSpringFMNonSpring
{
    internal class SupportsFactorySXX : SupportsFactory
    {
        protected override SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            if (positionType == PositionType.Intermediate)
                return new SpringFixedIntermidiateSXXSupport(referenceCoordinate, size);
            else
                return new VerticalSpringRotationallyFixedShape(referenceCoordinate, size, positionType);
        }
    }
}

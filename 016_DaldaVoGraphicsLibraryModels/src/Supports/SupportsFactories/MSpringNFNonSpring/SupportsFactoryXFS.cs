/*
 * For XFS, an intermediate position gets FixedFreeSpringIntermediateXFSSupportShape at 0 degrees.
 * Start and end go to FixedFreeSpringXFSSupportShape, which turns them into 0 or 180 degrees and
 * throws for any other position value.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.MSpringNFNonSpring
{
    internal class SupportsFactoryXFS : SupportsFactory
    {
        protected override SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            if (positionType == PositionType.Intermediate)
                return new FixedFreeSpringIntermediateXFSSupportShape(referenceCoordinate, size, 0);
            else
                return new FixedFreeSpringXFSSupportShape(referenceCoordinate, size, positionType);
        }
    }
}

/*
 * For FXS, returns FixedFreeSpringXFSSupportShape at -90 degrees through its angle constructor.
 * This bypasses the start/end mapping and its throw, so every position type draws alike.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.MSpringNFNonSpring
{
    internal class SupportsFactoryFXS : SupportsFactory
    {
        protected override SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            return new FixedFreeSpringXFSSupportShape(referenceCoordinate, size, -90);
        }
    }
}

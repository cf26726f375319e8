/*
 * Computes the drawing geometry around a spring roller support placed at an intermediate point of
 * the beam. The vertical dimension line, its two segments and the spring segment use the same
 * offsets as the fixed spring point support. In addition, a cross-dimension quantity is built and
 * passed both to an extra IntermediateDimensionText and to the beam quantities. The X reaction is
 * a single zero-length quantity, and the Y reaction is a moment line with an M1 sign. Every offset
 * scales with SupportSizeMultiplyer, and none of the methods here throws for an unknown direction.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Exceptions;
using DaldaVo.Graphics.Library.Extensions;
using DaldaVo.Graphics.Library.Helpers;
using DaldaVo.Graphics.Library.Models;
using DaldaVo.Graphics.Library.Models.Beams.Shapes;
using DaldaVo.Graphics.Library.Models.Reaction.Shapes;
using DaldaVo.Graphics.Library.Models.Spring.Shapes;
using DaldaVo.Graphics.Library.Models.Spring.Strategy;
using DaldaVo.Graphics.Library.Models.Supports.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Quantities;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.CommonShapes.RollerSupportShapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;
using DaldaVo.Graphics.Library.Models.Text.Shapes.PointSupports.SpringPointIntermediateSupports;
using DaldaVo.Graphics.Library.Models.Text.Shapes.PointSupports.SpringPointIntermediateSupports.SpringRollerPointIntermediateSupports;

namespace DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.SpringSupportImplementations.SpringRollerIntermediateSupportImplementations
{
    /// <summary>
    /// Each call builds new quantity objects from its arguments alone.
    /// </summary>
    internal class PointSpringRollerIntermediateSupportImplementation : StrategyImplementationBase
    {
		// in point support context, We are interested only in 1 y coordinate for the start and end position of the length dimension + 1 x coordinate for the x direction reaction line to the support with an equal space from the main line
		internal override BeamMembersQuantities CalculateBeamQuantitiesDependentOnSupport(Coordinate support_beam_positioning_point, BeamDirection beam_direction)
		{

			// menu points needed for dimentioning the support loads are negative
			var part1x = beam_direction == BeamDirection.Left_to_Right ? support_beam_positioning_point.X - 1.5 * SupportSizeMultiplyer : support_beam_positioning_point.X + 1.5 * SupportSizeMultiplyer;
			// The cross-dimension quantity is created once so that its LeftPoint and RightPoint
			// feed the intermediate label and are also returned through
			// intermediateCrossDimensionQuantity.
			var intermediateCrossDimensionQuantity = new IntermediateSupportCrossDimensionQuantity(
				support_beam_positioning_point,beam_direction
            );
            // The line, the segments at -2.2 to -3.8 and -6.2 to -10, and the label at -3 use
            // absolute negative Y values, as for the fixed spring support. The second label spans
            // the cross dimension from its left to its right point and is sized from the roller's
            // default size.
            return new BeamMembersQuantities(
				lineQuantity: new LineMembersQuantity(
                    startingPoint: new Coordinate(part1x, -2.2 * SupportSizeMultiplyer),
                    endingPoint: new Coordinate(part1x, -10 * SupportSizeMultiplyer)
                ),
				dimensions: new List<DimensionLineMemberQuantity>()
				{
					new DimensionLineMemberQuantity(
                        startingPoint: new Coordinate(part1x, -2.2 * SupportSizeMultiplyer),
                        endingPoint: new Coordinate(part1x, -3.8 * SupportSizeMultiplyer)
                    ),
					new DimensionLineMemberQuantity(
						startingPoint:new Coordinate(part1x, -6.2*SupportSizeMultiplyer),
						endingPoint:new Coordinate(part1x, -10*SupportSizeMultiplyer)
					)
				},
				dimensionTexts: new List<Text.Shapes.TextShapeBase>()
				{
					new StartingSpringRollerPointIntermediateSupportText(
						startingPoint: new Coordinate(part1x, -3 * SupportSizeMultiplyer),
						size: SpringSupportShape.SIZE_DEFAULT * TextSupportShapeBase.DimensionLineTextSmallerRatio
					),
					new IntermediateDimensionText(
						supportRightmostPoint: intermediateCrossDimensionQuantity.RightPoint,
						size: RollerSupportShape.SIZE_DEFAULT * TextSupportShapeBase.DimensionLineTextSmallerRatio,
                        supportLeftmostPoint: intermediateCrossDimensionQuantity.LeftPoint,
                        startingPost: intermediateCrossDimensionQuantity.LeftPoint,
                        endingPoint: intermediateCrossDimensionQuantity.RightPoint
                    )
				},
				intermediateCrossDimensionQuantity: intermediateCrossDimensionQuantity
			);

		}

		/// <summary>
		/// Gives one spring segment from 2.2 to 3 multipliers below the calling point; for Y = 50
		/// and a multiplier of 10 it runs from 72 to 80.
		/// </summary>
		internal override SpringQuantities CalculateSpringQuantities(Coordinate support_calling_point, BeamDirection beam_direction)
		{
            var startingPoint = new Coordinate(support_calling_point.X, support_calling_point.Y + 2.2 * SupportSizeMultiplyer);
            var EndingPoint = new Coordinate(support_calling_point.X, support_calling_point.Y + 3*SupportSizeMultiplyer);

            return new SpringQuantities(
                quantities: new List<SpringMembersQuantity>()
                {
                    new SpringMembersQuantity(
                        startingPoint,
                        EndingPoint
                    )
                }
            );
        }

		/// <summary>
		/// The direction is not used here, so the result is the same for both beam directions.
		/// </summary>
		internal override XSignReactionQuantities CalculateXSignReactionQuantities(Coordinate support_calling_point, BeamDirection beam_direction)
		{

			 
			// The text sits 3.05 multipliers below the support; for (100, 50) and a multiplier of
			// 10 that is (100, 80.5).
			var LengthPosition = new Coordinate(support_calling_point.X, support_calling_point.Y + 3.05 * SupportSizeMultiplyer);
			
            var startingPoint = support_calling_point;
			// endingPoint has the same coordinates as the support, so both the reaction line and
			// the length dimension have zero length.
			var endingPoint = new Coordinate(support_calling_point.X, support_calling_point.Y);


            // The symbol is nudged 0.02 multipliers to the left of the support; for X = 100 and a
            // multiplier of 10 that is 99.8.
            var reactionQuantity = new XSignReactionQuantity(
				headSpot: support_calling_point,
				lineMemberQuantity: new LineMembersQuantity(
					startingPoint: startingPoint,
					endingPoint: endingPoint
				),
				symbolQuantity: new SymbolQuantity(originPoint: new Coordinate(support_calling_point.X - 0.02 * SupportSizeMultiplyer, support_calling_point.Y)),
				lengthDimensionQuantity: new LengthDimensionQuantity(
					startingPoint: support_calling_point,
					endingPoint: endingPoint
				),
				textShape: new XSignReactionShape(originPoint: LengthPosition)
			);

			
			// Only one quantity is returned, unlike the fixed spring support, which returns two.
			return new XSignReactionQuantities( reactionQuantity );

			

		}

		/// <summary>
		/// Any direction other than left-to-right takes the mirrored values here rather than
		/// throwing.
		/// </summary>
		internal override YSignReactionQuantity CalculateYSignReactionQuantities(Coordinate support_calling_point, BeamDirection beam_direction)
		{
			var rotation = beam_direction == BeamDirection.Left_to_Right ? -90 : 90;

            // The text of field shear of spring support will always faces downward'
            var firstPositionOfZero = new Coordinate(
                beam_direction == BeamDirection.Left_to_Right ? support_calling_point.X + 4.3 * SupportSizeMultiplyer: support_calling_point.X - 4.3 * SupportSizeMultiplyer,
                support_calling_point.Y + 2.8 * SupportSizeMultiplyer
            );

            // The line ends 4.3 multipliers along the beam and 3.8 above the support; for (100,
            // 50) and a multiplier of 10, left-to-right, that is (143, 12).
            var startToMVandTexpression = new Coordinate(
                beam_direction == BeamDirection.Left_to_Right ? support_calling_point.X + 4.3 * SupportSizeMultiplyer : support_calling_point.X - 4.3 * SupportSizeMultiplyer,
                support_calling_point.Y - 3.8 * SupportSizeMultiplyer
            );

            // The M1 sign sits 19.3 multipliers along the beam and 16 above; for the same example
            // that is (293, -110).
            var EndForMVandTExpress = new Coordinate(
                beam_direction == BeamDirection.Left_to_Right ? support_calling_point.X + 19.3 * SupportSizeMultiplyer : support_calling_point.X - 19.3 * SupportSizeMultiplyer,
                support_calling_point.Y - 16 * SupportSizeMultiplyer
            );

            return new YSignReactionQuantity(
				headSpot: support_calling_point,
				lineQuantity: new LineMembersQuantity(
					startingPoint: support_calling_point,
					endingPoint: startToMVandTexpression
                ),
				textShape: new M1SignShape(originPoint: EndForMVandTExpress, rotation: rotation)
			);
		}
	}
}

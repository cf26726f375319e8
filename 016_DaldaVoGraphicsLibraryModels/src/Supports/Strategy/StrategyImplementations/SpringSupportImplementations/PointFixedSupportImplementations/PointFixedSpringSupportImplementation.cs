/*
 * Computes the drawing geometry around a fixed spring point support. This includes a vertical beam
 * dimension line with its label, one spring segment, two horizontal reaction variants, and a
 * moment reaction line with its sign. Every offset is a multiple of SupportSizeMultiplyer and is
 * mirrored according to BeamDirection. The X and Y reaction methods throw
 * DaldaVoDevelopmentErrorException for any direction other than the two known ones. The beam and
 * spring methods do not check the direction.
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
using DaldaVo.Graphics.Library.Models.Supports;
using DaldaVo.Graphics.Library.Models.Supports.Enums;
using DaldaVo.Graphics.Library.Models.Supports.Quantities;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.CommonShapes.FixedSupportShapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.CommonShapes.RollerSupportShapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;
using DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.NonSpringSupportImplenetations.PointFixedSupportImplementations;
using DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.NonSpringSupportImplenetations.PointIntermediateSupportImplementations;
using DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.SpringSupportImplementations.PointFixedSupportImplementations;
using DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.SpringSupportImplementations.PointRollerSupportImplementations;
using DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.SpringSupportImplementations.SpringIntermediateSupportImplementations;
using DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.SpringSupportImplementations.SpringRollerintermediateSupportImplementations;
using DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.SpringSupportImplementations.SpringRollerIntermediateSupportImplementations;
using DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.SpringSupportImplementations.SpringRollerSupportImplementations;
using DaldaVo.Graphics.Library.Models.Text.Shapes.PointSupports;



namespace DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.SpringSupportImplementations.PointFixedSupportImplementations
{
	/// <summary>
	/// Each method returns new quantity objects and keeps no state between calls.
	/// </summary>
	internal class PointFixedSpringSupportImplementation : StrategyImplementationBase
	{
		// in point support context, We are interested only in 1 y coordinate for the start and end position of the length dimension + 1 x coordinate for the x drection reaction line to the support with an equal space from the main line
		internal override BeamMembersQuantities CalculateBeamQuantitiesDependentOnSupport(Coordinate support_beam_positioning_point, BeamDirection beam_direction)
		{

			// menu points needed for dimentioning the support loads are negative
			var part1x = beam_direction == BeamDirection.Left_to_Right ? support_beam_positioning_point.X - 1.5 * SupportSizeMultiplyer : support_beam_positioning_point.X + 1.5 * SupportSizeMultiplyer;

			// part1x lies 1.5 multipliers behind the support; for X = 100 and a multiplier of 10
			// it is 85 left-to-right and 115 for any other direction. The Y values are absolute
			// and negative, not relative to the support point. The two dimension segments, -2.2 to
			// -3.8 and -6.2 to -10, leave a gap around the label placed at -3.
			var itemQuantities = new BeamMembersQuantities(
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
                            startingPoint: new Coordinate(part1x, -6.2 * SupportSizeMultiplyer),
                            endingPoint: new Coordinate(part1x, -10 * SupportSizeMultiplyer)
                        )
					},

					dimensionTexts: new List<Text.Shapes.TextShapeBase>() {
                        new StartingFixedSpringSupportText(
                            startingPoint: new Coordinate(part1x, -3 * SupportSizeMultiplyer),
                            size: SpringSupportShape.SIZE_DEFAULT * TextSupportShapeBase.DimensionLineTextSmallerRatio
                        )
					}
				);

			// The object is built with the line, the two dimension segments and one label, in that
			// order.
			return itemQuantities;

		}

		/// <summary>
		/// Produces a single spring segment running from 2.2 to 3 multipliers below the calling
		/// point; for Y = 50 and a multiplier of 10 it runs from 72 to 80. The X coordinate and the
		/// direction do not change it.
		/// </summary>
		internal override SpringQuantities CalculateSpringQuantities(Coordinate support_calling_point, BeamDirection beam_direction)
		{
            var startingPoint = new Coordinate(support_calling_point.X, support_calling_point.Y + 2.2 * SupportSizeMultiplyer);
            var EndingPoint = new Coordinate(support_calling_point.X, support_calling_point.Y + 3 * SupportSizeMultiplyer);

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

		internal override XSignReactionQuantities CalculateXSignReactionQuantities(Coordinate support_calling_point, BeamDirection beam_direction)
		{
			// These three points take the sign of their X offsets from the beam direction, so they
			// mirror when the beam runs right to left.
			var xSign = beam_direction == BeamDirection.Right_to_Left ? -1 : 1;
			// For X = 100, Y = 50 and a multiplier of 10, left-to-right, the symbol point is (122,
			// 50) and the text origin is (192, 80.5); right-to-left they are (78, 50) and (8,
			// 80.5).
			var SymbolCalculationPoint1 = new Coordinate(support_calling_point.X + xSign * 2.2 * SupportSizeMultiplyer, support_calling_point.Y);
			var LengthPosition1 = new Coordinate(support_calling_point.X + xSign * 9.2 * SupportSizeMultiplyer, support_calling_point.Y + 3.05 * SupportSizeMultiplyer);
			var LengthSymbol = new Coordinate(support_calling_point.X + xSign * 14.3 * SupportSizeMultiplyer, support_calling_point.Y);


			// first is x reaction position calculatoins and additional lines here 
			if (beam_direction == BeamDirection.Left_to_Right)
			{
				// In this variant the head is at the support, the line runs out to the symbol
				// point, and the length dimension spans +3.2 to +14.3 multipliers (132 to 243 in
				// the example).
				var QuantityX = new XSignReactionQuantity(
					headSpot: support_calling_point,
					lineMemberQuantity: new LineMembersQuantity(startingPoint: support_calling_point, endingPoint: SymbolCalculationPoint1),
					symbolQuantity: new SymbolQuantity(originPoint: SymbolCalculationPoint1, symbolLines: null),
					lengthDimensionQuantity: new LengthDimensionQuantity(
						startingPoint: new Coordinate(support_calling_point.X + 3.2 * SupportSizeMultiplyer, support_calling_point.Y),
						endingPoint: new Coordinate(support_calling_point.X + 14.3 * SupportSizeMultiplyer, support_calling_point.Y)),
					textShape: new XSignReactionShape(originPoint: LengthPosition1));

				// This variant moves the head to +3.2 and draws the line back to the symbol point
				// at +2.2, so the line runs toward the support. Its dimension spans from the
				// support itself to +14.3.
				var QuantityX1 = new XSignReactionQuantity(
					headSpot: new Coordinate(support_calling_point.X + 3.2 * SupportSizeMultiplyer, support_calling_point.Y),
					lineMemberQuantity: new LineMembersQuantity(startingPoint: new Coordinate(support_calling_point.X + 3.2 * SupportSizeMultiplyer, support_calling_point.Y), endingPoint: SymbolCalculationPoint1),
					symbolQuantity: new SymbolQuantity(originPoint: SymbolCalculationPoint1, symbolLines: null),
					lengthDimensionQuantity: new LengthDimensionQuantity(
						startingPoint: support_calling_point,
						endingPoint: new Coordinate(support_calling_point.X + 14.3 * SupportSizeMultiplyer, support_calling_point.Y)),
					textShape: new XSignReactionShape(originPoint: LengthPosition1)
				);
				// Both variants share the same symbol and text positions and differ only in their
				// head, line and dimension endpoints.
				return new XSignReactionQuantities(QuantityX, QuantityX1);

			}
			else if (beam_direction == BeamDirection.Right_to_Left)
			{
				// The mirrored branch negates the length-dimension and head offsets; the
				// symbol and text positions come from the mirrored points above.
				var QuantityX = new XSignReactionQuantity(
					headSpot: support_calling_point,
					lineMemberQuantity: new LineMembersQuantity(
						startingPoint: support_calling_point,
						endingPoint: SymbolCalculationPoint1),
					symbolQuantity: new SymbolQuantity(originPoint: SymbolCalculationPoint1, symbolLines: null),
					lengthDimensionQuantity: new LengthDimensionQuantity(
						startingPoint: new Coordinate(support_calling_point.X - 3.2 * SupportSizeMultiplyer, support_calling_point.Y),
						endingPoint: new Coordinate(support_calling_point.X - 14.3 * SupportSizeMultiplyer, support_calling_point.Y)),
					textShape: new XSignReactionShape(originPoint: LengthPosition1));

				// This mirrors the second left-to-right variant: the head moves to -3.2
				// multipliers and the dimension runs from the support to -14.3.
				var QuantityX1 = new XSignReactionQuantity(
					headSpot: new Coordinate(support_calling_point.X - 3.2 * SupportSizeMultiplyer, support_calling_point.Y),
					lineMemberQuantity: new LineMembersQuantity(startingPoint: new Coordinate(support_calling_point.X - 3.2 * SupportSizeMultiplyer, support_calling_point.Y), endingPoint: SymbolCalculationPoint1),
					symbolQuantity: new SymbolQuantity(originPoint: SymbolCalculationPoint1, symbolLines: null),
					lengthDimensionQuantity: new LengthDimensionQuantity(
						startingPoint: support_calling_point,
						endingPoint: new Coordinate(support_calling_point.X - 14.3 * SupportSizeMultiplyer, support_calling_point.Y)),
					textShape: new XSignReactionShape(originPoint: LengthPosition1)
				);
				return new XSignReactionQuantities(QuantityX, QuantityX1);

			}
			else
			{
				// A direction outside the two known values gets no geometry and throws instead.
				throw new DaldaVoDevelopmentErrorException(
					message: $"Unexpected beam directionValue of {beam_direction} for the X and X!"
				);
			}

		}

		/// <summary>
		/// Builds the moment reaction: a line from the support to a point 4.3 multipliers along the
		/// beam direction and 3.8 above it, with an M1 sign placed further out. The sign is rotated
		/// -90 for left-to-right and 90 otherwise.
		/// </summary>
		internal override YSignReactionQuantity CalculateYSignReactionQuantities(Coordinate support_calling_point, BeamDirection beam_direction)
		{

			// The rotation is chosen before the direction check, but an unknown direction still
			// reaches the throwing branch below.
			var Rotation = beam_direction == BeamDirection.Left_to_Right ? -90 : 90;


			Coordinate firstPositionOfZero, StartForMVandTExpression, EndForMVandTExpression;
			if (beam_direction == BeamDirection.Left_to_Right)
			{
				// For support (100, 50) and a multiplier of 10, left-to-right, the line ends at
				// (143, 12) and the sign sits at (293, -110); smaller Y is higher on screen in
				// WPF.
				firstPositionOfZero = new Coordinate(support_calling_point.X + 4.3 * SupportSizeMultiplyer, support_calling_point.Y + 2.8 * SupportSizeMultiplyer);
				StartForMVandTExpression = new Coordinate(support_calling_point.X + 4.3 * SupportSizeMultiplyer, support_calling_point.Y - 3.8 * SupportSizeMultiplyer);
				EndForMVandTExpression = new Coordinate(support_calling_point.X + 19.3 * SupportSizeMultiplyer, support_calling_point.Y - 16 * SupportSizeMultiplyer);
			}
			else if (beam_direction == BeamDirection.Right_to_Left)
			{
				// Only the X offsets change sign here; the Y offsets match the left-to-right
				// branch.
				firstPositionOfZero = new Coordinate(support_calling_point.X - 4.3 * SupportSizeMultiplyer, support_calling_point.Y + 2.8 * SupportSizeMultiplyer);
				StartForMVandTExpression = new Coordinate(support_calling_point.X - 4.3 * SupportSizeMultiplyer, support_calling_point.Y - 3.8 * SupportSizeMultiplyer);
				EndForMVandTExpression = new Coordinate(support_calling_point.X - 19.3 * SupportSizeMultiplyer, support_calling_point.Y - 16 * SupportSizeMultiplyer);
			}
			else
			{
				throw new DaldaVoDevelopmentErrorException(
					message: $"Unexpected beam direction value of {beam_direction} for the Start and End point fixed support implementation!"
				);
			}

			// The line starts at the head spot, so the drawn line is anchored at the support.
			return new YSignReactionQuantity(
				headSpot: support_calling_point,
				lineQuantity: new LineMembersQuantity(
					startingPoint: support_calling_point,
					endingPoint: StartForMVandTExpression
				),
				textShape: new M1SignShape(originPoint: EndForMVandTExpression, rotation: Rotation)
			);
		}

	}
}

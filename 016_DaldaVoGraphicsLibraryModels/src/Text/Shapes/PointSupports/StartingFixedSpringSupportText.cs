/*
 * Defines the label for a starting fixed spring support, rotated by -90 with its origin raised by
 * 0.3 × size. The main text is the fixed-spring sign created for a dimension curve, and the
 * subscript text is the K1 dimension-line subscript.
 */
using DaldaVo.Graphics.Library.Models.Spring.Strategy;
using DaldaVo.Graphics.Library.Models.Text.Texts;
using DaldaVo.Graphics.Library.Models.Spring.Shapes;
using DaldaVo.Graphics.Library.Models.BeamMemberText;

    
namespace DaldaVo.Graphics.Library.Models.Text.Shapes.PointSupports
{
    public class StartingFixedSpringSupportText: TextShapeBase
    {
        /// <summary>
        /// The origin moves up by 0.3 × size; for a starting Y of -30 and a size of 10 it becomes
        /// -33, and X is unchanged.
        /// </summary>
        public StartingFixedSpringSupportText(Coordinate startingPoint, double size)
                : base(
                    originPoint: new Coordinate(startingPoint.X, startingPoint.Y - 0.3 * size),
                    rotation: -90
                )
            {
            }

            protected override void CreateShape()
            {

            }

            protected override string GetText()
            {
            
            // A new sign object is created on each call, and only its Sign value is used.
            return $"{new FixedSpringSupportSign(springType: TextType.DimensionCurve).Sign}";
            }
            protected override string GetSubscriptText()
            {
                return $"{new K1SpringShapeSign(textType: TextType.DimensionLine)._K1DimensionLineSubscript}";
            }
        }
    }

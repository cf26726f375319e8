/*
 * Defines a dimension label rotated by -90 whose origin is raised by 0.3 × size from the given
 * point. Its main text is empty, and its subscript text is the K1 dimension-line subscript and a
 * margin of 11.75, joined by an underscore.
 */
using DaldaVo.Graphics.Library.Models.Spring.Strategy;
using DaldaVo.Graphics.Library.Models.Spring.Shapes;
using DaldaVo.Graphics.Library.Models.Text.Texts;
using DaldaVo.Graphics.Library.Models.BeamMemberText;

namespace DaldaVo.Graphics.Library.Models.Text.Shapes.PointSupports.SpringPointIntermediateSupports;

internal class SpringPointIntermediateSeparateDimensionText : TextShapeBase
{
    /// <summary>
    /// For a starting Y of 100 and a size of 20, the origin Y becomes 94; X is unchanged.
    /// </summary>
    internal SpringPointIntermediateSeparateDimensionText(Coordinate startingPoint, double size)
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
            
        return "";
    }
    protected override string GetSubscriptText()
    {
        // Both parts are converted to strings through interpolation and joined with an underscore.
        return $"{new K1SpringShapeSign(textType: TextType.DimensionLine)._K1DimensionLineSubscript}_{new SignMargin(11.75)}";
    }
}

using System.Collections.Generic;
using DaldaVo.Graphics.Library.Models.SectionalForces.Shapes;

namespace DaldaVo.Graphics.Library.Models.Imperfections.Shapes;

/// <summary>
/// The imperfection curve along the column, drawn like a sectional force diagram with positive
/// values to the right, as a displacement is.
/// </summary>
internal class ImperfectionsShapes : SectionalForcesShape
{
    internal ImperfectionsShapes(Coordinate canvasCoordinateStart, Coordinate canvasCoordinateEnd, List<(double Lenght, double Value)> imperfections)
        : base(canvasCoordinateStart, canvasCoordinateEnd, imperfections, true)
    {
    }
}

/*
 * Defines three support positions along a beam, numbered 0 to 2: start, intermediate and end.
 */
namespace DaldaVo.Graphics.Library.Enums
{
    enum PositionType
    {
        Start = 0,
        Intermediate = 1,
        End = 2
    }
}

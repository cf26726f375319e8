/*
 * Staged builder for an arrow Shape: SetToPoint, then the arrow length, then build pointing left,
 * right, down or up. Each step's return type allows only the next call.
 */
using System.Windows;
using System.Windows.Shapes;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders
{
    internal interface IArrowShapeBuilderStep1
    {
        IArrowShapeBuilderStep2 SetToPoint(Point point);
    }
    internal interface IArrowShapeBuilderStep2
    {
        IArrowShapeBuilderStep3 SetArrowLenghtPoint(double lenght);
    }
    internal interface IArrowShapeBuilderStep3
    {
        Shape BuildLeftPointing();
        Shape BuildRightPointing();
        Shape BuildDownPointing();
        Shape BuildUpPointing();
    }
}

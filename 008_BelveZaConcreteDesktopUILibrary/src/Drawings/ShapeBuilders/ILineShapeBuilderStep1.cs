/*
 * Same staged pattern as the concrete outline builder, with straight and arc segments after a
 * required start point, but Build returns an EmptyShape.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using System.Windows;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders
{
    internal interface ILineShapeBuilderStep1
    {
        ILineShapeBuilderStep2 SetStartPoint(Point point);
    }
    internal interface ILineShapeBuilderStep2
    {
        ILineShapeBuilderStep2 AddStraitLineTo(Point point);
        ILineShapeBuilderStep2 AddArcTo(Point point, double radius);
        EmptyShape Build();
    }
    
}

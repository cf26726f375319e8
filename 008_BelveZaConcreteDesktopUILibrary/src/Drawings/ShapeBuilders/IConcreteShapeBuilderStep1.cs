/*
 * Staged builder for a ConcreteShape outline. A start point comes first, then any number of
 * straight lines or arcs with a radius, then Build.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using System.Windows;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders
{
    internal interface IConcreteShapeBuilderStep1
    {
        IConcreteShapeBuilderStep2 SetStartPoint(Point point);
    }
    internal interface IConcreteShapeBuilderStep2
    {
        IConcreteShapeBuilderStep2 AddStraitLineTo(Point point);
        IConcreteShapeBuilderStep2 AddArcTo(Point point, double radius);
        ConcreteShape Build();
    }
    
}

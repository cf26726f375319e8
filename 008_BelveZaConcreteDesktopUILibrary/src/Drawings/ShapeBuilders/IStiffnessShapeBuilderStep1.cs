/*
 * Staged builder for an EmptyShape polyline. Either a start point or a brush opens it, then
 * straight segments and further brush changes may follow in any order before Build.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using System.Windows;
using System.Windows.Media;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders
{
    internal interface IStiffnessShapeBuilderStep1
    {
        IStiffnessShapeBuilderStep2 SetStartPoint(Point point);
        IStiffnessShapeBuilderStep2 SetBrush(Brush brush);
    }
    internal interface IStiffnessShapeBuilderStep2
    {
        IStiffnessShapeBuilderStep2 AddStraitLineTo(Point point);
        IStiffnessShapeBuilderStep2 SetBrush(Brush brush);
        EmptyShape Build();
    }
    
}

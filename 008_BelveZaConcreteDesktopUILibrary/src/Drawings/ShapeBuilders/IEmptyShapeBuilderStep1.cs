/*
 * Staged builder interfaces for an EmptyShape: the first step only takes a start point, and the
 * second chains segments before Build.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using System.Windows;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders
{
    /// <summary>
    /// Same staged steps as the line builder.
    /// </summary>
    internal interface IEmptyShapeBuilderStep1
    {
        IEmptyShapeBuilderStep2 SetStartPoint(Point point);
    }

    internal interface IEmptyShapeBuilderStep2
    {
        /// <summary>
        /// Returning the second step lets line and arc segments chain in any order.
        /// </summary>
        IEmptyShapeBuilderStep2 AddStraitLineTo(Point point);

        IEmptyShapeBuilderStep2 AddArcTo(Point point, double radius);

        EmptyShape Build();
    }
}

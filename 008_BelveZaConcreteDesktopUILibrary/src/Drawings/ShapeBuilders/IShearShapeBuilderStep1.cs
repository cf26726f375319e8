/*
 * Staged builder for shear reinforcement. It takes either a rectangular outline from edges,
 * thickness and mandrel diameter, or a circular one from a centre and diameters. Build then yields
 * a sequence of Shapes.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Shapes;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders
{
    internal interface IShearShapeBuilderStep1
    {
        IShearShapeBuilderStep2 SetRectangularShearReinforcementShape(double xLeft, double xRight, double yTop, double yBottom, double thickness, double mandrelDiameter);
        IShearShapeBuilderStep2 SetCircularShearReinforcementShape(double xCenter, double yCenter, double rebarDiameter, double outerDiameter);
    }
    internal interface IShearShapeBuilderStep2
    {
        IEnumerable<Shape> Build();
    }   
    
}

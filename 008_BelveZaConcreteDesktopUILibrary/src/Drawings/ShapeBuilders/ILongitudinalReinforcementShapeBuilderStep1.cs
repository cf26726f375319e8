/*
 * Staged builder for a bar's cross-section Shape. Transparency may be set any number of times,
 * then a centre point and radius lead to Build.
 */
using BelveZa.Concrete.Library.Models.Reinforcement;
using System.Windows;
using System.Windows.Shapes;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders
{
    internal interface ILongtitudalReinforcementShapeStep1
    {
        ILongtitudalReinforcementShapeStep1 SetMakeTransparent(bool makeTransparent);
        ILongtitudalReinforcementShapeStep2 SetCrossSection(Point centerPoint, double radius);
    }
    internal interface ILongtitudalReinforcementShapeStep2
    {
        Shape Build();
    }   
    
}

/*
 * Draws a column section with the rectangular drawer, then moves everything on the canvas 10 px to
 * the left once measurements are drawn. Highlighting temporarily undoes that shift so the new red
 * bars are placed in the same coordinates as the original ones, and then re-applies it to all
 * children together.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using Shape = System.Windows.Shapes.Shape;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;

internal class ColumnConcreteSectionDrawer : RectangularConcreteSectionDrawer
{
    internal ColumnConcreteSectionDrawer(Canvas canvas, double height, double width, IEnumerable<RebarCrossSectionDrawModel> crossSections, IEnumerable<RectangularStirrupsDrawModel> stirrups, IEnumerable<LongitudinalRebarDescriptionDrawModel> longitudinalDescriptions) : base(
        canvas,
        height,
        width,
        crossSections,
        stirrups,
        longitudinalDescriptions)
    {
    }

    /// <summary>
    /// The shift is applied after the base measurements so that the dimensions and labels move
    /// together with the section.
    /// </summary>
    internal override void DrawMeasurement()
    {
        base.DrawMeasurement();
        ShiftCanvasChildrenLeft(10);
    }

    /// <summary>
    /// Moving everything back by 10 px first means the highlight shapes, computed in unshifted
    /// coordinates, line up with the existing bars once the final shift moves all children, new and
    /// old, left again.
    /// </summary>
    internal override void DrawHighLight(IEnumerable<RebarCrossSectionDrawModel> longitudinalRebars)
    {
        ShiftCanvasChildrenLeft(-10);
        base.DrawHighLight(longitudinalRebars);
        ShiftCanvasChildrenLeft(10);
    }

    /// <summary>
    /// Positive values move children left and negative values move them right; each call wraps the
    /// child's current transform in a new group, so repeated calls accumulate as nested groups.
    /// </summary>
    private void ShiftCanvasChildrenLeft(double shiftLeftBy)
    {
        foreach (UIElement child in _canvas.Children)
        {
            var myTransformGroup = new TransformGroup();
            myTransformGroup.Children.Add(child.RenderTransform);
            myTransformGroup.Children.Add(new TranslateTransform(-shiftLeftBy, 0));
            child.RenderTransform = myTransformGroup;
        }
    }
}

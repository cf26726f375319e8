/*
 * Staged builder for a MeasurementsShape: start point, then end point. After that, text, font
 * size, text placement and hiding the line are optional and may come in any order before Build.
 * SetTextPosition(true) puts the text below the line.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;
using System.Windows;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders
{
    internal interface IMeasurementsShapeBuilderStep1
    {
        IMeasurementsShapeBuilderStep2 SetStartPoint(Point startPoint);
    }

    internal interface IMeasurementsShapeBuilderStep2
    {
        IMeasurementsShapeBuilderStep3 SetEndPoint(Point endPoint);
    }

    internal interface IMeasurementsShapeBuilderStep3
    {
        IMeasurementsShapeBuilderStep3 SetText(string text);
        IMeasurementsShapeBuilderStep3 SetFontSize(double fontSize);
        IMeasurementsShapeBuilderStep3 SetTextPosition(bool setTextBelowLine);
        IMeasurementsShapeBuilderStep3 HideMeasurementLine();
        MeasurementsShape Build();
    }
    
}

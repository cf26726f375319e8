/*
 * Turns a point load input into arrow shapes and a text label. The normal and tangential
 * components are each scaled by the largest absolute value of that component across the stored
 * input list. Both shapes are anchored at the same reference coordinate. The tangential shape is
 * rotated -90 degrees to separate it from the normal one. The label is one TextBlock with one line
 * per non-zero component.
 */
using DaldaVo.Graphics.Library.Helpers;
using DaldaVo.Graphics.Library.Models.InputModels;
using DaldaVo.Graphics.Library.Models.Loads.Shapes;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Windows.Controls;

namespace DaldaVo.Graphics.Library.Models.Loads;

internal class PointLoadsFactory
{
    private List<PointLoadInput> _pointLoadInputs;

    internal PointLoadsFactory(List<PointLoadInput> pointLoadInputs)
    {
        _pointLoadInputs = pointLoadInputs;
    }

    /// <summary>
    /// Returns zero, one or two shapes, normal first. A component is skipped when it is zero or the
    /// list is empty, which also keeps the division below from running with a zero maximum.
    /// </summary>
    internal List<PointLoadShape> GetPointLoadShapes(PointLoadInput pointLoadInput, Coordinate referenceCoordinate, double size)
    {
        List<PointLoadShape> loadShapes = [];

        // Normal component
        if (_pointLoadInputs.Any() && pointLoadInput.ForceN != 0)
        {
            // Example: ForceN values 4 and -8 give a maximum of 8, so a load of 4 gets weight 0.5
            // and -8 gets -1.
            double maximumNormalLoad = _pointLoadInputs.Max(item => Math.Abs(item.ForceN));
            double relativeWeight = pointLoadInput.ForceN / maximumNormalLoad;
            PointLoadShape normalShape = new(referenceCoordinate, relativeWeight, size);
            loadShapes.Add(normalShape);
        }
        // Tangential component
        if (_pointLoadInputs.Any() && pointLoadInput.ForceF != 0)
        {
            double maximumTangentialLoad = _pointLoadInputs.Max(item => Math.Abs(item.ForceF));
            double relativeWeight = pointLoadInput.ForceF / maximumTangentialLoad;
            PointLoadShape tangentialShape = new(referenceCoordinate, relativeWeight, size, -90);
            loadShapes.Add(tangentialShape);
        }
        return loadShapes;
    }

    internal List<TextBlock> GetPointLoadText(PointLoadInput pointLoadInput, Coordinate referenceCoordinate, double size, UnitConverter<Force> forceConverter)
    {
        List<TextBlock> textBlocks = [];
        TextBlock textBlock = new()
        {
            Text = GetPointLoadInputText(pointLoadInput, forceConverter)
        };

        // The right edge sits size + 3 left of the reference X. The vertical centre sits 1 unit
        // above the reference Y, using the height measured after the text is set.
        Canvas.SetLeft(textBlock, referenceCoordinate.X - size - 3 - GeometryHelpers.MeasureString(textBlock).Width);
        Canvas.SetTop(textBlock, referenceCoordinate.Y - 1 - GeometryHelpers.MeasureString(textBlock).Height / 2);
        textBlocks.Add(textBlock);
        return textBlocks;
    }

    /// <summary>
    /// The normal line (↓) comes before the tangential line (→), and a newline is inserted only
    /// when both are non-zero.
    /// </summary>
    private string GetPointLoadInputText(PointLoadInput pointLoadInput, UnitConverter<Force> forceConverter)
    {
        string text = "";
        if (pointLoadInput.ForceN != 0)
        {
            text += "↓ " + forceConverter.GetDisplayString(pointLoadInput.ForceN);

            if (pointLoadInput.ForceF != 0)
                text += "\n";
        }
        if (pointLoadInput.ForceF != 0)
        {
            text += "→ " + forceConverter.GetDisplayString(pointLoadInput.ForceF);
        }
        return text;
    }
}

/*
 * Turns a moment load input into one moment shape and a text label. Each moment is scaled against
 * the largest absolute moment in the stored list. The shape is built with its weight negated and a
 * rotation of -90. The label is placed left of the reference point and centred vertically on it.
 */
using DaldaVo.Graphics.Library.Helpers;
using DaldaVo.Graphics.Library.Models.InputModels;
using DaldaVo.Graphics.Library.Models.Loads.Shapes;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Windows.Controls;

namespace DaldaVo.Graphics.Library.Models.Loads;

internal class MomentLoadsFactory
{
    private List<MomentLoadInput> _momentLoadInputs;

    internal MomentLoadsFactory(List<MomentLoadInput> momentLoadInputs)
    {
        _momentLoadInputs = momentLoadInputs;
    }

    /// <summary>
    /// Returns null when the list is empty or this moment is zero. Example: moments 3 and -6 give a
    /// maximum of 6, so a moment of 3 gets weight 0.5, which is handed to the shape as -0.5.
    /// </summary>
    internal MomentLoadShape? GetMomentLoadShapes(MomentLoadInput momentLoadInput, Coordinate referenceCoordinate, double size)
    {
        if (_momentLoadInputs.Any() && momentLoadInput.Moment != 0)
        {
            double maximumMoment = _momentLoadInputs.Max(item => Math.Abs(item.Moment));
            double relativeWeight = momentLoadInput.Moment / maximumMoment;
            MomentLoadShape shape = new MomentLoadShape(referenceCoordinate, -relativeWeight, size, -90);
            return shape;
        }
        return null;
    }

    internal List<TextBlock> GetMomentLoadText(MomentLoadInput momentLoadInput, Coordinate referenceCoordinate, double size, UnitConverter<BendingMoment> bendingMomentConverter)
    {
        List<TextBlock> textBlocks = [];
        TextBlock textBlock = new()
        {
            Text = GetMomentLoadInputText(momentLoadInput, bendingMomentConverter)
        };
        // Measuring runs twice, once for width and once for height. Together they put the label's
        // right edge size + 3 left of X and its centre on Y.
        Canvas.SetLeft(textBlock, referenceCoordinate.X - size - 3 - GeometryHelpers.MeasureString(textBlock).Width);
        Canvas.SetTop(textBlock, referenceCoordinate.Y - GeometryHelpers.MeasureString(textBlock).Height / 2);
        textBlocks.Add(textBlock);
        return textBlocks;
    }

    /// <summary>
    /// Returns an empty string for a zero moment, so the TextBlock is still created but shows
    /// nothing.
    /// </summary>
    private string GetMomentLoadInputText(MomentLoadInput momentLoadInput, UnitConverter<BendingMoment> bendingMomentConverter)
    {
        string text = "";
        if (momentLoadInput.Moment != 0)
        {
            text += "↓ " + bendingMomentConverter.GetDisplayString(momentLoadInput.Moment);
        }
        return text;
    }
}

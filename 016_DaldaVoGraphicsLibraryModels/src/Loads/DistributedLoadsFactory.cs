/*
 * Turns distributed load inputs into WPF load shapes and a label for the drawing. The factory
 * keeps the whole input list, so each load's start and end values can be scaled against the
 * largest absolute value in that list. The normal and tangential components are scaled separately.
 * GetDistributedLoadShapes returns up to two shapes. GetDistributedLoadText returns one TextBlock
 * that sits to the left of a reference point, placed using the measured width of its text.
 */
using DaldaVo.Graphics.Library.Helpers;
using DaldaVo.Graphics.Library.Models.InputModels;
using DaldaVo.Graphics.Library.Models.Loads.Shapes;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Windows.Controls;

namespace DaldaVo.Graphics.Library.Models.Loads;

internal class DistributedLoadsFactory
{
    /// <summary>
    /// Holds the caller's list reference, not a copy, so any later change to that list changes the
    /// scaling maximum used by the next call.
    /// </summary>
    private List<DistributedLoadInput> _distributedLoadInputs;

    internal DistributedLoadsFactory(List<DistributedLoadInput> distributedLoadInputs)
    {
        _distributedLoadInputs = distributedLoadInputs;
    }

    /// <summary>
    /// Returns the normal shape first and the tangential shape second, each only when that
    /// component is non-zero. The result is empty when the list is empty or both components are
    /// zero.
    /// </summary>
    internal List<LoadShape> GetDistributedLoadShapes(DistributedLoadInput distributedLoadInput, Coordinate referenceCoordinateStart, Coordinate referenceCoordinateEnd, double size)
    {
        List<LoadShape> loadShapes = [];
        // Normal component

        if (_distributedLoadInputs.Any() && (distributedLoadInput.ForceNStart != 0 || distributedLoadInput.ForceNEnd != 0))
        {
            // The maximum covers both start and end values of every input. Example: inputs (5,
            // -10) and (8, 2) give 10, so the first load gets weights 0.5 and -1. Signs are kept,
            // and weights stay within -1..1 only when this input is in the list.
            double maxLoadMagnitude = _distributedLoadInputs.Max(item => Math.Abs(item.ForceNStart));
            maxLoadMagnitude = Math.Max(maxLoadMagnitude, _distributedLoadInputs.Max(item => Math.Abs(item.ForceNEnd)));
            double relativeWeightStart = distributedLoadInput.ForceNStart / maxLoadMagnitude;
            double relativeWeightEnd = distributedLoadInput.ForceNEnd / maxLoadMagnitude;
            Coordinate newReferenceCoordinateStart = referenceCoordinateStart;
            Coordinate newReferenceCoordinateEnd = referenceCoordinateEnd;
            // True moves both ends 6 units left and false moves them 6 units right, with Y
            // unchanged. Only the normal shape is offset; the tangential shape below uses the
            // original coordinates.
            if (distributedLoadInput.PositiveEccentricity == true)
            {
                newReferenceCoordinateStart = new(newReferenceCoordinateStart.X - 6, newReferenceCoordinateStart.Y);
                newReferenceCoordinateEnd = new(newReferenceCoordinateEnd.X - 6, newReferenceCoordinateEnd.Y);
            }
            else if (distributedLoadInput.PositiveEccentricity == false)
            {
                newReferenceCoordinateStart = new(newReferenceCoordinateStart.X + 6, newReferenceCoordinateStart.Y);
                newReferenceCoordinateEnd = new(newReferenceCoordinateEnd.X + 6, newReferenceCoordinateEnd.Y);
            }
            DistributedNormalLoadShape distributedNormalShape = new(newReferenceCoordinateStart, newReferenceCoordinateEnd, relativeWeightStart, relativeWeightEnd, size);
            loadShapes.Add(distributedNormalShape);
        }
        // Tangential component
        if (_distributedLoadInputs.Any() && (distributedLoadInput.ForceFStart != 0 || distributedLoadInput.ForceFEnd != 0))
        {
            // Scaled independently of the normal maximum, so a small tangential load can still
            // reach weight ±1 when it is the largest tangential value.
            double maximumXLoad = _distributedLoadInputs.Max(item => Math.Abs(item.ForceFStart));
            maximumXLoad = Math.Max(maximumXLoad, _distributedLoadInputs.Max(item => Math.Abs(item.ForceFEnd)));
            double relativeWeightStart = distributedLoadInput.ForceFStart / maximumXLoad;
            double relativeWeightEnd = distributedLoadInput.ForceFEnd / maximumXLoad;

            DistributedLoadShape distributedTangentialShape = new(referenceCoordinateStart, referenceCoordinateEnd, relativeWeightStart, relativeWeightEnd, size);
            loadShapes.Add(distributedTangentialShape);
        }
        return loadShapes;
    }

    internal List<TextBlock> GetDistributedLoadText(DistributedLoadInput distributedLoadInput, Coordinate referenceCoordinate, double size, UnitConverter<ForcePerUnitLength> forceConverter)
    {
        List<TextBlock> textBlocks = [];
        TextBlock textBlock = new()
        {
            Text = GetDistributedLoadInputText(distributedLoadInput, forceConverter)
        };
        // Text must be assigned before measuring. The label's right edge ends size + 3 units left
        // of the reference X, and its top sits a fixed 10 units above the reference Y.
        Canvas.SetLeft(textBlock, referenceCoordinate.X - size - 3 - GeometryHelpers.MeasureString(textBlock).Width);
        Canvas.SetTop(textBlock, referenceCoordinate.Y - 10);
        textBlocks.Add(textBlock);
        return textBlocks;
    }

    /// <summary>
    /// Builds up to two lines. The normal line uses ↓ and the tangential line uses →. Each shows
    /// "start - end", or one value when start equals end. A newline is added only when both
    /// components are present, and the result is empty when all four forces are zero.
    /// </summary>
    private string GetDistributedLoadInputText(DistributedLoadInput distributedLoadInput, UnitConverter<ForcePerUnitLength> forceConverter)
    {
        string text = "";
        if (distributedLoadInput.ForceNStart != 0 || distributedLoadInput.ForceNEnd != 0)
        {
            if (distributedLoadInput.ForceNStart != distributedLoadInput.ForceNEnd)
            {
                text += "↓ " + forceConverter.GetDisplayString(distributedLoadInput.ForceNStart) + " - " + forceConverter.GetDisplayString(distributedLoadInput.ForceNEnd);
            }
            else
            {
                text += "↓ " + forceConverter.GetDisplayString(distributedLoadInput.ForceNStart);
            }

            if (distributedLoadInput.ForceFStart != 0 || distributedLoadInput.ForceFEnd != 0)
                text += "\n";
        }

        if (distributedLoadInput.ForceFStart != 0 || distributedLoadInput.ForceFEnd != 0)
        {
            if (distributedLoadInput.ForceFStart != distributedLoadInput.ForceFEnd)
            {
                text += "→ " + forceConverter.GetDisplayString(distributedLoadInput.ForceFStart) + " - " + forceConverter.GetDisplayString(distributedLoadInput.ForceFEnd);
            }
            else
            {
                text += "→ " + forceConverter.GetDisplayString(distributedLoadInput.ForceFStart);
            }
        }


        return text;
    }
}

/*
 * Maps a value to a colour on a blue, cyan, green, yellow, red scale by linear interpolation
 * between adjacent stops. The value is taken as a fraction of a maximum. The stops are built once
 * in the constructor. Alpha is applied both to the stops and to every returned colour.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.HeatMap;

public class ColorHeatMap
{
    public byte Alpha = 255;
    public List<Color> ColorsOfMap = [];

    public ColorHeatMap()
    {
        initColorsBlocks();
    }

    private void initColorsBlocks()
    {
        // Six stops give five segments of 0.2 each. The last two are both red, so any fraction
        // from 0.8 upward comes out pure red.
        ColorsOfMap = [];
        ColorsOfMap.Add(Color.FromArgb(Alpha, 0, 0, 255));
        ColorsOfMap.Add(Color.FromArgb(Alpha, 0, 255, 255));
        ColorsOfMap.Add(Color.FromArgb(Alpha, 0, 255, 0));
        ColorsOfMap.Add(Color.FromArgb(Alpha, 255, 255, 0));
        ColorsOfMap.Add(Color.FromArgb(Alpha, 255, 0, 0));
        ColorsOfMap.Add(Color.FromArgb(Alpha, 255, 0, 0));
    }

    /// <summary>
    /// Example: val 50 and maxVal 100 give p 0.5 and segment 2 (green to yellow), with pp 0.5. Then
    /// r = 0 + 255·0.5 = 127 after byte truncation, g = 255 and b = 0.
    /// </summary>
    public Color GetColorForValue(double val, double maxVal)
    {
        var p = val / maxVal;
        // The cap below 1 keeps segmentIndex + 1 inside the six-entry list when val reaches or
        // exceeds maxVal.
        p = Math.Min(p, 0.9999);
        var segmentLength = 1d / (ColorsOfMap.Count - 1);
        var f = p / segmentLength;
        var segmentIndex = (int)Math.Truncate(f);
        var rest = p - segmentIndex * segmentLength;
        var pp = rest / segmentLength;

        var ColorStart = ColorsOfMap[segmentIndex];
        var ColorEnd = ColorsOfMap[segmentIndex + 1];

        var relativeIncrement = ColorEnd;
        relativeIncrement = ColorEnd;
        var deltaR = relativeIncrement.R - ColorStart.R;
        var deltaG = relativeIncrement.G - ColorStart.G;
        var deltaB = relativeIncrement.B - ColorStart.B;

        var r = ColorStart.R + deltaR * pp;
        var g = ColorStart.G + deltaG * pp;
        var b = ColorStart.B + deltaB * pp;

        // If building the colour throws, the first stop, blue, is returned.
        var output = ColorsOfMap[0];

        try
        {
            output = Color.FromArgb(Alpha, (byte)r, (byte)g, (byte)b);
        }
        catch (Exception)
        {
        }

        return output;
    }
}

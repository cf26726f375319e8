using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.Library.Services;

/// <summary>
/// First sectorial moment Sω of a thin-walled channel at a point of its centreline, in the
/// centroidal coordinates of the section's shape. The principal sectorial coordinate has its pole
/// at the shear centre and its origin at mid-height of the web; Sω is summed from the tip of the
/// top flange, along the top flange, down the web and along the bottom flange, and is zero at both
/// tips.
/// </summary>
public class SOmegaWeldedChannelCalculator
{
    private readonly double _tw;
    private readonly double _tf;
    private readonly double _webY;
    private readonly double _flangeZ;
    private readonly double _flangeLength;
    private readonly double _e;

    public SOmegaWeldedChannelCalculator(ISection section)
    {
        (double h, _tw, _tf) = section switch
        {
            WeldedChannel s => (s.h, s.tw, s.tf),
            HotRolledParallelFlangeChannel s => (s.h, s.tw, s.tf),
            TaperedFlangeChannel s => (s.h, s.tw, s.tf),
            ColdFormedParallelFlangeChannel s => (s.h, s.t, s.t),
            _ => throw new ArgumentException($"{section.GetType().Name} is not a channel", nameof(section)),
        };
        _webY = section.Shape.MinY() + _tw / 2;
        _flangeZ = (h - _tf) / 2;
        _flangeLength = section.Shape.MaxY() - _webY;
        // Distance from the shear centre to the web centreline.
        _e = _webY - section.ShearCenter.y;
    }

    public double GetSw(double y, double z)
    {
        double atWeb = _flangeZ * _tf * (_e * _flangeLength - _flangeLength * _flangeLength / 2);
        double u = y - _webY;

        // On the web centreline
        if (u <= 1e-9)
        {
            z = Math.Clamp(z, -_flangeZ, _flangeZ);
            return atWeb + _e * _tw * (_flangeZ * _flangeZ - z * z) / 2;
        }

        // Top flange, measured from its tip
        if (z > 0)
            return _flangeZ * _tf * (_e * (_flangeLength - u) - (_flangeLength * _flangeLength - u * u) / 2);

        // Bottom flange, after the top flange and the web
        return atWeb - _flangeZ * _tf * (_e * u - u * u / 2);
    }
}

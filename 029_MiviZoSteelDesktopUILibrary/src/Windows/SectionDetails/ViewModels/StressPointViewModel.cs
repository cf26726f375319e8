/*
 * Wraps a StressPoint for display by converting its coordinates and values into the current
 * display units once, at construction. The converted values are fixed after that, while the
 * original StressPoint is kept for any use that needs the unconverted numbers.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;

internal class StressPointViewModel
{
    public StressPointViewModel(StressPoint stressPoint, UnitService unitService)
    {
        Y = unitService.GeometryConverter.GetDisplayDouble(stressPoint.Y);
        Z = unitService.GeometryConverter.GetDisplayDouble(stressPoint.Z);
        t = unitService.GeometryConverter.GetDisplayDouble(stressPoint.t);
        // Sy and Sz use the section modulus converter and SOmega the moment of inertia converter,
        // so each is shown in the same unit as the matching section parameters.
        Sy = unitService.SectionModulusConverter.GetDisplayDouble(stressPoint.Sy);
        Sz = unitService.SectionModulusConverter.GetDisplayDouble(stressPoint.Sz);
        SOmega = unitService.MomentOfInertiaConverter.GetDisplayDouble(stressPoint.SOmega);
        // The original is stored unchanged alongside the converted copies. If the unit service
        // changes later, the display values stay as they were until a new instance is built.
        StressPoint = stressPoint;
    }

    public double Y { get; }
    public double Z { get; }
    public double t { get; }
    public double Sy { get; }
    public double Sz { get; }
    public double SOmega { get; }

    public StressPoint StressPoint { get; }
}

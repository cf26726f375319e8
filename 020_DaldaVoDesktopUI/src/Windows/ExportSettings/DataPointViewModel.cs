/*
 * Wraps a raw double as a length value with a unit via XAxesConverter; the parameterless
 * constructor starts from zero.
 */
using static DaldaVo.DesktopUI.Services.UnitService;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace DaldaVo.DesktopUI.Windows.ExportSettings;

internal class DataPointViewModel
{
    public DataPointViewModel (double dataPoint)
    {
        DataPoint = XAxesConverter.CreateValueWithUnit(dataPoint);
    }

    public DataPointViewModel ()
    {
        DataPoint = XAxesConverter.CreateValueWithUnit(0.0);
    }

    /// <summary>
    /// Set only in the constructors, so each instance keeps one converted length.
    /// </summary>
    public ValueWithUnit<Lenght> DataPoint { get; }
}

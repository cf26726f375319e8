/*
 * Contract for a converter between SI values and a selectable display unit from the enum Unit. It
 * converts both ways, rounds and formats for display, and creates value wrappers that subscribe to
 * OnUnitsChanged so they can refresh bindings when the selection changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GarveZa.Library
{
    public interface IUnitConverter<Unit> : ICloneable where Unit : Enum
    {
        /// <summary>
        /// Notifies interface that current unit have changed.
        /// </summary>
        event EventHandler<EventArgs> OnUnitsChanged;
        string Name { get; }
        UnitSettings<Unit> SelectedUnit { get; set; }
        UnitSettings<Unit> DefaultUnit { get; set; }
        UnitSettings<Unit> DefaultMetricUnit { get; }
        UnitSettings<Unit> DefaultImperialUnit { get; }

        List<Unit> RecomendedUnits { get; }

        double ConvertionRatio { get; }

        string DisplayUnit { get; }

        string GetDisplayString(double siValue, bool showUnits = true, List<double> referenceValues = null, bool trimZeros = true,CultureInfo culture = null);
        double GetDisplayDouble(double siValue, List<double> referenceValues = null);
        /// <summary>
        /// In UnitConverter this multiplies by ConvertionRatio and GetValue divides by it, so with
        /// kPa (ratio 1000) 2.5 becomes 2500.
        /// </summary>
        double GetSIValue(double value);
        double GetValue(double siValue);
        ValueWithUnit<Unit> CreateValueWithUnit(double siValue);
        ReadOnlyValueWithUnit<Unit> CreateReadonlyValueWithUnit(double siValue);
        NullableValueWithUnit<Unit> CreateNullableValueWithUnit(double? siValue);
    }
}

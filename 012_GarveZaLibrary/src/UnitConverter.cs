using Newtonsoft.Json;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace GarveZa.Library
{
    /// <summary>
    /// It keeps track of which unit should be used and how it should be presented.
    /// When a new Value needs to be created, call the factory method 'CreateValueWithUnit'
    /// </summary>
    public class UnitConverter<Unit> : IUnitConverter<Unit> where Unit : Enum
    {
        #region Unit Define Fields and Properties

        UnitSettings<Unit> _SelectedUnit = new UnitSettings<Unit>();
        /// <summary>
        /// Unlike the other default settings, this one has no JsonIgnore, so it is serialized along
        /// with Name and SelectedUnit.
        /// </summary>
        public UnitSettings<Unit> DefaultUnit { get; set; } = new UnitSettings<Unit>();
        [JsonIgnore]
        public UnitSettings<Unit> DefaultMetricUnit { get; set; } = new UnitSettings<Unit>();
        [JsonIgnore]
        public UnitSettings<Unit> DefaultImperialUnit { get; set; } = new UnitSettings<Unit>();
        /// <summary>
        /// Starts as every member of the enum, ordered by numeric value.
        /// </summary>
        [JsonIgnore]
        public List<Unit> RecomendedUnits { get; set; } = Enum.GetValues(typeof(Unit)).Cast<Unit>().ToList();
        #endregion
        public UnitConverter()
        {
            // New settings start at default(Unit), the member with value 0. Probing its ratio
            // fails unless that member exists and has a Unit attribute, so every unit enum must
            // define one.
            try
            {
                SelectedUnit.DefaultUnit.GetUnitConvertionRatio();
            }
            catch (Exception ex)
            {
                throw new ArgumentException($"Unit must be of type {SelectedUnit.DefaultUnit.GetType()}", ex);
            }

            //Listen to change to se when the user select another unit of value
            _SelectedUnit.OnUnitsChanged += SelectedUnit_OnUnitsChanged;
        }

        /// <summary>
        /// Notify observers that the current unit has changed
        /// </summary>
        public event EventHandler<EventArgs> OnUnitsChanged;
        public string Name { get; set; }
        public UnitSettings<Unit> SelectedUnit
        {
            get => _SelectedUnit;
            set
            {
                // Detach from the old settings first, so later edits to them no longer raise
                // OnUnitsChanged here.
                _SelectedUnit.OnUnitsChanged -= SelectedUnit_OnUnitsChanged;
                _SelectedUnit = value;
                _SelectedUnit.OnUnitsChanged += SelectedUnit_OnUnitsChanged;

                OnUnitsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// ConvertionRatio from current default Unit to the SI unit. 
        /// The first unit named in the enum is used as default unit.
        /// Eg: 
        /// public enum Pressure
        /// {
        ///     [Unit("Pa",1)]
        ///     Pa,
        ///     [Unit("kPa",1000)]
        ///     kPa,
        /// }
        /// </summary>
        [JsonIgnore]
        public double ConvertionRatio
        {
            // SI units per one display unit; for Lenght.feet it is 0.3048.
            get => SelectedUnit.DefaultUnit.GetUnitConvertionRatio();
        }

        [JsonIgnore]
        public string DisplayUnit
        {
            get => SelectedUnit.DefaultUnit.GetUnitDisplayName();
        }

        /// <summary>
        /// Get the display string of the current value based on the Default Unit.
        /// </summary>
        /// <returns>Eg: "10.1Pa" if Unit is of Type Pressure</returns>
        /// <param name="siValue">inSI</param>
        public virtual string GetDisplayString(double siValue, bool showUnits = true, List<double> referenceValues = null, bool trimZeros = true, CultureInfo culture = null)
        {
            if (double.IsNaN(siValue))
            { return "N/A"; }

            var value = GetDisplayDouble(siValue, referenceValues);
            string valueString;

            // The decimal count is taken from the unrounded SI value, the same as in
            // GetDisplayDouble.
            var num = GetNumberOfDecimails(siValue, referenceValues);

            // Next: ToString yields -0 for small negative numbers. Not nice for a UI.
            if (value == 0.0)
                value = 0;

            //Check if there is an culture specified.
            if (culture == null)
            {
                // Negative zero compares equal to 0.0, so the check above replaces it with
                // positive zero.
                valueString = value.ToString($"N{num}");
            }
            else
            {
                valueString = value.ToString($"N{num}", culture);
            }

            //Remove trailing '0'
            if (trimZeros && num > 0)
            {
                // Runs only when decimals were written, so an integer such as "1,200" keeps its
                // zeros. With two decimals, "1,200.00" becomes "1,200", and "12,50" in a
                // comma-decimal culture becomes "12,5".
                valueString = valueString.TrimEnd(new Char[] { '0' });
                valueString = valueString.TrimEnd(new Char[] { ',' });
                valueString = valueString.TrimEnd(new Char[] { '.' });
            }


            // Units with an empty display name, such as Number.Decimals, get no suffix.
            if (showUnits && !string.IsNullOrEmpty(DisplayUnit)) 
            { return $"{valueString}{DisplayUnit}"; }
            else { return $"{valueString}"; }
        }

        /// <summary>
        /// Get double with the number of decimails based on the Default Unit and Value.
        /// </summary>
        /// <returns>10.1</returns>
        /// <param name="siValue">In SI</param>
        public virtual double GetDisplayDouble(double siValue, List<double> referenceValues = null)
        {
            // Uses the same decimal count as GetDisplayString, so the double and the text agree.
            int tempSigDigits = GetNumberOfDecimails(siValue, referenceValues);

            //Correct Output to use same decimails as input
            return Math.Round(GetValue(siValue), tempSigDigits);
        }

        public double GetSIValue(double value)
        {
            // Display to SI: 10 ft × 0.3048 = 3.048 m.
            return value * ConvertionRatio;
        }

        public double GetValue(double siValue)
        {
            // Inverse of GetSIValue: 3.048 m / 0.3048 = 10 ft.
            return siValue / ConvertionRatio;
        }

        /// <summary>
        /// Clone the current object.
        /// </summary>
        public object Clone()
        {
            // The nested initializer sets properties on the settings object the new instance
            // already owns, so its handler stays attached. The three default settings and
            // RecomendedUnits are shared references, not copies.
            return new UnitConverter<Unit>()
            {
                Name = Name,
                SelectedUnit =
                {
                    DefaultUnit = SelectedUnit.DefaultUnit,
                    MaximumNumbersOfDecimals = SelectedUnit.MaximumNumbersOfDecimals,
                    MinimumSignificantFigures = SelectedUnit.MinimumSignificantFigures
                },
                DefaultUnit = DefaultUnit,
                DefaultMetricUnit = DefaultMetricUnit,
                DefaultImperialUnit = DefaultImperialUnit,
                RecomendedUnits = RecomendedUnits
            };
        }

        public ValueWithUnit<Unit> CreateValueWithUnit(double siValue)
        {
            // Each created value subscribes to OnUnitsChanged and is held by this converter from
            // then on.
            return new ValueWithUnit<Unit>(siValue, this);
        }

        public ReadOnlyValueWithUnit<Unit> CreateReadonlyValueWithUnit(double siValue)
        {
            return new ReadOnlyValueWithUnit<Unit>(siValue, this);
        }

        public NullableValueWithUnit<Unit> CreateNullableValueWithUnit(double? siValue)
        {
            return new NullableValueWithUnit<Unit>(siValue, this);
        }

        #region private methods
        private void SelectedUnit_OnUnitsChanged(object sender, EventArgs e)
        {
            OnUnitsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Get the number of decimals needed to fulfill the settings of this class.
        /// </summary>
        private int GetNumberOfDecimails(double siValue, List<double> referenceValues = null)
        {
            double valueToLookAt = siValue;

            //use ReferencValues instead of the actual value
            if (referenceValues != null && referenceValues.Count > 0)
            {
                // With reference values, the decimal count comes from the largest of them by
                // signed value, so values shown together can share one decimal count.
                valueToLookAt = referenceValues.Max();
            }

            //Get the displayed value instead of the SI value
            valueToLookAt = GetValue(valueToLookAt);

            // Digits before the decimal point: 12.3 gives 2 and 0.045 gives -1. With 3 significant
            // figures, that means 1 decimal and 4 decimals, and the 4 is capped at the default
            // maximum of 2.
            int magnitude = ((int)Math.Floor(Math.Log10(Math.Abs(valueToLookAt))) + 1);

            //Clamp values from settings in Units class
            return Math.Min(Math.Max(0, SelectedUnit.MinimumSignificantFigures - magnitude), SelectedUnit.MaximumNumbersOfDecimals);
        }
        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Globalization;
using GarveZa.Library.Units.Extensions;

namespace GarveZa.Library
{
    /// <summary>
    /// Non-nullable quantity stored in SI units. Text written to Value is read in the converter's
    /// current unit.
    /// </summary>
    public class ValueWithUnit<Unit> : INotifyPropertyChanged where Unit : Enum
    {
        #region Private fields

        private readonly IUnitConverter<Unit> _unitConverter;

        private double _siValue;

        /// <summary>
        /// A value with an associated unit. 
        /// </summary>
        internal ValueWithUnit(double siValue, IUnitConverter<Unit> unitConverter)
        {
            _unitConverter = unitConverter;

            //Checks that the value isnt NaN or outside the double Range
            if (double.IsNaN(siValue) || siValue < double.MinValue || siValue >= double.MaxValue)
            {
                throw new ArgumentException($@"'{siValue}' is not a valid parameter for {nameof(siValue)}", nameof(siValue));
            }

            _siValue = siValue;
            // The converter's event holds this object for as long as the converter lives.
            unitConverter.OnUnitsChanged += UnitConverter_OnUnitsChanged;
        }

        /// <summary>
        /// On any propertyChanges on the class
        /// </summary>
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        #endregion

        #region Public Properties

        /// <summary>
        /// Get or set the value based on current Unit
        /// </summary>
        public string Value
        {
            get
            {
                // The culture's group separator is stripped so TryParseToDouble, which reads both ','
                // and '.' as a decimal point, can parse this text back. Otherwise "1,234" would
                // come back as 1.234.
                return RemoveThousandSeparators(_unitConverter.GetDisplayString(_siValue, false));
            }
            set
            {
                // Skips writing back the displayed text, which would replace the full-precision SI
                // value with its rounded form.
                if (value == Value)
                {
                    return;
                }

                // Text that does not parse, including empty text, is ignored and raises no event.
                if (value.TryParseToDouble(out double newValue))
                {
                    var newSIValue = _unitConverter.GetSIValue(newValue);
                    SetSIValue(newSIValue);
                }
            }
        }
        #endregion
        #region public methods
        public string GetDisplayString(bool withUnits)
        {
            return _unitConverter.GetDisplayString(_siValue, withUnits);
        }

        public double GetSIValue()
        {
            return _siValue;
        }

        /// <summary>
        /// Set the value of SIValue. Sends an event to notify observers there is an change.
        /// </summary>
        public void SetSIValue(double siValue)
        {
            //Check to se if new values are valid
            if (ValueIsValid(siValue))
            {
                // Invalid values are dropped here without an exception, unlike in the constructor.
                _siValue = siValue;

                //Notify observers
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion

        #region private methods
        private bool ValueIsValid(double value)
        {
            //Checks that the value isnt NaN or outside the double Range
            if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue)
            { return false; }

            return true;
        }

        private string RemoveThousandSeparators(string value)
        {
            return value.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, "");
        }

        /// <summary>
        /// Raised only for unit changes; value changes use PropertiesChangedEvent instead.
        /// </summary>
        private void UnitConverter_OnUnitsChanged(object sender, EventArgs e)
        {
            //Notify observers of a change
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
        }

        /// <summary>
        /// This event is used to notify the interface that a property('s) have been changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}

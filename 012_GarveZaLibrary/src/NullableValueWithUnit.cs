using GarveZa.Library.Units.Extensions;
using System;
using System.ComponentModel;
using System.Globalization;

namespace GarveZa.Library
{
    /// <summary>
    /// Optional quantity held in SI units. Null shows as an empty string, and typing blank text
    /// clears it.
    /// </summary>
    public class NullableValueWithUnit<Unit> : INotifyPropertyChanged where Unit : Enum
    {
        #region Private fields

        private readonly IUnitConverter<Unit> _unitConverter;

        private double? _siValue;

        /// <summary>
        /// A nullable ValueWithUnit 
        /// </summary>
        internal NullableValueWithUnit(double? siValue, IUnitConverter<Unit> unitConverter)
        {
            _unitConverter = unitConverter;

            //Checks to se if the new value isn't a number (double.NaN or out of range)
            if ((siValue != null && double.IsNaN(siValue.Value)) || siValue < double.MinValue || siValue >= double.MaxValue)
            {
                throw new ArgumentException(string.Format("'{0}' is not a valid parameter for {1}", siValue, nameof(siValue)), nameof(siValue));
            }

            _siValue = siValue;
            // The converter's event holds a reference to this object, so the object lives as long
            // as the converter does.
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
                if (_siValue == null)
                {
                    return string.Empty;
                }

                // The culture's group separator is stripped so TryParseToDouble, which reads both ','
                // and '.' as a decimal point, can parse this text back. Otherwise "1,234" would
                // come back as 1.234.
                return RemoveThousandSeparators(_unitConverter.GetDisplayString(_siValue.Value, false));
            }
            set
            {
                // Writing the displayed, rounded text back would replace the full-precision SI
                // value with its rounded form.
                if (value == Value)
                {
                    return;
                }

                if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
                {
                    SetSIValue(null);
                    return;
                }

                // Text that does not parse is ignored: the stored value stays and no event is
                // raised.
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
            if (_siValue == null)
            { return string.Empty; }

            return _unitConverter.GetDisplayString(_siValue.Value, withUnits);
        }

        public double? GetSIValue()
        {
            return _siValue;
        }

        /// <summary>
        /// Set the value of SIValue. Sends an event to notify observers there is an change.
        /// </summary>
        public void SetSIValue(double? siValue)
        {
            //Check to se if new values are valid
            if (ValueIsValid(siValue))
            {
                // Only null or finite values get here. Other values are dropped without an
                // exception or event, unlike in the constructor.
                _siValue = siValue;

                //Notify observers
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Null counts as valid; it is the cleared state.
        /// </summary>
        private bool ValueIsValid(double? value)
        {
            if (value != null)
            {
                //Checks that the value isnt NaN or outside the double Range
                if (double.IsNaN(value.Value) || value <= double.MinValue || value >= double.MaxValue)
                {
                    return false;
                }
            }

            return true;
        }

        private string RemoveThousandSeparators(string value)
        {
            return value.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, "");
        }

        /// <summary>
        /// A unit change alters only the displayed text; the SI value stays the same. Value edits
        /// raise PropertiesChangedEvent, not PropertyChanged.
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

/*
 * Wraps an SI value fixed at construction and presents it in the converter's selected unit. Value
 * and GetDisplayString recompute from the converter on every read, so a unit change needs no
 * stored update; the handler only raises PropertyChanged for Value so bindings re-read it.
 */
using System;
using System.ComponentModel;

namespace GarveZa.Library
{
    public class ReadOnlyValueWithUnit<Unit> : INotifyPropertyChanged where Unit : Enum
    {
        #region Unit Conversion Fields and Properties

        private readonly IUnitConverter<Unit> _unitConverter;

        private readonly double _siValue;

        public ReadOnlyValueWithUnit(double siValue, IUnitConverter<Unit> unitConverter)
        {
            _unitConverter = unitConverter;

            _siValue = siValue;
            // From here on, the converter's event holds a reference to this object for as long as
            // the converter lives.
            _unitConverter.OnUnitsChanged += UnitConverter_OnUnitsChanged;
        }
        #endregion

        public double Value
        {
            get
            {
                // Rounded: for 1234 Pa shown in kPa with 3 significant figures and 2 maximum
                // decimals, 1.234 has magnitude 1, so 2 decimals give 1.23.
                return _unitConverter.GetDisplayDouble(_siValue);
            }
        }

        public string GetDisplayString(bool withUnits)
        {
            return _unitConverter.GetDisplayString(_siValue, withUnits);
        }

        public double GetSIValue()
        {
            return _siValue;
        }

        private void UnitConverter_OnUnitsChanged(object sender, EventArgs e)
        {
            //Notify observers of a change
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
        }

        /// <summary>
        /// This event is used to notify the interface that a property('s) have been changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}

/*
 * Holds one selected unit and the limits that decide how many decimals its values are shown with.
 * Each setter raises the internal OnUnitsChanged, even when the value is unchanged. UnitConverter
 * relays that as its own OnUnitsChanged so the value wrappers refresh.
 */
using System;

namespace GarveZa.Library
{
    /// <summary>
    /// Settings for the selected unit and how it is presented.
    /// </summary>
    [Serializable]
    public class UnitSettings<Unit> where Unit : Enum
    {
        internal event EventHandler<EventArgs> OnUnitsChanged;

        int _MaximumNumbersOfDecimals = 2;
        public int MaximumNumbersOfDecimals
        {
            get => _MaximumNumbersOfDecimals;
            set
            {
                // Clamped to 0..10, so -1 becomes 0 and 12 becomes 10.
                if (value < 0) 
                { _MaximumNumbersOfDecimals = 0; }
                else if (value > 10)
                { _MaximumNumbersOfDecimals = 10; }//Double can only handle 15 significant figures
                else
                { _MaximumNumbersOfDecimals = value; }
                

                OnUnitsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        int _MinimumSignificantFigures = 3;
        /// <summary>
        /// Default is 3.
        /// </summary>
        public int MinimumSignificantFigures
        {
            get => _MinimumSignificantFigures;
            set
            {
                // Values below 1 become 1. The decimals shown are this count minus the value's
                // magnitude, kept within 0..MaximumNumbersOfDecimals.
                if (value < 1)
                { _MinimumSignificantFigures = 1; }
                else
                { _MinimumSignificantFigures = value; }

                OnUnitsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Left unset, this holds the enum's zero value, which is the first member of each enum in
        /// UnitEnums.
        /// </summary>
        Unit defaultUnit;
        public Unit DefaultUnit
        {
            get => defaultUnit; set
            {
                defaultUnit = value;
                OnUnitsChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}

/*
 * A user-defined steel grade whose Young's modulus and yield stress can be edited, each starting
 * from a fixed default. Each setter ignores a value equal to the current one and rejects an
 * out-of-range value before storing. It raises the inherited change event only after the new value
 * is stored.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V2.Tools;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Materials
{
    internal class CustomSteelGrade : SteelGrade
    {

        #region Fields
        private double _youngsModulus = 210e9;
        private double _yieldStress = 355e6;

        #endregion

        #region Constructors
        public CustomSteelGrade()
        {
        }
        #endregion

        #region Properties

        [JsonIgnore]
        public override string Name => "Custom";

        public double YoungsModulus
        {
            get { return _youngsModulus; }
            set
            {
                if (value == _youngsModulus) return;
                // Positive infinity fails the double.MaxValue test, and the other limits come from
                // IsValidInput; a rejected value throws and leaves the old value in place.
                if (!value.IsValidInput() || value >= double.MaxValue) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(YoungsModulus)}");
                _youngsModulus = value;

                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        public double YieldStress
        {
            get { return _yieldStress; }
            set
            {
                if (value == _yieldStress) return;
                if (!value.IsValidInput() || value >= double.MaxValue) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input for {nameof(YieldStress)}");
                _yieldStress = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}

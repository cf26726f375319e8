/*
 * A serviceability combination that adds on/off switches for deflection, final deflection, crack
 * width and relative stress checks, with limits for three of them. Every setter does nothing when
 * the value is unchanged and otherwise raises the base class change event through
 * InvokePropertiesChanged. Limits keep their values while their check is switched off.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.LoadCombinations
{
    internal class SLSLoadCombination : LoadCombination
    {
        public SLSLoadCombination() { }
        public bool DeflectionCheck
        {
            get
            {
                return _deflectionCheck;
            }
            set
            {
                if (value == DeflectionCheck) return;
                _deflectionCheck = value;
                InvokePropertiesChanged(this, EventArgs.Empty);
            }
        }
        public double DeflectionLimit
        {
            get
            {
                return _deflectionLimit;
            }
            set
            {
                if (value == DeflectionLimit) return;
                // Limits must be positive and below double.MaxValue, so zero, negatives, NaN and
                // infinities throw. NaN never equals the stored value, so it always reaches this
                // check.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(DeflectionLimit), $"'{value}' is not a valid input for {nameof(DeflectionLimit)}");
                _deflectionLimit = value;
                InvokePropertiesChanged(this, EventArgs.Empty);
            }
        }
        public bool FinalDeflectionCheck
        {
            get
            {
                return _finalDeflectionCheck;
            }
            set
            {
                // No limit of its own goes with this switch; DeflectionLimit is the only
                // deflection limit stored here.
                if (value==FinalDeflectionCheck) return;
                _finalDeflectionCheck = value;
                InvokePropertiesChanged(this, EventArgs.Empty);
            }
        }
        public bool CrackWidthCheck
        {
            get
            {
                return _crackWidthCheck;
            }
            set
            {
                if (value == CrackWidthCheck) return;
                _crackWidthCheck = value;
                InvokePropertiesChanged(this, EventArgs.Empty);
            }
        }
        public double CrackWidthLimit
        {
            get
            {
                return _crackWidthLimit;
            }
            set
            {
                if (value == CrackWidthLimit) return;
                // Same rule as DeflectionLimit: for example, 0.0004 passes while 0 throws.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(CrackWidthLimit), $"'{value}' is not a valid input for {nameof(CrackWidthLimit)}");
                _crackWidthLimit = value;
                InvokePropertiesChanged(this, EventArgs.Empty);
            }
        }
        public bool RelativeStressCheck
        {
            get
            {
                return _relativeStressCheck;
            }
            set
            {
                if (value == RelativeStressCheck) return;
                _relativeStressCheck = value;
                InvokePropertiesChanged(this, EventArgs.Empty);
            }
        }
        public double RelativeStressLimit
        {
            get
            {
                return _relativeLimit;
            }
            set
            {

                if (value == RelativeStressLimit) return;
                // Same validation as the other limits. Unlike the psi factors there is no upper
                // bound of 1, so 1.5 is accepted.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(RelativeStressLimit), $"'{value}' is not a valid input for {nameof(RelativeStressLimit)}");
                _relativeLimit = value;
                InvokePropertiesChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// By default only the deflection check is on. Every limit already holds a valid positive
        /// value, so a check switched on without setting its limit still has one.
        /// </summary>
        private bool _deflectionCheck = true;
        private double _deflectionLimit = 300;
        private bool _finalDeflectionCheck = false;
        private bool _crackWidthCheck = false;
        private double _crackWidthLimit = 0.0004;
        private bool _relativeStressCheck = false;
        private double _relativeLimit = 0.8;
    }
}

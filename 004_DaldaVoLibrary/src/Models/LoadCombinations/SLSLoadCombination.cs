/*
 * Extends a load combination with on/off switches and numeric limits for deflection, crack width
 * and relative stress checks. Every setter returns early when the value is unchanged. Otherwise it
 * raises the inherited PropertiesChangedEvent through InvokePropertiesChanged with this object as
 * sender, so listeners on the base combination see these edits too.
 */
namespace DaldaVo.Library.Models.LoadCombinations
{
    public class SLSLoadCombination : LoadCombination
    {
        public SLSLoadCombination()
        {
        }

        /// <summary>
        /// The deflection check is the only switch on by default; the final deflection, crack width
        /// and relative stress switches start off.
        /// </summary>
        bool _deflectionCheck = true;
        public bool DeflectionCheck
        {
            get { return _deflectionCheck; }
            set
            {
                if (value == DeflectionCheck) return;

                _deflectionCheck = value;

                InvokePropertiesChanged(this, EventArgs.Empty);
            }
        }

        double _deflectionLimit = 300;
        public double DeflectionLimit
        {
            get { return _deflectionLimit; }
            set
            {
                if (value == DeflectionLimit) return;

                // Limits must be positive and finite: zero, negatives, NaN, double.MaxValue and
                // positive infinity throw. Each flag and its limit are independent, so a limit can
                // be set while its check is off.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(DeflectionLimit), $"'{value}' is not a valid input for {nameof(DeflectionLimit)}");

                _deflectionLimit = value;

                InvokePropertiesChanged(this, EventArgs.Empty);
            }
        }

        bool _finalDeflectionCheck = false;
        public bool FinalDeflectionCheck
        {
            get { return _finalDeflectionCheck; }
            set
            {
                if (value == FinalDeflectionCheck) return;

                _finalDeflectionCheck = value;

                InvokePropertiesChanged(this, EventArgs.Empty);
            }
        }

        bool _crackWidthCheck = false;
        public bool CrackWidthCheck
        {
            get { return _crackWidthCheck; }
            set
            {
                if (value == CrackWidthCheck) return;

                _crackWidthCheck = value;

                InvokePropertiesChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Evaluates to 0.0004.
        /// </summary>
        double _crackWidthLimit = 0.4 / 1000;
        public double CrackWidthLimit
        {
            get { return _crackWidthLimit; }
            set
            {
                if (value == CrackWidthLimit) return;

                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(CrackWidthLimit), $"'{value}' is not a valid input for {nameof(CrackWidthLimit)}");

                _crackWidthLimit = value;

                InvokePropertiesChanged(this, EventArgs.Empty);
            }
        }

        bool _relativeStressCheck = false;
        public bool RelativeStressCheck
        {
            get { return _relativeStressCheck; }
            set
            {
                if (value == RelativeStressCheck) return;

                _relativeStressCheck = value;

                InvokePropertiesChanged(this, EventArgs.Empty);
            }
        }

        double _relativeLimit = 0.8;
        public double RelativeStressLimit
        {
            get { return _relativeLimit; }
            set
            {
                if (value == RelativeStressLimit) return;

                // Same positive-and-finite rule as the other limits; the default stored in
                // _relativeLimit is 0.8.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(RelativeStressLimit), $"'{value}' is not a valid input for {nameof(RelativeStressLimit)}");

                _relativeLimit = value;

                InvokePropertiesChanged(this, EventArgs.Empty);
            }
        }
    }
}

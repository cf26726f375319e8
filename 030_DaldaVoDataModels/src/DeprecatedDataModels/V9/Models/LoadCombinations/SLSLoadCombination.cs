/*
 * Extends a load combination with serviceability checks: deflection, final deflection, crack width
 * and relative stress switches, plus a limit for three of them. Every setter returns early on an
 * equal value, and the limit setters accept only finite values above zero and below
 * double.MaxValue. Accepted changes raise the base event through InvokePropertiesChanged, since
 * the event itself cannot be invoked from a subclass.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.LoadCombinations;

internal class SLSLoadCombination : LoadCombination
{
    #region Public constructors

    public SLSLoadCombination() { }

    #endregion Public constructors

    #region Public properties
    public bool DeflectionCheck
    {
        get { return _deflectionCheck; }
        set
        {
            // Turning a check off leaves its limit as it is, so switching it back on restores the
            // earlier value.
            if (value == this.DeflectionCheck) return;
            _deflectionCheck = value;

            InvokePropertiesChanged(this, EventArgs.Empty);
        }
    }

    public double DeflectionLimit
    {
        get { return _deflectionLimit; }
        set
        {
            // Equality is checked before validation, so reassigning the current limit never
            // throws.
            if (value == this.DeflectionLimit) return;

            // Zero, negatives, NaN, infinities and double.MaxValue throw; any other positive
            // value, however small, is accepted.
            if (!double.IsFinite(value) ||
               value <= 0 ||
               value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(DeflectionLimit), $"'{value}' is not a valid input for {nameof(DeflectionLimit)}");

            _deflectionLimit = value;
            InvokePropertiesChanged(this, EventArgs.Empty);
        }
    }

    public bool FinalDeflectionCheck
    {
        get { return _finalDeflectionCheck; }
        set
        {
            if (value == this.FinalDeflectionCheck) return;
            _finalDeflectionCheck = value;

            InvokePropertiesChanged(this, EventArgs.Empty);
        }
    }

    public bool CrackWidthCheck
    {
        get { return _crackWidthCheck; }
        set
        {
            if (value == this.CrackWidthCheck) return;
            _crackWidthCheck = value;

            InvokePropertiesChanged(this, EventArgs.Empty);
        }
    }

    public double CrackWidthLimit
    {
        get { return _crackWidthLimit; }
        set
        {
            if (value == this.CrackWidthLimit) return;

            // Same limit rule as DeflectionLimit.
            if (!double.IsFinite(value) ||
               value <= 0 ||
               value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(CrackWidthLimit), $"'{value}' is not a valid input for {nameof(CrackWidthLimit)}");

            _crackWidthLimit = value;
            InvokePropertiesChanged(this, EventArgs.Empty);
        }
    }

    public bool RelativeStressCheck
    {
        get { return _relativeStressCheck; }
        set
        {
            if (value == this.RelativeStressCheck) return;
            _relativeStressCheck = value;

            InvokePropertiesChanged(this, EventArgs.Empty);
        }
    }
    public double RelativeStressLimit
    {
        get { return _relativeLimit; }
        set
        {
            if (value == this.RelativeStressLimit) return;

            // Same limit rule as DeflectionLimit.
            if (!double.IsFinite(value) ||
               value <= 0 ||
               value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(RelativeStressLimit), $"'{value}' is not a valid input for {nameof(RelativeStressLimit)}");

            _relativeLimit = value;
            InvokePropertiesChanged(this, EventArgs.Empty);
        }
    }
    #endregion Public properties
    #region Private Variables

    /// <summary>
    /// By default only the deflection check is on; each limit keeps its default whether or not its
    /// check is enabled.
    /// </summary>
    private bool _deflectionCheck = true;
    private double _deflectionLimit = 300;
    private bool _finalDeflectionCheck = false;


    private bool _crackWidthCheck = false;
    private double _crackWidthLimit = 0.0004;


    private bool _relativeStressCheck = false;
    private double _relativeLimit = 0.8;
    #endregion Private Variables
}

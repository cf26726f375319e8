namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.LoadCombinations;
/// <summary>
/// Serviceability combination with deflection-check settings. Each setter raises the base
/// PropertiesChangedEvent only when the value actually changes.
/// </summary>
internal class SLSLoadCombination : LoadCombination
{
    private bool _DeflectionCheck;
    /// <summary>
    /// Defaults: limit 400, Psi2 1, both checks off.
    /// </summary>
    private double _DeflectionLimit = 400;
    private double _Psi2 = 1;
    private bool _FinalDeflectionCheck = false;

    public SLSLoadCombination() : base()
    { }

    /// <summary>
    /// Gets or sets whether to perform a deflection check
    /// </summary>
    public bool DeflectionCheck
    {
        get { return _DeflectionCheck; }

        set
        {
            if (value == DeflectionCheck) { return; }

            _DeflectionCheck = value;
            InvokePropertiesChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gets or sets the deflectionlimit used to check the SLS deflection
    /// </summary>
    public double DeflectionLimit
    {
        get { return _DeflectionLimit; }

        set
        {
            if (value == DeflectionLimit) { return; }
            // Only finite values above zero are accepted; NaN, zero, negatives, infinity and
            // double.MaxValue throw. The equality test runs first, so setting the current value
            // never throws.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(DeflectionLimit), $"'{value}' is not a valid input for {nameof(DeflectionLimit)}");
            }

            _DeflectionLimit = value;
            InvokePropertiesChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gets or sets whether to perform a final deflection check
    /// </summary>
    public bool FinalDeflectionCheck
    {
        get { return _FinalDeflectionCheck; }

        set
        {
            if (value == FinalDeflectionCheck) { return; }

            _FinalDeflectionCheck = value;
            InvokePropertiesChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gets or sets the Psi2 factor to account for the long term effect of the variable loads
    /// </summary>
    public double Psi2
    {
        get { return _Psi2; }

        set
        {
            if (value == Psi2) { return; }
            // Same range rule as DeflectionLimit: greater than zero and below double.MaxValue.
            if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(Psi2), $"'{value}' is not a valid input for {nameof(Psi2)}");
            }

            _Psi2 = value;
            InvokePropertiesChanged(this, EventArgs.Empty);
        }
    }
}

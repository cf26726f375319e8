/*
 * Computes an effective charring depth as d_char_n + k0 · d0. The constructor rejects any negative
 * or NaN input and then calculates once. When d0 is omitted it defaults to 0.007. Calculate is
 * virtual and is called from the constructor, so an override in a subclass replaces the result.
 */
namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;

public class Eq4_1Def
{
    #region Properties

    public string Equation { get; } = "Eq. 4.1";
    public string EquationLatexString { get; } = "d_{ef} = d_{char,n} + k_0 \\cdot d_0";
    public double d_char_n { get; }
    public double k0 { get; }
    public double d0 { get; }
    public virtual double d_ef { get; private set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Skips validation and Calculate, leaving every input and d_ef at zero unless a subclass
    /// overrides them.
    /// </summary>
    private protected Eq4_1Def()
    {
    }

    /// <summary>
    /// With the default d0 = 0.007, d_char_n = 0.021 and k0 = 1 give d_ef = 0.021 + 0.007 = 0.028.
    /// </summary>
    internal Eq4_1Def(double d_char_n, double k0) : this(d_char_n, k0, 0.007)
    {
    }

    internal Eq4_1Def(double d_char_n, double k0, double d0)
    {
        this.d_char_n = d_char_n;
        this.k0 = k0;
        this.d0 = d0;
        // Validate properties (don't allow NaN)

        if (this.d_char_n < 0 || double.IsNaN(this.d_char_n))
            throw new Exception($"d_char_n is out of range - {this.d_char_n}");
        if (this.k0 < 0 || double.IsNaN(this.k0))
            throw new Exception($"k0 is out of range - {this.k0}");
        if (this.d0 < 0 || double.IsNaN(this.d0))
            throw new Exception($"d0 is out of range - {this.d0}"); ;

        // Reached only after all three checks pass, so d_ef is never computed from a negative or
        // NaN input.
        Calculate();
    }
    #endregion

    #region Methods

    protected virtual void Calculate() => d_ef = d_char_n + k0 * d0;
    #endregion
}

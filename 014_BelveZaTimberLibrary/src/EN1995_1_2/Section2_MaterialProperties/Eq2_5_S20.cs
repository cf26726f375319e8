/*
 * Computes S20 as kfi times S05, with kfi passed in or looked up by material type in Table2_1_kfi;
 * the result is set once during construction.
 */
using BelveZa.Timber.Library.Enums;

namespace BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;

public class Eq2_5_S20
{
    /// <summary>
    /// The lookup runs while building the chained call, so an unsupported type throws from GetKfi
    /// before S05 is validated.
    /// </summary>
    public Eq2_5_S20(double S05, MaterialType type) : this(S05, new Table2_1_kfi().GetKfi(type)) { }

    public string Equation { get; } = "Eq. 2.5";
    public string EquationLatexString { get; private set; } = "S_{20} = k_{fi} \\cdot S_{05}";

    public Eq2_5_S20(double S05, double kfi)
    {
        this.S05 = S05;
        this.kfi = kfi;

        if (this.S05 <= 0 || Double.IsNaN(this.S05))
            throw new Exception("S05 is out of range - " + this.S05);

        if (this.kfi <= 0 || Double.IsNaN(this.kfi))
            throw new Exception("kfi is out of range - " + this.kfi);

        Calculate();
    }

    public double kfi { get; }

    public double S05 { get; }

    public double S20 { get; private set; }

    private void Calculate()
    {
        // Example: S05 8000 for glued laminated timber uses kfi 1.15 and gives S20 9200.
        S20 = kfi * S05;
    }
}

/*
 * Computes f20 as kfi times fk, with kfi passed in or looked up by material type in Table2_1_kfi;
 * the result is set once during construction.
 */
using BelveZa.Timber.Library.Enums;

namespace BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;

public class Eq2_4_f20
{
    /// <summary>
    /// The lookup runs while building the chained call, so an unsupported type throws from GetKfi
    /// before fk is validated.
    /// </summary>
    public Eq2_4_f20(double fk, MaterialType type) : this(fk, new Table2_1_kfi().GetKfi(type)) { }

    public string Equation { get; } = "Eq. 2.4";
    public string EquationLatexString { get; private set; } = "f_{20} = k_{fi} \\cdot f_k";

    public Eq2_4_f20(double fk, double kfi)
    {
        this.fk = fk;
        this.kfi = kfi;

        if (this.fk <= 0 || Double.IsNaN(this.fk))
            throw new Exception("fk is out of range - " + this.fk);

        if (this.kfi <= 0 || Double.IsNaN(this.kfi))
            throw new Exception("kfi is out of range - " + this.kfi);

        Calculate();
    }

    public double kfi { get; }

    public double fk { get; }

    public double f20 { get; private set; }

    private void Calculate()
    {
        // Example: fk 24 for solid timber uses kfi 1.25 and gives f20 30.
        f20 = kfi * fk;
    }
}

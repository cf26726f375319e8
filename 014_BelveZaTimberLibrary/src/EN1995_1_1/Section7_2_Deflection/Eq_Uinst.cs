/*
 * Computes the instantaneous deflection as the vector sum of its y and z components in the
 * constructor; for example 3 and 4 give 5.
 */
namespace BelveZa.Timber.Library.EN1995_1_1.Section7_2_Deflection;

public class Eq_Uinst
{
    public string EquationLatexString { get; private set; } = "U_{inst} = \\sqrt{U_{y,Ed}^2 + U_{z,Ed}^2}";

    public Eq_Uinst(double uyEd, double uzEd)
    {
        UyEd = uyEd;
        UzEd = uzEd;

        Calculate();
    }
    public double UyEd { get; }
    public double UzEd { get; }
    public double UInst { get; private set; }

    private void Calculate()
    {
        UInst = Math.Sqrt(Math.Pow(UyEd, 2) + Math.Pow(UzEd, 2));

        // If either component is zero, the LaTeX text becomes just the symbol, since the root then
        // equals the other component's magnitude.
        if (UzEd == 0)
            EquationLatexString = "U_{inst}";
        if (UyEd == 0)
            EquationLatexString = "U_{inst}";
    }

    /// <summary>
    /// The result is formatted through the supplied length converter; without one the plain
    /// number is shown.
    /// </summary>
    public string GetEquationLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Lenght> unitConverter = null)
    {
        return EquationLatexString + " = " + (unitConverter?.GetDisplayString(UInst, true) ?? UInst.ToString());
    }
}

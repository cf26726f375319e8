/*
 * Computes the final deformation by scaling the instantaneous one by 1 + psi_2·kdef, and renders
 * the formula with its result as LaTeX. All of the work happens in the constructor, so every
 * instance carries its result.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.Library.EN1995_1_1.Section2_2_3_SLS
{
    /// <summary>
    /// Total deformation
    /// </summary>
    public class Eq2_4_UFin
    {
        public string Equation { get; } = "Eq. 2.4";
        public string EquationLatexString { get; } = @"U_{fin} = U_{inst} \cdot (1 + \psi_2 \cdot k_{def})";

        public Eq2_4_UFin(double uInst, double psi_2, double kdef)
        {
            UInst = uInst;
            Psi_2 = psi_2;
            this.kdef = kdef;

            // UInst may be zero or negative; only NaN is rejected. psi_2 and kdef may be zero, in
            // which case UFin equals UInst.
            if (double.IsNaN(UInst)) throw new Exception($"UInst is out of range - {UInst}");
            if (Psi_2 < 0 || double.IsNaN(Psi_2)) throw new Exception($"Psi_2 is out of range - {Psi_2}");
            if (this.kdef < 0 || double.IsNaN(this.kdef)) throw new Exception($"kdef is out of range - {this.kdef}");

            Calculate();
        }

        public double UInst { get; }
        public double Psi_2 { get; }
        public double kdef { get; }
        public double UFin { get; private set; }

        private void Calculate()
        {
            // Example: UInst 10 mm, psi_2 0.3 and kdef 0.6 give 10 · (1 + 0.18) = 11.8 mm.
            UFin = UInst * (1 + Psi_2 * kdef);
        }

        public string GetEquationLatexStringWithResults(IUnitConverter<Lenght>? unitConverter = null)
        {
            // Without a converter, UFin is printed by its default ToString with no unit.
            return EquationLatexString + " = " + (unitConverter?.GetDisplayString(UFin, showUnits: true) ?? UFin.ToString());
        }
    }
}

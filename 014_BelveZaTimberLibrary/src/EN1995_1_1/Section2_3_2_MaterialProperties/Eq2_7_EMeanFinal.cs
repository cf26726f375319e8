/*
 * Reduces the mean modulus of elasticity for creep by dividing it by 1 + kdef, computed once in
 * the constructor.
 */
namespace BelveZa.Timber.Library.EN1995_1_1.Section2_3_2_MaterialProperties
{
    /// <summary>
    /// Modification of the mean modulus of elasticity due to creep for serviceability limit state
    /// </summary>
    public class Eq2_7_EMeanFinal
    {
        public Eq2_7_EMeanFinal(double EMean, double kdef)
        {
            this.EMean = EMean;
            this.kdef = kdef;

            // Both inputs must be strictly positive, so a kdef of zero is rejected here, unlike in
            // Eq2_4_UFin.
            if (this.EMean <= 0 || double.IsNaN(this.EMean)) throw new Exception($"EMean_Inst is out of range - {this.EMean}");
            if (this.kdef <= 0 || double.IsNaN(this.kdef)) throw new Exception($"kdef is out of range - {this.kdef}");

            Calculate();
        }

        public double EMean { get; }
        public double kdef { get; }
        public double EMean_Final { get; private set; }

        private void Calculate()
        {
            // Example: EMean 11000 with kdef 0.6 gives 11000 / 1.6 = 6875.
            EMean_Final = EMean / (1 + kdef);
        }
    }
}

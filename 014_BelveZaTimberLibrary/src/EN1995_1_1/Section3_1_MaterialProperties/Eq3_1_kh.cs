using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties
{
    /// <summary>
    /// Size factor for solid timber on rectangular sections. The base constructor runs Calculate
    /// before this constructor's type check, so kh is already set when a non-rectangular section
    /// throws.
    /// </summary>
    public class Eq3_1_kh : Eq_kh
    {
        public Eq3_1_kh(ITimberSection timberSection, TimberMaterial timberMaterial, Enums.LoadType loadType) : base(timberSection, timberMaterial, loadType)
        {
            if (TimberSection is not RectangularTimberSection) throw new System.Exception("TimberSection is not rectangular");
        }

        public override double kh { get; private protected set; }

        /// <summary>
        /// Applies only to solid timber with rho_k up to 700; any other material leaves kh as NaN.
        /// Example: h = 0.1 m gives (150/100)^0.2 ≈ 1.084, which is kept.
        /// </summary>
        protected override void Calculate()
        {
            // Ensure base class calculations (e.g., 'h') are performed
            base.Calculate();

            // Check if the timber material is of type SolidTimber.
            // Additionally, ensures that the characteristic 'rho_k' value does not exceed the specified limit.
            if (TimberMaterial.Type == Enums.MaterialType.SolidTimber && TimberMaterial.rho_k <= 700)
            {
                // Convert height from meters to millimeters
                double h_mm = h * 1000;

                // Calculate 'k' based on the given equation
                double k = Math.Pow(150 / h_mm, 0.2);

                // Define maximum limit for 'k'
                double maxK = 1.3;

                // Final constraint for 'k'
                kh = Math.Max(Math.Min(k, maxK), 1);
            }
            else
            {
                // Reference to 3.3
                kh = double.NaN;
            }
        }
    }
}

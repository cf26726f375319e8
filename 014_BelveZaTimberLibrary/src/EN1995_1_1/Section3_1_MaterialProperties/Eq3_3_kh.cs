using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties
{
    /// <summary>
    /// Size factor for LVL on rectangular sections. Here only the upper bound of 1.2 applies.
    /// </summary>
    public class Eq3_3_kh : Eq_kh
    {
        public Eq3_3_kh(ITimberSection timberSection, TimberMaterial timberMaterial, Enums.LoadType loadType) : base(timberSection, timberMaterial, loadType)
        {
            if (TimberSection is not RectangularTimberSection) throw new System.Exception("TimberSection is not rectangular");
        }

        public override double kh { get; private protected set; }

        /// <summary>
        /// Unlike the other size factors, kh is not bounded below by 1. For h = 0.6 m,
        /// (300/600)^0.15 ≈ 0.90, and that value is returned.
        /// </summary>
        protected override void Calculate()
        {
            // Ensure base class calculations (e.g., 'h') are performed
            base.Calculate();

            // Check if the timber material is of type: LVL.
            if (TimberMaterial.Type == Enums.MaterialType.LVL)
            {
                // Convert height from meters to millimeters
                double h_mm = h * 1000;

                // Calculate 'k' based on the given equation
                double k = 0.15;

                // Base part of the function
                double kASpan = Math.Pow(300 / h_mm, k);

                // Define maximum limit for 'k'
                double maxK = 1.2;

                // Final constraint for 'k'
                kh = Math.Min(kASpan, maxK);
            }
            else
            {
                // Reference to 3.3
                kh = double.NaN;
            }
        }
    }
}

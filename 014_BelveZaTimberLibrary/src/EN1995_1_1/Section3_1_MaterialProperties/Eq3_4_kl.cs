using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties
{
    /// <summary>
    /// Length factor for LVL. Length is in metres. Every other material gives NaN, which leads
    /// design resistance to leave kl out.
    /// </summary>
    public class Eq3_4_kl
    {
        public Eq3_4_kl(ITimberSection timberSection, TimberMaterial timberMaterial, double length)
        {
            TimberSection = timberSection;
            if (TimberSection is not RectangularTimberSection) throw new System.Exception("TimberSection is not rectangular");
            TimberMaterial = timberMaterial;
            Length = length;

            Calculate();
        }

        public ITimberSection TimberSection { get; }
        public TimberMaterial TimberMaterial { get; }
        private double Length { get; }
        public double kl { get; private set; }

        /// <summary>
        /// Example: Length = 1.5 m gives (3000/1500)^0.075 ≈ 1.053. The result is capped at 1.1 but
        /// has no lower bound, so spans longer than 3 m give values below 1.
        /// </summary>
        protected void Calculate()
        {
            // Check if the timber material is of type: LVL.
            if (TimberMaterial.Type == Enums.MaterialType.LVL)
            {
                // Convert length from meters to millimeters
                double l_mm = Length * 1000;

                // Calculate 'k' based on the given equation
                double k = 0.15;

                // Base part of the function
                double kLSpan = Math.Pow(3000 / l_mm, 0.5 * k);

                // Define maximum limit for 'k'
                double maxK = 1.1;

                // Final constraint for 'k'
                kl = Math.Min(kLSpan, maxK);
            }
            else
            {
                // Reference to 3.3
                kl = double.NaN;
            }
        }
    }
}

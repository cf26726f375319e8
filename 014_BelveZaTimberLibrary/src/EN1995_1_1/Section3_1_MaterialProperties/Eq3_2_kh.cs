using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties
{
    /// <summary>
    /// Size factor for glued laminated timber on rectangular sections. Any other material type
    /// gives NaN.
    /// </summary>
    public class Eq3_2_kh : Eq_kh
    {
        public Eq3_2_kh(ITimberSection timberSection, TimberMaterial timberMaterial, Enums.LoadType loadType) : base(timberSection, timberMaterial, loadType)
        {
            if (TimberSection is not RectangularTimberSection) throw new System.Exception("TimberSection is not rectangular");
        }

        public override double kh { get; private protected set; }

        /// <summary>
        /// Example: h = 0.3 m gives (600/300)^0.1 ≈ 1.072. Heights of 600 mm or more give 1 because
        /// of the lower bound.
        /// </summary>
        protected override void Calculate()
        {
            // Ensure base class calculations (e.g., 'h') are performed
            base.Calculate();

            // Check if the timber material is of type: GluedLaminatedTimber.
            if (TimberMaterial.Type == Enums.MaterialType.GluedLaminatedTimber)
            {
                // Convert height from meters to millimeters
                double h_mm = h * 1000;

                // Calculate 'k' based on the given equation
                double k = Math.Pow(600 / h_mm, 0.1);

                // Define maximum limit for 'k'
                double maxK = 1.1;

                // Final constraint for 'k'
                kh = Math.Max(Math.Min(k, maxK), 1);
            }
            else
            {
                // kh is NaN
                kh = double.NaN;
            }
        }
    }
}

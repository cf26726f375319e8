/*
 * Extends the general section with a warping constant for thin-walled members; the base
 * constructor validates and derives everything else.
 */
using System;

namespace MelsaBex.Library.Models.CrossSections
{
    public class ThinWalledCrossSection : CrossSection
    {
        public ThinWalledCrossSection(double area, 
                             double strongAxisMomentOfInertia,
                             double weakAxisMomentOfInertia,
                             double torsionalConstant,
                             double strongAxisShearCenterOffset,
                             double weakAxisShearCenterOffset,
                             double strongAxisWagnerCoefficient,
                             double weakAxisWagnerCoefficient,
                             double warpingConstant,
                             double strongAxisShearArea,
                             double weakAxisShearArea)
            : base(area, strongAxisMomentOfInertia, weakAxisMomentOfInertia, torsionalConstant, strongAxisShearCenterOffset, weakAxisShearCenterOffset, strongAxisWagnerCoefficient, weakAxisWagnerCoefficient, strongAxisShearArea, weakAxisShearArea)
        {
            // The base constructor runs first, so an invalid base argument throws before this
            // check. The warping constant must be finite and strictly positive, so 0 throws.
            if (double.IsNaN(warpingConstant) | warpingConstant <= 0 | warpingConstant >= double.MaxValue)
            {
                throw new ArgumentException($"'{warpingConstant}' is not a valid input for {nameof(warpingConstant)}", nameof(warpingConstant));
            }
            WarpingConstant = warpingConstant;
        }

        /// <summary>
        /// Read-only, and set only after passing the check above.
        /// </summary>
        public double WarpingConstant { get; }
    }

}

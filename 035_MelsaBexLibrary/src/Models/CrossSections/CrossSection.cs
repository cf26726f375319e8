/*
 * Holds validated, immutable section properties and derives a polar radius of gyration from them.
 * The constructor checks each value in turn and throws ArgumentException on the first bad one.
 * Areas, inertias and the torsional constant must be positive, shear areas may be zero, and
 * offsets and Wagner coefficients may take any sign. The principal axes are taken to coincide with
 * the strong and weak axes.
 */
using System;

namespace MelsaBex.Library.Models.CrossSections
{
    public class CrossSection
    {
        public CrossSection(double area,
                             double strongAxisMomentOfInertia,
                             double weakAxisMomentOfInertia,
                             double torsionalConstant,
                             double strongAxisShearCenterOffset,
                             double weakAxisShearCenterOffset,
                             double strongAxisWagnerCoefficient,
                             double weakAxisWagnerCoefficient,
                             double strongAxisShearArea,
                             double weakAxisShearArea)
        {
            // The non-short-circuit | still evaluates every test; NaN, zero, negatives and
            // +Infinity (which is not below MaxValue) are rejected, so an area of 0 throws.
            if (double.IsNaN(area) | area <= 0 | area >= double.MaxValue)
            {
                throw new ArgumentException($"'{area}' is not a valid input for {"area"}", nameof(area));
            }
            Area = area;

            // Both inertias and the torsional constant use the same strictly positive test as the
            // area.
            if (double.IsNaN(strongAxisMomentOfInertia) | strongAxisMomentOfInertia <= 0 | strongAxisMomentOfInertia >= double.MaxValue)
            {
                throw new ArgumentException($"'{strongAxisMomentOfInertia}' is not a valid input for {nameof(strongAxisMomentOfInertia)}", nameof(strongAxisMomentOfInertia));
            }
            StrongAxisMomentOfInertia = strongAxisMomentOfInertia;

            if (double.IsNaN(weakAxisMomentOfInertia) | weakAxisMomentOfInertia <= 0 | weakAxisMomentOfInertia >= double.MaxValue)
            {
                throw new ArgumentException($"'{weakAxisMomentOfInertia}' is not a valid input for {nameof(weakAxisMomentOfInertia)}", nameof(weakAxisMomentOfInertia));
            }
            WeakAxisMomentOfInertia = weakAxisMomentOfInertia;

            if (double.IsNaN(torsionalConstant) | torsionalConstant <= 0 | torsionalConstant >= double.MaxValue)
            {
                throw new ArgumentException($"'{torsionalConstant}' is not a valid input for {nameof(torsionalConstant)}", nameof(torsionalConstant));
            }
            TorsionalConstant = torsionalConstant;

            // Zero and negative offsets are allowed; only NaN and values at or beyond the finite
            // extremes are rejected, and that includes both infinities.
            if (double.IsNaN(strongAxisShearCenterOffset) | strongAxisShearCenterOffset <= double.MinValue | strongAxisShearCenterOffset >= double.MaxValue)
            {
                throw new ArgumentException($"'{strongAxisShearCenterOffset}' is not a valid input for {nameof(strongAxisShearCenterOffset)}", nameof(strongAxisShearCenterOffset));
            }
            StrongAxisShearCenterOffset = strongAxisShearCenterOffset;

            if (double.IsNaN(weakAxisShearCenterOffset) | weakAxisShearCenterOffset <= double.MinValue | weakAxisShearCenterOffset >= double.MaxValue)
            {
                throw new ArgumentException($"'{weakAxisShearCenterOffset}' is not a valid input for {nameof(weakAxisShearCenterOffset)}", nameof(weakAxisShearCenterOffset));
            }
            // A zero offset is skipped, which leaves the property at its default of 0, the same
            // value that assigning it would give.
            if (weakAxisShearCenterOffset != default)
            {
                WeakAxisShearCenterOffset = weakAxisShearCenterOffset;
            }

            if (double.IsNaN(strongAxisWagnerCoefficient) | strongAxisWagnerCoefficient <= double.MinValue | strongAxisWagnerCoefficient >= double.MaxValue)
            {
                throw new ArgumentException($"'{strongAxisWagnerCoefficient}' is not a valid input for {nameof(strongAxisWagnerCoefficient)}", nameof(strongAxisWagnerCoefficient));
            }
            StrongAxisWagnerCoefficient = strongAxisWagnerCoefficient;

            if (double.IsNaN(weakAxisWagnerCoefficient) | weakAxisWagnerCoefficient <= double.MinValue | weakAxisWagnerCoefficient >= double.MaxValue)
            {
                throw new ArgumentException($"'{weakAxisWagnerCoefficient}' is not a valid input for {nameof(weakAxisWagnerCoefficient)}", nameof(weakAxisWagnerCoefficient));
            }
            WeakAxisWagnerCoefficient = weakAxisWagnerCoefficient;

            // Must follow the assignments of area, both inertias and both offsets, because the
            // computation reads those properties; placed earlier it would read zeros and divide by
            // an area of 0.
            PolarRadiusOfGyration = GetPolarRadiusOfGyration();

            // Unlike the area, a shear area of exactly 0 is accepted because the test is < 0, not
            // <= 0.
            if (double.IsNaN(strongAxisShearArea) | strongAxisShearArea < 0 | strongAxisShearArea >= double.MaxValue)
            {
                throw new ArgumentException($"'{strongAxisShearArea}' is not a valid input for {nameof(strongAxisShearArea)}", nameof(strongAxisShearArea));
            }
            StrongAxisShearArea = strongAxisShearArea;

            if (double.IsNaN(weakAxisShearArea) | weakAxisShearArea < 0 | weakAxisShearArea >= double.MaxValue)
            {
                throw new ArgumentException($"'{weakAxisShearArea}' is not a valid input for {nameof(weakAxisShearArea)}", nameof(weakAxisShearArea));
            }
            WeakAxisShearArea = weakAxisShearArea;
        }

        /// <summary>
        /// Each property is set once in the constructor after validation and has no setter, so a
        /// section never changes.
        /// </summary>
        public double Area { get; }

        public double StrongAxisMomentOfInertia { get; }

        public double WeakAxisMomentOfInertia { get; }

        public double TorsionalConstant { get; }

        public double StrongAxisShearCenterOffset { get; }

        public double WeakAxisShearCenterOffset { get; }

        public double PolarRadiusOfGyration { get; }

        public double StrongAxisWagnerCoefficient { get; }

        public double WeakAxisWagnerCoefficient { get; }

        public double StrongAxisShearArea { get; }

        public double WeakAxisShearArea { get; }

        /// <summary>
        /// The section holds no product of inertia, so its strong and weak axes are its principal
        /// axes.
        /// </summary>
        public double PrincipalAxisAngle => 0;

        /// <summary>
        /// These two are aliases of the strong and weak axis inertias, consistent with the
        /// principal axis angle of zero.
        /// </summary>
        public double FirstPrincipleAxisMomentOfInertia => StrongAxisMomentOfInertia;

        public double SecondPrincipleAxisMomentOfInertia => WeakAxisMomentOfInertia;

        /// <summary>
        /// Square root of (strong + weak inertia) / area plus both squared shear centre offsets;
        /// for example, area 10, inertias 200 and 50 and offsets 3 and 0 give sqrt(25 + 9), about
        /// 5.83.
        /// </summary>
        private double GetPolarRadiusOfGyration()
            => System.Math.Sqrt(((StrongAxisMomentOfInertia + WeakAxisMomentOfInertia) / Area)
                                + System.Math.Pow(StrongAxisShearCenterOffset, 2)
                                + System.Math.Pow(WeakAxisShearCenterOffset, 2));
    }
}

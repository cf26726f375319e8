/*
 * Gives the displacement that a unit rotation about one axis causes at a point offset by a fixed
 * translation, as one coupling coefficient between two degrees of freedom. The constructor stores
 * the X, Y and Z offsets. GetOneDOFsEffectOnAnother picks a helper by the affected displacement,
 * and that helper picks a value by the rotation axis. Only rotation-to-displacement pairs give
 * nonzero values; every other pairing, including a displacement acting on itself, returns 0.
 */
using MelsaBex.Library.Enums;
using System;

namespace MelsaBex.Library.FEA.TransformationMatrices
{
    internal class TranslationMatrix
    {
        internal TranslationMatrix(double translationÍnXDirection,
                                   double translationÍnYDirection,
                                   double translationÍnZDirection)
        {
            // Each offset must be finite. NaN, both infinities and ±double.MaxValue are rejected,
            // while zero and negative offsets are allowed.
            if (double.IsNaN(translationÍnXDirection) ||
                translationÍnXDirection <= double.MinValue ||
                translationÍnXDirection >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(translationÍnXDirection));
            TranslationÍnXDirection = translationÍnXDirection;

            if (double.IsNaN(translationÍnYDirection) ||
                translationÍnYDirection <= double.MinValue ||
                translationÍnYDirection >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(translationÍnYDirection));
            TranslationÍnYDirection = translationÍnYDirection;

            if (double.IsNaN(translationÍnZDirection) ||
                translationÍnZDirection <= double.MinValue ||
                translationÍnZDirection >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(translationÍnZDirection));
            TranslationÍnZDirection = translationÍnZDirection;
        }

        internal double TranslationÍnXDirection { get; }
        internal double TranslationÍnYDirection { get; }
        internal double TranslationÍnZDirection { get; }

        /// <summary>
        /// EffectingDOF is the source DOF and EffectedDOF the one whose value is asked for. With
        /// offsets (2, 3, 5), a YRotation acting on XDisplacement gives -5, a ZRotation acting on
        /// YDisplacement gives 2, and XDisplacement acting on XDisplacement gives 0.
        /// </summary>
        internal double GetOneDOFsEffectOnAnother(DegreeOfFreedomType EffectingDOF, DegreeOfFreedomType EffectedDOF)
        {
            return EffectedDOF switch
            {
                DegreeOfFreedomType.XDisplacement => GetXDisplacementFrom1DegreeOfFreedom(EffectingDOF),
                DegreeOfFreedomType.YDisplacement => GetYDisplacementFrom1DegreeOfFreedom(EffectingDOF),
                DegreeOfFreedomType.ZDisplacement => GetZDisplacementFrom1DegreeOfFreedom(EffectingDOF),
                _ => 0,
            };
        }

        private double GetXDisplacementFrom1DegreeOfFreedom(DegreeOfFreedomType degreeOfFreedom)
        {
            // Each rotation is routed to the helper named for its own axis.
            double xDisplacement = degreeOfFreedom switch
            {
                DegreeOfFreedomType.XRotation => GetXDisplacementFrom1RotationAboutXAxis(),
                DegreeOfFreedomType.ZRotation => GetXDisplacementFrom1RotationAboutZAxis(),
                DegreeOfFreedomType.YRotation => GetXDisplacementFrom1RotationAboutYAxis(),
                _ => 0,
            };

            return xDisplacement;
        }

        /// <summary>
        /// A rotation about the displacement's own axis gives no coupling, as in the Y and Z
        /// counterparts.
        /// </summary>
        private double GetXDisplacementFrom1RotationAboutXAxis()
        {
            return 0;
        }

        /// <summary>
        /// The coefficient is always the offset along the axis that is neither the displacement's
        /// nor the rotation's. Across all six nonzero pairs the X offset enters with a plus sign
        /// and the Y and Z offsets with a minus sign.
        /// </summary>
        private double GetXDisplacementFrom1RotationAboutYAxis()
        {
            return -TranslationÍnZDirection;
        }

        private double GetXDisplacementFrom1RotationAboutZAxis()
        {
            return -TranslationÍnYDirection;
        }

        private double GetYDisplacementFrom1DegreeOfFreedom(DegreeOfFreedomType degreeOfFreedom)
        {
            double yDisplacement = degreeOfFreedom switch
            {
                DegreeOfFreedomType.XRotation => GetYDisplacementFrom1RotationAboutXAxis(),
                DegreeOfFreedomType.ZRotation => GetYDisplacementFrom1RotationAboutZAxis(),
                DegreeOfFreedomType.YRotation => GetYDisplacementFrom1RotationAboutYAxis(),
                _ => 0,
            };

            return yDisplacement;
        }

        private double GetYDisplacementFrom1RotationAboutXAxis()
        {
            return -TranslationÍnZDirection;
        }

        private double GetYDisplacementFrom1RotationAboutYAxis()
        {
            return 0;
        }

        private double GetYDisplacementFrom1RotationAboutZAxis()
        {
            return TranslationÍnXDirection;
        }

        /// <summary>
        /// A rotation not listed here, or any displacement type as the source, falls to the default
        /// and gives 0.
        /// </summary>
        private double GetZDisplacementFrom1DegreeOfFreedom(DegreeOfFreedomType degreeOfFreedom)
        {
            double zDisplacement = degreeOfFreedom switch
            {
                DegreeOfFreedomType.XRotation => GetZDisplacementFrom1RotationAboutXAxis(),
                DegreeOfFreedomType.ZRotation => GetZDisplacementFrom1RotationAboutZAxis(),
                DegreeOfFreedomType.YRotation => GetZDisplacementFrom1RotationAboutYAxis(),
                _ => 0,
            };

            return zDisplacement;
        }

        private double GetZDisplacementFrom1RotationAboutXAxis()
        {
            return -TranslationÍnYDirection;
        }

        private double GetZDisplacementFrom1RotationAboutYAxis()
        {
            return TranslationÍnXDirection;
        }

        private double GetZDisplacementFrom1RotationAboutZAxis()
        {
            return 0;
        }
    }
}

/*
 * Describes a force spread over the span X1 to X2 at a single Y, with validated init setters and a
 * helper that divides Force by the span length.
 */
namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V1.Models
{
    internal class StringerFxLoad
    {
        private double _x1;
        private double _x2;
        private double _y;
        private double _force;

        public double X2
        {
            get => _x2;
            init
            {
                if (value == _x2)
                {
                    return;
                }
                // X2 may not be below the X1 already stored, and X1 may not exceed the X2 already
                // stored, so assignment order matters. With X2 still at its default 0, setting X1
                // = 3 throws. Setting X2 = 4 first and then X1 = 3 succeeds.
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue || value < _x1)
                {
                    throw new ArgumentOutOfRangeException(nameof(X2), $"'{value}' is not a valid input for {nameof(X2)}");
                }
                _x2 = value;
            }
        }
        public double X1
        {
            get => _x1;
            init
            {
                if (value == _x1)
                {
                    return;
                }
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue || value > _x2)
                {
                    throw new ArgumentOutOfRangeException(nameof(X1), $"'{value}' is not a valid input for {nameof(X1)}");
                }
                _x1 = value;
            }
        }
        public double Y
        {
            get => _y;
            init
            {
                if (value == _y)
                {
                    return;
                }
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(Y), $"'{value}' is not a valid input for {nameof(Y)}");
                }
                _y = value;
            }
        }
        public double Force
        {
            get => _force;
            init
            {
                if (value == _force)
                {
                    return;
                }
                // Negative forces pass. NaN, both infinities and the exact double extremes are
                // rejected.
                if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(Force), $"'{value}' is not a valid input for {nameof(Force)}");
                }
                _force = value;
            }
        }

        /// <summary>
        /// Divides Force by X2 - X1, so Force 10 over X1 = 1 and X2 = 3 gives 5. A zero-length span
        /// gives an infinite result, or NaN when Force is 0, because double division does not
        /// throw.
        /// </summary>
        public double GetForcePerLenght()
        {
            return Force / (X2 - X1);
        }
    }
}

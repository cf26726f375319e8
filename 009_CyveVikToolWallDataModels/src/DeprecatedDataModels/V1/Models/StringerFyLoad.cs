/*
 * Describes a force spread over the span Y1 to Y2 at a single X, with validated init setters and a
 * helper that divides Force by the span length.
 */
namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V1.Models
{
    internal class StringerFyLoad
    {
        private double _x;
        private double _y1;
        private double _y2;
        private double _force;

        public double X
        {
            get => _x;
            init
            {
                if (value == _x)
                {
                    return;
                }
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(X), $"'{value}' is not a valid input for {nameof(X)}");
                }
                _x = value;
            }
        }
        public double Y2
        {
            get => _y2;
            init
            {
                if (value == _y2)
                {
                    return;
                }
                // Y2 may not be below the stored Y1, and Y1 may not exceed the stored Y2, so order
                // matters. With Y2 still 0, setting Y1 = 2 throws, but setting Y2 = 5 and then Y1
                // = 2 is accepted. A value equal to the stored one returns before these checks.
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue || value < _y1)
                {
                    throw new ArgumentOutOfRangeException(nameof(Y2), $"'{value}' is not a valid input for {nameof(Y2)}");
                }
                _y2 = value;
            }
        }
        public double Y1
        {
            get => _y1;
            init
            {
                if (value == _y1)
                {
                    return;
                }
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue || value > _y2)
                {
                    throw new ArgumentOutOfRangeException(nameof(Y1), $"'{value}' is not a valid input for {nameof(Y1)}");
                }
                _y1 = value;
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
                // Negative forces pass. NaN, infinities and the two double extremes are rejected.
                if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(Force), $"'{value}' is not a valid input for {nameof(Force)}");
                }
                _force = value;
            }
        }

        /// <summary>
        /// Divides Force by Y2 - Y1, so Force 12 with Y1 = 2 and Y2 = 5 gives 4. Y1 equal to Y2
        /// gives an infinite result, or NaN for zero Force, rather than an exception.
        /// </summary>
        public double GetForcePerLenght()
        {
            return Force / (Y2 - Y1);
        }
    }
}

/*
 * Holds one point load: position X, optional height Y, and force components ForceFx and ForceFy,
 * each validated in its init setter.
 */
namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V1.Models
{
    internal class PointLoad
    {
        private double _x;
        /// <summary>
        /// A null Y is allowed and skips the range check. A set Y must be finite and non-negative,
        /// like X.
        /// </summary>
        private double? _y;
        private double _forceFx;
        private double _forceFy;

        public double X
        {
            get => _x;
            init
            {
                if (value == _x)
                {
                    return;
                }
                // Coordinates must be finite and at least 0. For example, X = -0.1 throws
                // ArgumentOutOfRangeException naming X.
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(X), $"'{value}' is not a valid input for {nameof(X)}");
                }
                _x = value;
            }
        }
        public double? Y
        {
            get => _y;
            init
            {
                // With nullable equality, null against a null field, or the same number, returns
                // early without validation.
                if (value == _y)
                {
                    return;
                }
                if (value.HasValue && (double.IsNaN(value.Value) || value.Value < 0 || value.Value >= double.MaxValue))
                {
                    throw new ArgumentOutOfRangeException(nameof(Y), $"'{value}' is not a valid input for {nameof(Y)}");
                }
                _y = value;
            }
        }
        public double ForceFx
        {
            get => _forceFx;
            init
            {
                if (value == _forceFx)
                {
                    return;
                }
                // Forces may be negative. Only NaN and values at or beyond ±double.MaxValue,
                // infinities included, are rejected, so -25 and 0 are both accepted.
                if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(ForceFx), $"'{value}' is not a valid input for {nameof(ForceFx)}");
                }
                _forceFx = value;
            }
        }
        public double ForceFy
        {
            get => _forceFy;
            init
            {
                if (value == _forceFy)
                {
                    return;
                }
                if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(ForceFy), $"'{value}' is not a valid input for {nameof(ForceFy)}");
                }
                _forceFy = value;
            }
        }
    }
}

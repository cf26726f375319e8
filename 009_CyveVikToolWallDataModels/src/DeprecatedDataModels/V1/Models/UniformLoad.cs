/*
 * Describes a load of size Force spread over X1 to X2 at an optional height Y. Each init setter
 * checks its value and throws ArgumentOutOfRangeException on bad input.
 */
namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V1.Models
{
    internal class UniformLoad
    {
        private double _x1;
        private double _x2;
        private double? _y;
        private double _force;

        public double X2
        {
            get => _x2;
            init
            {
                // A value equal to the stored one returns before any check, so assigning 0 to a
                // field still at its default never throws.
                if (value == _x2)
                {
                    return;
                }
                // X2 is compared with the X1 already stored, and X1 with the stored X2, so
                // assignment order counts. With X2 still 0, X1 = 1 throws. Setting X2 = 4 and then
                // X1 = 1 is accepted.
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
        public double? Y
        {
            get => _y;
            init
            {
                // A null Y passes without range checks. A set Y must be finite and at least 0.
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
        public double Force
        {
            get => _force;
            init
            {
                if (value == _force)
                {
                    return;
                }
                // Force may be negative or zero. Only NaN, infinities and exactly ±double.MaxValue
                // fail.
                if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(Force), $"'{value}' is not a valid input for {nameof(Force)}");
                }
                _force = value;
            }
        }
    }
}

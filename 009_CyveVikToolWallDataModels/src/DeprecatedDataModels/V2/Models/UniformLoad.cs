/*
 * Models a V2 uniform load: Force applied over X1 to X2 at an optional height Y, each value
 * checked in its init setter. The adapter in WallExtensions reads these four fields when it
 * converts a load combination to the newer model.
 */
namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Models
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
                if (value == _x2)
                {
                    return;
                }
                // The order check uses whichever X1 or X2 is already stored. With X2 at its
                // default 0, X1 = 2 fails, while X2 = 6 followed by X1 = 2 succeeds. A value equal
                // to the stored one returns before the check.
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
                if (value == _y)
                {
                    return;
                }
                // A null Y is accepted. A present Y must be finite and non-negative.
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
                // Negative forces are allowed. NaN and values at or beyond ±double.MaxValue are
                // not.
                if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(Force), $"'{value}' is not a valid input for {nameof(Force)}");
                }
                _force = value;
            }
        }

        /// <summary>
        /// The explicit parameterless constructor lets instances be created with object
        /// initializers and by deserializers that need one.
        /// </summary>
        public UniformLoad() { }
    }
}

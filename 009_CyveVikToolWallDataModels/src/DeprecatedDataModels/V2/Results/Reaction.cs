/*
 * Represents a reaction force spread between X1 and X2 at a fixed y of 0, with each init value
 * range-checked.
 */
namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Results
{
    internal class Reaction
    {
        private double _x1;
        private double _x2;
        private double _force;

        /// <summary>
        /// X2 is checked against the X1 already stored and X1 against the X2 already stored, so an
        /// initializer must set X2 first whenever X1 is positive.
        /// </summary>
        public double X2
        {
            get => _x2;
            init
            {
                if (value == _x2) return;
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue || value < _x1) throw new ArgumentOutOfRangeException(nameof(X2), $"'{value}' is not a valid input for {nameof(X2)}");
                _x2 = value;
            }
        }

        public double X1
        {
            get => _x1;
            init
            {
                if (value == _x1) return;
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue || value > _x2) throw new ArgumentOutOfRangeException(nameof(X1), $"'{value}' is not a valid input for {nameof(X1)}");
                _x1 = value;
            }
        }

        public double Y { get { return 0; } }

        public double Force
        {
            get => _force;
            init
            {
                if (value == _force) return;
                if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Force), $"'{value}' is not a valid input for {nameof(Force)}");
                _force = value;
            }
        }
    }
}

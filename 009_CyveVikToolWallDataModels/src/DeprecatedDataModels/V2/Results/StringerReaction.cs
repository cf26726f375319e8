/*
 * Describes a stringer reaction between X1 and X2 at y 0 with a total Force, checked on init the
 * same way as Reaction, and converts it to force per unit length.
 */
namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Results
{
    internal class StringerReaction
    {
        private double _x1;
        private double _x2;
        private double _force;

        /// <summary>
        /// Set X2 before X1 in an initializer whenever X1 is positive, because X1 is compared with
        /// the X2 already stored.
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

        /// <summary>
        /// Force divided by span, e.g. Force 6 from X1 0 to X2 2 gives 3; equal ends make the
        /// double division return an infinity or NaN.
        /// </summary>
        public double GetForcePerLenght()
        {
            return Force / (X2 - X1);
        }
    }
}

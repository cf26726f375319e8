/*
 * Describes a horizontal load whose total Force is spread from X1 to X2 at height Y, and converts
 * it to force per unit length.
 */
namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Models
{
    internal class StringerFxLoad
    {
        private double _x1;
        private double _x2;
        private double _y;
        private double _force;

        /// <summary>
        /// X2 may not be below the X1 already stored, and X1 may not exceed the X2 already stored,
        /// so initializer order matters. { X2 = 5, X1 = 2 } succeeds, while { X1 = 2, X2 = 5 }
        /// throws because X1 is checked against X2's initial 0.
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

        public double Y
        {
            get => _y;
            init
            {
                if (value == _y) return;
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Y), $"'{value}' is not a valid input for {nameof(Y)}");
                _y = value;
            }
        }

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
        /// Divides the total force by the span, e.g. Force 10 from X1 1 to X2 3 gives 5. With equal
        /// ends the division yields an infinity or NaN, and IsStringerFxLoadValid rejects that
        /// case.
        /// </summary>
        public double GetForcePerLenght()
        {
            return Force / (X2 - X1);
        }

    }
}

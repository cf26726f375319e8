/*
 * Describes a vertical load whose total Force is spread from Y1 to Y2 at position X, and converts
 * it to force per unit length.
 */
namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Models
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
                if (value == _x) return;
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(X), $"'{value}' is not a valid input for {nameof(X)}");
                _x = value;
            }
        }

        /// <summary>
        /// Y2 may not be below the Y1 already stored, and Y1 may not exceed the Y2 already stored.
        /// An initializer must therefore set Y2 before any positive Y1: { Y1 = 1, Y2 = 4 } throws
        /// because Y1 is compared with Y2's initial 0.
        /// </summary>
        public double Y2
        {
            get => _y2;
            init
            {
                if (value == _y2) return;
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue || value < _y1) throw new ArgumentOutOfRangeException(nameof(Y2), $"'{value}' is not a valid input for {nameof(Y2)}");
                _y2 = value;
            }
        }

        public double Y1
        {
            get => _y1;
            init
            {
                if (value == _y1) return;
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue || value > _y2) throw new ArgumentOutOfRangeException(nameof(Y1), $"'{value}' is not a valid input for {nameof(Y1)}");
                _y1 = value;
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
        /// Divides the total force by the span, e.g. Force 12 from Y1 2 to Y2 5 gives 4. Equal ends
        /// make the division return an infinity or NaN, which IsStringerFyLoadValid rejects by
        /// requiring Y1 different from Y2.
        /// </summary>
        public double GetForcePerLenght()
        {
            return Force / (Y2 - Y1);
        }

    }
}

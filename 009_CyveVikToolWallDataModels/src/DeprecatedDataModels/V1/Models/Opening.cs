/*
 * Describes a rectangular opening by its coordinates X1, X2, Y1 and Y2, plus four distances that
 * set stringers outside its edges. Every property is init-only and throws
 * ArgumentOutOfRangeException for NaN, negative values, or values at or above double.MaxValue. The
 * two Get methods turn the coordinates and distances into stringer positions around the opening,
 * one pair per axis. No check ties X1 to X2 or Y1 to Y2, so each pair keeps whatever order the
 * caller gives.
 */
namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V1.Models
{
    internal class Opening
    {
        private double _x1;
        private double _x2;
        private double _y1;
        private double _y2;
        /// <summary>
        /// Each side defaults to 0.05 and keeps that value unless another valid value is given at
        /// initialization.
        /// </summary>
        private double _stringerDistanceLeft = 0.05;
        private double _stringerDistanceTop = 0.05;
        private double _stringerDistanceRight = 0.05;
        private double _stringerDistanceBottom = 0.05;

        public double X1
        {
            get => _x1;
            init
            {
                // A value equal to the stored one returns before validation. For the coordinates
                // this means the default 0 is taken without checks, and 0 would pass them anyway.
                if (value == _x1)
                {
                    return;
                }
                // Negative infinity fails value < 0 and positive infinity fails value >=
                // double.MaxValue, so only finite values from 0 upward are stored.
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(X1), $"'{value}' is not a valid input for {nameof(X1)}");
                }
                _x1 = value;
            }
        }
        public double X2
        {
            get => _x2;
            init
            {
                if (value == _x2)
                {
                    return;
                }
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(X2), $"'{value}' is not a valid input for {nameof(X2)}");
                }
                _x2 = value;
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
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(Y1), $"'{value}' is not a valid input for {nameof(Y1)}");
                }
                _y1 = value;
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
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(Y2), $"'{value}' is not a valid input for {nameof(Y2)}");
                }
                _y2 = value;
            }
        }
        public double StringerDistanceLeft
        {
            get => _stringerDistanceLeft;
            init
            {
                if (value == _stringerDistanceLeft)
                {
                    return;
                }
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(StringerDistanceLeft), $"'{value}' is not a valid input for {nameof(StringerDistanceLeft)}");
                }
                _stringerDistanceLeft = value;
            }
        }
        public double StringerDistanceTop
        {
            get => _stringerDistanceTop;
            init
            {
                if (value == _stringerDistanceTop)
                {
                    return;
                }
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(StringerDistanceTop), $"'{value}' is not a valid input for {nameof(StringerDistanceTop)}");
                }
                _stringerDistanceTop = value;
            }
        }
        public double StringerDistanceRight
        {
            get => _stringerDistanceRight;
            init
            {
                if (value == _stringerDistanceRight)
                {
                    return;
                }
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(StringerDistanceRight), $"'{value}' is not a valid input for {nameof(StringerDistanceRight)}");
                }
                _stringerDistanceRight = value;
            }
        }
        public double StringerDistanceBottom
        {
            get => _stringerDistanceBottom;
            init
            {
                if (value == _stringerDistanceBottom)
                {
                    return;
                }
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(StringerDistanceBottom), $"'{value}' is not a valid input for {nameof(StringerDistanceBottom)}");
                }
                _stringerDistanceBottom = value;
            }
        }

        /// <summary>
        /// Left stringer is X1 minus StringerDistanceLeft and right stringer is X2 plus
        /// StringerDistanceRight. For X1 = 2, X2 = 3 and default distances the result is [1.95,
        /// 3.05]. Nothing clamps the result, so X1 = 0.02 gives -0.03 on the left.
        /// </summary>
        internal List<double> GetStringerXValues()
        {
            return new() { X1 - StringerDistanceLeft, X2 + StringerDistanceRight };
        }
        /// <summary>
        /// Same pattern vertically: Y1 minus StringerDistanceBottom and Y2 plus
        /// StringerDistanceTop. With defaults, Y1 = 1 and Y2 = 2.5 give [0.95, 2.55].
        /// </summary>
        internal List<double> GetStringerYValues()
        {
            return new() { Y1 - StringerDistanceBottom, Y2 + StringerDistanceTop };
        }
    }
}

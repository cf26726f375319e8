/*
 * Describes a rectangular opening by two x and two y coordinates plus a stringer distance for each
 * side, and derives the positions of the stringers that frame it. Each init setter rejects NaN,
 * negatives and double.MaxValue on its own. Relations between coordinates and the wall bounds are
 * left to CyveVikWallDataModel.IsOpeningValid, which also requires every stringer distance to be
 * strictly positive.
 */
namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Models
{
    internal class Opening
    {
        private double _x1;
        private double _x2;
        private double _y1;
        private double _y2;
        private double _stringerDistanceLeft = 0.05;
        private double _stringerDistanceTop = 0.05;
        private double _stringerDistanceRight = 0.05;
        /// <summary>
        /// With each side defaulting to 0.05, an opening initialized with coordinates only already
        /// meets the positive-distance rule in IsOpeningValid.
        /// </summary>
        private double _stringerDistanceBottom = 0.05;

        public double X1
        {
            get => _x1;
            init
            {
                if (value == _x1) return;
                // A single coordinate is only checked for being non-negative and finite. X1
                // against X2 and the wall bounds are checked later in
                // CyveVikWallDataModel.IsOpeningValid.
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(X1), $"'{value}' is not a valid input for {nameof(X1)}");
                _x1 = value;
            }
        }
        public double X2
        {
            get => _x2;
            init
            {
                if (value == _x2) return;
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(X2), $"'{value}' is not a valid input for {nameof(X2)}");
                _x2 = value;
            }
        }

        public double Y1
        {
            get => _y1;
            init
            {
                if (value == _y1) return;
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Y1), $"'{value}' is not a valid input for {nameof(Y1)}");
                _y1 = value;
            }
        }
        public double Y2
        {
            get => _y2;
            init
            {
                if (value == _y2) return;
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Y2), $"'{value}' is not a valid input for {nameof(Y2)}");
                _y2 = value;
            }
        }

        public double StringerDistanceLeft
        {
            get => _stringerDistanceLeft;
            init
            {
                // Zero passes here but makes IsOpeningValid reject the opening, since that check
                // requires each distance to be greater than zero.
                if (value == _stringerDistanceLeft) return;
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(StringerDistanceLeft), $"'{value}' is not a valid input for {nameof(StringerDistanceLeft)}");
                _stringerDistanceLeft = value;
            }
        }

        public double StringerDistanceTop
        {
            get => _stringerDistanceTop;
            init
            {
                if (value == _stringerDistanceTop) return;
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(StringerDistanceTop), $"'{value}' is not a valid input for {nameof(StringerDistanceTop)}");
                _stringerDistanceTop = value;
            }
        }

        public double StringerDistanceRight
        {
            get => _stringerDistanceRight;
            init
            {
                if (value == _stringerDistanceRight) return;
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(StringerDistanceRight), $"'{value}' is not a valid input for {nameof(StringerDistanceRight)}");
                _stringerDistanceRight = value;
            }
        }

        public double StringerDistanceBottom
        {
            get => _stringerDistanceBottom;
            init
            {
                if (value == _stringerDistanceBottom) return;
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(StringerDistanceBottom), $"'{value}' is not a valid input for {nameof(StringerDistanceBottom)}");
                _stringerDistanceBottom = value;
            }
        }

        /// <summary>
        /// Returns the left stringer position first and the right one second, each offset outward
        /// from X1 and X2. Example: X1 2 and X2 3 with the default 0.05 distances give 1.95 and
        /// 3.05. No clamping is done, so an X1 closer to 0 than the left distance yields a negative
        /// value.
        /// </summary>
        public List<double> GetStringerXValues()
        {
            return new()
            {
                X1 - StringerDistanceLeft,
                X2 + StringerDistanceRight
            };
        }
        /// <summary>
        /// Pairs the bottom distance with Y1 and the top distance with Y2, so Y1 acts as the lower
        /// edge. Example: Y1 1 and Y2 2 with the defaults give 0.95 and 2.05.
        /// </summary>
        public List<double> GetStringerYValues()
        {
            return new()
            {
                Y1 - StringerDistanceBottom,
                Y2 + StringerDistanceTop
            };
        }
    }
}

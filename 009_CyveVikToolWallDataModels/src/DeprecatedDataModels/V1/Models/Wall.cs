/*
 * Holds the V1 wall model as an immutable set of values: wall dimensions, stringer edge distances,
 * openings, stringer settings, load combinations and support values. The constructor validates
 * them once and throws ArgumentOutOfRangeException at the first invalid number. The edge distance
 * checks read the raw parameter of the opposite side, so they depend on each other. The internal
 * Is...Valid helpers test openings, loads and single coordinates against the stored Width and
 * Height and return false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V1.Models
{
    internal class Wall : ISaveableCyveVikWallModel
    {
        public Wall(double width, double height, double stringerDistanceLeft, double stringerDistanceTop, double stringerDistanceRight, double stringerDistanceBottom, IEnumerable<Opening> openings, StringerSettings stringerSettings, IEnumerable<LoadCombination> loadCombinations, double maxCompression, double xDistanceLeftAnchorage, double xDistanceRightAnchorage, bool calculateReaction)
        {
            // The upper check rejects double.MaxValue and positive infinity, so the width must be
            // finite and strictly positive.
            if (double.IsNaN(width) || width <= 0 || width >= double.MaxValue) { throw new ArgumentOutOfRangeException(nameof(Width), $"'{width}' is not a valid input for {nameof(Width)}"); }
            Width = width;

            if (double.IsNaN(height) || height <= 0 || height >= double.MaxValue) { throw new ArgumentOutOfRangeException(nameof(Height), $"'{height}' is not a valid input for {nameof(Height)}"); }
            Height = height;

            // The last test uses the right distance before it has been validated. With width 10,
            // left 4 and right 7, the check 4 > 10 - 7 = 3 throws here on the left value; left
            // plus right may equal the width exactly. If right is NaN, the difference is NaN, the
            // comparison is false, and the error surfaces at the right check instead.
            if (double.IsNaN(stringerDistanceLeft) || stringerDistanceLeft < 0 || stringerDistanceLeft >= double.MaxValue || stringerDistanceLeft > width || stringerDistanceLeft > width - stringerDistanceRight) { throw new ArgumentOutOfRangeException(nameof(StringerDistanceLeft), $"'{stringerDistanceLeft}' is not a valid input for {nameof(StringerDistanceLeft)}"); }
            StringerDistanceLeft = stringerDistanceLeft;

            // Pairs top with bottom against the height, in the same way that left is paired with
            // right against the width.
            if (double.IsNaN(stringerDistanceTop) || stringerDistanceTop < 0 || stringerDistanceTop >= double.MaxValue || stringerDistanceTop > height || stringerDistanceTop > height - stringerDistanceBottom) { throw new ArgumentOutOfRangeException(nameof(StringerDistanceTop), $"'{stringerDistanceTop}' is not a valid input for {nameof(StringerDistanceTop)}"); }
            StringerDistanceTop = stringerDistanceTop;

            if (double.IsNaN(stringerDistanceRight) || stringerDistanceRight < 0 || stringerDistanceRight >= double.MaxValue || stringerDistanceRight > width || stringerDistanceRight > width - stringerDistanceLeft) { throw new ArgumentOutOfRangeException(nameof(StringerDistanceRight), $"'{stringerDistanceRight}' is not a valid input for {nameof(StringerDistanceRight)}"); }
            StringerDistanceRight = stringerDistanceRight;

            if (double.IsNaN(stringerDistanceBottom) || stringerDistanceBottom < 0 || stringerDistanceBottom >= double.MaxValue || stringerDistanceBottom > height || stringerDistanceBottom > height - stringerDistanceTop) { throw new ArgumentOutOfRangeException(nameof(StringerDistanceBottom), $"'{stringerDistanceBottom}' is not a valid input for {nameof(StringerDistanceBottom)}"); }
            StringerDistanceBottom = stringerDistanceBottom;

            // Openings and load combinations are copied into lists here; a null sequence makes
            // ToList throw ArgumentNullException, while stringerSettings is stored without any
            // check.
            Openings = openings.ToList();

            StringerSettings = stringerSettings;

            LoadCombinations = loadCombinations.ToList();

            // These three values must be finite and strictly positive, so zero is rejected, unlike
            // for the edge distances; the anchorage distances are not compared with the width.
            if (double.IsNaN(maxCompression) || maxCompression <= 0 || maxCompression >= double.MaxValue) { throw new ArgumentOutOfRangeException(nameof(MaxCompression), $"'{maxCompression}' is not a valid input for {nameof(MaxCompression)}"); }
            MaxCompression = maxCompression;

            if (double.IsNaN(xDistanceLeftAnchorage) || xDistanceLeftAnchorage <= 0 || xDistanceLeftAnchorage >= double.MaxValue) { throw new ArgumentOutOfRangeException(nameof(XDistanceLeftAnchorage), $"'{xDistanceLeftAnchorage}' is not a valid input for {nameof(XDistanceLeftAnchorage)}"); }
            XDistanceLeftAnchorage = xDistanceLeftAnchorage;

            if (double.IsNaN(xDistanceRightAnchorage) || xDistanceRightAnchorage <= 0 || xDistanceRightAnchorage >= double.MaxValue) { throw new ArgumentOutOfRangeException(nameof(XDistanceRightAnchorage), $"'{xDistanceRightAnchorage}' is not a valid input for {nameof(XDistanceRightAnchorage)}"); }
            XDistanceRightAnchorage = xDistanceRightAnchorage;

            CalculateReaction = calculateReaction;
        }

        /// <summary>
        /// No constructor or setter assigns Version, so it reads as 0 on every instance.
        /// </summary>
        public int Version { get; }

        public double Width { get; }

        public double Height { get; }

        public double StringerDistanceLeft { get; }

        public double StringerDistanceTop { get; }

        public double StringerDistanceRight { get; }

        public double StringerDistanceBottom { get; }

        public IEnumerable<Opening> Openings { get; }

        public StringerSettings StringerSettings { get; }

        public IEnumerable<LoadCombination> LoadCombinations { get; }

        public bool CalculateReaction { get; }

        public double MaxCompression { get; }

        public double XDistanceLeftAnchorage { get; }

        public double XDistanceRightAnchorage { get; }

        /// <summary>
        /// Coordinates must lie in the closed ranges 0 to Width and 0 to Height. The corners may
        /// come in either order, since the code only requires X1 != X2 and Y1 != Y2. All four
        /// stringer distances must be above zero. With Width 10, X1 = 8 and X2 = 2 pass, while X1 =
        /// X2 = 5 fails as a zero-width opening.
        /// </summary>
        internal bool IsOpeningValid(Opening opening) =>
            !(opening.X1 > Width) &&
            !(opening.X1 < 0) &&
            opening.X1 != opening.X2 &&
            opening.Y1 != opening.Y2 &&
            !(opening.X2 > Width) &&
            !(opening.X2 < 0) &&
            !(opening.Y1 > Height) &&
            !(opening.Y1 < 0) &&
            !(opening.Y2 > Height) &&
            !(opening.Y2 < 0) &&
            !(opening.StringerDistanceRight <= 0) &&
            !(opening.StringerDistanceBottom <= 0) &&
            !(opening.StringerDistanceLeft <= 0) &&
            !(opening.StringerDistanceTop <= 0);

        /// <summary>
        /// Only the upper bounds are tested, so a load at X = -1 still returns true; a load exactly
        /// on the edge, with X equal to Width, is accepted.
        /// </summary>
        internal bool IsPointLoadValid(PointLoad load) =>
            !(load.X > Width) &&
            !(load.Y > Height);

        /// <summary>
        /// The span X1 to X2 must be non-empty, and neither end may lie beyond Width; unlike
        /// IsValidXValue, values below zero are not checked.
        /// </summary>
        internal bool IsUniformLoadValid(UniformLoad load) =>
            !(load.X2 > Width) &&
            !(load.X1 > Width) &&
            !(load.Y > Height) &&
            load.X1 != load.X2;

        internal bool IsStringerFxLoadValid(StringerFxLoad load) =>
            !(load.X2 > Width) &&
            !(load.X1 > Width) &&
            !(load.Y > Height) &&
            load.X1 != load.X2;

        /// <summary>
        /// Applies the horizontal load check to a vertical span: Y1 and Y2 must differ, and neither
        /// may exceed Height.
        /// </summary>
        internal bool IsStringerFyLoadValid(StringerFyLoad load) =>
            !(load.X > Width) &&
            !(load.Y2 > Height) &&
            !(load.Y1 > Height) &&
            load.Y1 != load.Y2;

        /// <summary>
        /// Both ends are inclusive: with Width 10, the values 0 and 10 are valid, while -0.1 and
        /// 10.1 are not.
        /// </summary>
        internal bool IsValidXValue(double value) =>
            !(value > Width) &&
            !(value < 0);

        internal bool IsValidYValue(double value) =>
            !(value > Height) &&
            !(value < 0);
    }
}

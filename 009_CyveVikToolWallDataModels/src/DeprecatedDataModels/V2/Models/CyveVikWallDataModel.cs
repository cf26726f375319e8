/*
 * Holds one wall's geometry, stringer layout settings, openings and load combinations. Its scalar
 * inputs are validated once in the constructor. Predicates check openings, loads and single
 * coordinates against Width and Height. Every property except DocumentationSettings is fixed after
 * construction, so the bounds the Is...Valid methods use cannot change under a caller.
 * LoadCombination and StringerSettings call back into these predicates through their GetValid...
 * methods. Items that fail a check stay stored but are filtered out when read through those
 * methods.
 */
namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Models
{
    internal class CyveVikWallDataModel
    {
        public int Version { get; } = 2;

        /// <summary>
        /// Each numeric argument is checked just before its property is assigned. A failing check
        /// throws ArgumentOutOfRangeException naming the property, so construction either finishes
        /// with every checked value in range or yields no object. NaN and double.MaxValue are
        /// refused for every checked value, and width and height must be strictly positive.
        /// </summary>
        public CyveVikWallDataModel(double width, double height, double stringerDistanceLeft, double stringerDistanceTop, double stringerDistanceRight, double stringerDistanceBottom, IEnumerable<Opening> openings, StringerSettings stringerSettings, IEnumerable<LoadCombination> loadCombinations, double maxCompression, double xDistanceLeftAnchorage, double xDistanceRightAnchorage, bool calculateReaction, DocumentationSettings documentationSettings)
        {
            //Validation
            if (double.IsNaN(width) || width <= 0 || width >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Width), $"'{width}' is not a valid input for {nameof(Width)}");
            Width = width;
            if (double.IsNaN(height) || height <= 0 || height >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Height), $"'{height}' is not a valid input for {nameof(Height)}");
            Height = height;
            // Each stringer distance may be zero, but it must fit inside the wall together with
            // its opposite side. The comparison uses the raw opposite argument. Example: width 10,
            // left 3, right 8 gives 3 > 10 - 8 = 2, so this throws; left 3 with right 7 passes
            // because 3 equals 10 - 7.
            if (double.IsNaN(stringerDistanceLeft) || stringerDistanceLeft < 0 || stringerDistanceLeft >= double.MaxValue || stringerDistanceLeft > width || stringerDistanceLeft > width - stringerDistanceRight) throw new ArgumentOutOfRangeException(nameof(StringerDistanceLeft), $"'{stringerDistanceLeft}' is not a valid input for {nameof(StringerDistanceLeft)}");
            StringerDistanceLeft = stringerDistanceLeft;
            if (double.IsNaN(stringerDistanceTop) || stringerDistanceTop < 0 || stringerDistanceTop >= double.MaxValue || stringerDistanceTop > height || stringerDistanceTop > height - stringerDistanceBottom) throw new ArgumentOutOfRangeException(nameof(StringerDistanceTop), $"'{stringerDistanceTop}' is not a valid input for {nameof(StringerDistanceTop)}");
            StringerDistanceTop = stringerDistanceTop;
            if (double.IsNaN(stringerDistanceRight) || stringerDistanceRight < 0 || stringerDistanceRight >= double.MaxValue || stringerDistanceRight > width || stringerDistanceRight > width - stringerDistanceLeft) throw new ArgumentOutOfRangeException(nameof(StringerDistanceRight), $"'{stringerDistanceRight}' is not a valid input for {nameof(StringerDistanceRight)}");
            StringerDistanceRight = stringerDistanceRight;
            if (double.IsNaN(stringerDistanceBottom) || stringerDistanceBottom < 0 || stringerDistanceBottom >= double.MaxValue || stringerDistanceBottom > height || stringerDistanceBottom > height - stringerDistanceTop) throw new ArgumentOutOfRangeException(nameof(StringerDistanceBottom), $"'{stringerDistanceBottom}' is not a valid input for {nameof(StringerDistanceBottom)}");
            StringerDistanceBottom = stringerDistanceBottom;
            // ToList takes a snapshot, so later changes to the caller's sequences do not show in
            // Openings or LoadCombinations. A null sequence throws ArgumentNullException here.
            Openings = openings.ToList();
            StringerSettings = stringerSettings;
            LoadCombinations = loadCombinations.ToList();
            // Unlike the stringer distances, MaxCompression and both anchorage distances must be
            // strictly greater than zero.
            if (double.IsNaN(maxCompression) || maxCompression <= 0 || maxCompression >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(MaxCompression), $"'{maxCompression}' is not a valid input for {nameof(MaxCompression)}");
            MaxCompression = maxCompression;
            if (double.IsNaN(xDistanceLeftAnchorage) || xDistanceLeftAnchorage <= 0 || xDistanceLeftAnchorage >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(XDistanceLeftAnchorage), $"'{xDistanceLeftAnchorage}' is not a valid input for {nameof(XDistanceLeftAnchorage)}");
            XDistanceLeftAnchorage = xDistanceLeftAnchorage;
            if (double.IsNaN(xDistanceRightAnchorage) || xDistanceRightAnchorage <= 0 || xDistanceRightAnchorage >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(XDistanceRightAnchorage), $"'{xDistanceRightAnchorage}' is not a valid input for {nameof(XDistanceRightAnchorage)}");
            XDistanceRightAnchorage = xDistanceRightAnchorage;
            CalculateReaction = calculateReaction;
            // A null argument is replaced by a new DocumentationSettings with its default header
            // texts.
            DocumentationSettings = documentationSettings ?? new();
        }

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

        public DocumentationSettings DocumentationSettings { get; set; }

        public bool IsOpeningValid(Opening opening)
        {
            // An opening passes only if all four coordinates lie in the closed ranges 0 to Width
            // and 0 to Height, and it has non-zero extent on both axes. Each of its stringer
            // distances must also be strictly positive. X1 may exceed X2 and Y1 may exceed Y2.
            // Example: Width 5 with X1 1 and X2 1 fails on the zero width.
            if (opening.X1 > Width || opening.X1 < 0 || opening.X1 == opening.X2 || opening.Y1 == opening.Y2 || opening.X2 > Width || opening.X2 < 0 || opening.Y1 > Height || opening.Y1 < 0 || opening.Y2 > Height || opening.Y2 < 0 || opening.StringerDistanceRight <= 0 || opening.StringerDistanceBottom <= 0 || opening.StringerDistanceLeft <= 0 || opening.StringerDistanceTop <= 0) return false;
            return true;
        }

        public bool IsPointLoadValid(PointLoad load)
        {
            // Only the upper bounds are tested. A null Y makes the lifted comparison false, so a
            // point load without Y is accepted.
            if (load.X > Width || load.Y > Height) return false;
            return true;
        }

        public bool IsUniformLoadValid(UniformLoad load)
        {
            // Both end points must be at or below Width, Y at or below Height, and the span must
            // be non-zero; IsStringerFxLoadValid repeats the same rule.
            if (load.X2 > Width || load.X1 > Width || load.Y > Height || load.X1 == load.X2) return false;
            return true;
        }

        public bool IsStringerFxLoadValid(StringerFxLoad load)
        {
            if (load.X2 > Width || load.X1 > Width || load.Y > Height || load.X1 == load.X2) return false;
            return true;
        }

        public bool IsStringerFyLoadValid(StringerFyLoad load)
        {
            // The same span rule on the other axis: X within Width, both Y ends within Height, and
            // Y1 different from Y2.
            if (load.X > Width || load.Y2 > Height || load.Y1 > Height || load.Y1 == load.Y2) return false;
            return true;
        }

        public List<Opening> GetValidOpenings()
        {
            // Returns a new list on each call; rejected openings remain in Openings.
            return Openings.Where(item => IsOpeningValid(item)).ToList();
        }

        public bool IsValidXValue(double value)
        {
            // Both bounds are inclusive, so 0 and Width itself are valid.
            if (value > Width || value < 0) return false;
            return true;
        }

        public bool IsValidYValue(double value)
        {
            if (value > Height || value < 0) return false;
            return true;
        }
    }
}

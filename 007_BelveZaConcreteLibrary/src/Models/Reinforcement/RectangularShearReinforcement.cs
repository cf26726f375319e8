/*
 * Models a closed rectangular stirrup from two opposite outer corners. The constructor derives the
 * other outer corners, offsets inner corners inward by the bar's nominal diameter, and places
 * centre-line corners midway. Each set is stored in the order bottom-left, top-left, top-right,
 * bottom-right. GetShapes turns the outer and inner sets into two rounded rectangles whose bend
 * radii come from the minimum mandrel diameter in Table8_1N, and IsValidForMandrel checks that the
 * rectangle is big enough for those bends. Clone and the collection extension produce copies with
 * cloned rebar and material.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section8_3_MandrelDiameters;
using BelveZa.Concrete.Library.Models.Drawings;
using System.Text.Json.Serialization;

namespace BelveZa.Concrete.Library.Models.Reinforcement
{
    public class RectangularShearReinforcement : ShearReinforcement
    {
        /// <summary>
        /// Takes rebar, spacing and material from an existing shear reinforcement; the same Rebar
        /// and Material instances are shared, not cloned.
        /// </summary>
        public RectangularShearReinforcement(ShearReinforcement shearReinforcement, Coordinate outerCornerCoordinateBottomLeft, Coordinate outerCornerCoordinateTopRight) : this(shearReinforcement.Rebar, shearReinforcement.Spacing, shearReinforcement.Material, outerCornerCoordinateBottomLeft, outerCornerCoordinateTopRight)
        {
        }

        public RectangularShearReinforcement(Rebar rebar, double spacing, Models.Material.ReinforcementMaterial material, Coordinate outerCornerCoordinateBottomLeft, Coordinate outerCornerCoordinateTopRight) : base(rebar, spacing, material)
        {
            OuterCornerCoordinateBottomLeft = outerCornerCoordinateBottomLeft;
            OuterCornerCoordinateTopRight = outerCornerCoordinateTopRight;

            // The remaining outer corners mix the two inputs: bottom-left (0,0) and top-right
            // (200,300) give top-left (0,300) and bottom-right (200,0). Bottom-left is expected to
            // lie below and left of top-right, and the constructor does not reorder them.
            OuterCornerCoordinateTopLeft = new Coordinate(outerCornerCoordinateBottomLeft.y, outerCornerCoordinateTopRight.z);
            OuterCornerCoordinateBottomRight = new Coordinate(outerCornerCoordinateTopRight.y, outerCornerCoordinateBottomLeft.z);

            // Inner corners move inward by one diameter on both axes. With diameter 10 the example
            // gives (10,10), (10,290), (190,290) and (190,10), so the outer and inner rectangles
            // bound the bar's two faces.
            InnerCornerCoordinateBottomLeft = new Coordinate(OuterCornerCoordinateBottomLeft.y + rebar.NominelDiameter, OuterCornerCoordinateBottomLeft.z + rebar.NominelDiameter);
            InnerCornerCoordinateTopLeft = new Coordinate(OuterCornerCoordinateTopLeft.y + rebar.NominelDiameter, OuterCornerCoordinateTopLeft.z - rebar.NominelDiameter);
            InnerCornerCoordinateTopRight = new Coordinate(OuterCornerCoordinateTopRight.y - rebar.NominelDiameter, OuterCornerCoordinateTopRight.z - rebar.NominelDiameter);
            InnerCornerCoordinateBottomRight = new Coordinate(OuterCornerCoordinateBottomRight.y - rebar.NominelDiameter, OuterCornerCoordinateBottomRight.z + rebar.NominelDiameter);

            // Centre-line corners lie midway between outer and inner, e.g. (5,5) at bottom-left,
            // half a diameter in from the outer face.
            CenterCornerCoordinateBottomLeft = GetCenterCoordinate(OuterCornerCoordinateBottomLeft, InnerCornerCoordinateBottomLeft);
            CenterCornerCoordinateTopLeft = GetCenterCoordinate(OuterCornerCoordinateTopLeft, InnerCornerCoordinateTopLeft);
            CenterCornerCoordinateTopRight = GetCenterCoordinate(OuterCornerCoordinateTopRight, InnerCornerCoordinateTopRight);
            CenterCornerCoordinateBottomRight = GetCenterCoordinate(OuterCornerCoordinateBottomRight, InnerCornerCoordinateBottomRight);

            // GetShapes reads these lists by index, so the bottom-left, top-left, top-right,
            // bottom-right order must be kept.
            InnerCornerCoordinates = [InnerCornerCoordinateBottomLeft, InnerCornerCoordinateTopLeft, InnerCornerCoordinateTopRight, InnerCornerCoordinateBottomRight];
            OuterCornerCoordinates = [OuterCornerCoordinateBottomLeft, OuterCornerCoordinateTopLeft, OuterCornerCoordinateTopRight, OuterCornerCoordinateBottomRight];
            CenterCornerCoordinates = [CenterCornerCoordinateBottomLeft, CenterCornerCoordinateTopLeft, CenterCornerCoordinateTopRight, CenterCornerCoordinateBottomRight];
        }

        public Coordinate OuterCornerCoordinateBottomLeft { get; }
        public Coordinate OuterCornerCoordinateTopLeft { get; }
        public Coordinate OuterCornerCoordinateTopRight { get; }
        public Coordinate OuterCornerCoordinateBottomRight { get; }

        public Coordinate InnerCornerCoordinateBottomLeft { get; }
        public Coordinate InnerCornerCoordinateTopLeft { get; }
        public Coordinate InnerCornerCoordinateTopRight { get; }
        public Coordinate InnerCornerCoordinateBottomRight { get; }

        [JsonIgnore]
        internal Coordinate CenterCornerCoordinateBottomLeft { get; }
        [JsonIgnore]
        internal Coordinate CenterCornerCoordinateTopLeft { get; }
        [JsonIgnore]
        internal Coordinate CenterCornerCoordinateTopRight { get; }
        [JsonIgnore]
        internal Coordinate CenterCornerCoordinateBottomRight { get; }

        [JsonIgnore]
        internal IReadOnlyList<Coordinate> OuterCornerCoordinates { get; }
        [JsonIgnore]
        internal IReadOnlyList<Coordinate> InnerCornerCoordinates { get; }
        [JsonIgnore]
        internal IReadOnlyList<Coordinate> CenterCornerCoordinates { get; }

        [JsonIgnore]
        internal bool IsValidForMandrel
        {
            get
            {
                // Height is read from the left side and width from the top side; these equal the
                // opposite sides because all corners are built from only two inputs.
                var currHeight = OuterCornerCoordinateTopLeft.z - OuterCornerCoordinateBottomLeft.z;
                var currWidth = OuterCornerCoordinateTopRight.y - OuterCornerCoordinateTopLeft.y;

                var mandrelDiameter = Table8_1N.GetMinimumMandrelDiameter(Rebar.NominelDiameter, Material);

                // Each side must fit two bar thicknesses plus one mandrel diameter; with diameter
                // 10 and mandrel diameter m, both sides need at least 20 + m.
                var minimumCurrHeight = 2 * Rebar.NominelDiameter + mandrelDiameter;
                var minimumCurrWidth = 2 * Rebar.NominelDiameter + mandrelDiameter;

                if (currHeight < minimumCurrHeight || currWidth < minimumCurrWidth) return false;
                else return true;
            }
        }

        private static Coordinate GetCenterCoordinate(Coordinate coordinate1, Coordinate coordinate2)
        {
            return new Coordinate((coordinate1.y + coordinate2.y) / 2, (coordinate1.z + coordinate2.z) / 2);
        }

        /// <summary>
        /// Returns the outer shape first and the inner shape second; DrawRectangle appends to the
        /// captured output list.
        /// </summary>
        internal List<Drawings.Shape> GetShapes()
        {
            var output = new List<Drawings.Shape>();

            var currDiameter = Rebar.NominelDiameter;
            var mandrelDiameter = Table8_1N.GetMinimumMandrelDiameter(currDiameter, Material);

            // The outer radius adds one diameter to the inner one, so both arcs of a bend share a
            // centre. With diameter 10 and a mandrel diameter of 40, outer corner (0,0) with
            // radius 30 and inner corner (10,10) with radius 20 both centre on (30,30).
            var innerRadius = mandrelDiameter / 2;
            var outerRadius = mandrelDiameter / 2 + currDiameter;

            DrawRectangle(OuterCornerCoordinates.ToList(), outerRadius);
            DrawRectangle(InnerCornerCoordinates.ToList(), innerRadius);

            return output;

            // Each corner is cut back by the radius along both adjacent sides. The eight segments
            // run clockwise from the left side, alternating straight runs and corner arcs, and the
            // last arc ends where the first segment starts, so the outline is closed.
            void DrawRectangle(List<Coordinate> coordinates, double radius)
            {
                var bottomLeft = coordinates[0];
                var topLeft = coordinates[1];
                var topRight = coordinates[2];
                var bottomRight = coordinates[3];

                var bottomLeftTop = new Coordinate(bottomLeft.y, bottomLeft.z + radius);
                var topLeftBottom = new Coordinate(topLeft.y, topLeft.z - radius);

                var topLeftRight = new Coordinate(topLeft.y + radius, topLeft.z);
                var topRightLeft = new Coordinate(topRight.y - radius, topRight.z);

                var topRightBottom = new Coordinate(topRight.y, topRight.z - radius);
                var bottomRightTop = new Coordinate(bottomRight.y, bottomRight.z + radius);

                var bottomRightLeft = new Coordinate(bottomRight.y - radius, bottomRight.z);
                var bottomLeftRight = new Coordinate(bottomLeft.y + radius, bottomLeft.z);

                List<Line> lines = new()
                    {
                        new StraightLine(bottomLeftTop, topLeftBottom),
                        new CurvedLine(radius,topLeftBottom, topLeftRight),
                        new StraightLine(topLeftRight, topRightLeft),
                        new CurvedLine(radius,topRightLeft, topRightBottom),
                        new StraightLine(topRightBottom, bottomRightTop),
                        new CurvedLine(radius,bottomRightTop, bottomRightLeft),
                        new StraightLine(bottomRightLeft, bottomLeftRight),
                        new CurvedLine(radius,bottomLeftRight, bottomLeftTop),
                     };

                output.Add(new Shape(Enums.ShapeType.ShearReinforcement, lines));
            }
        }

        /// <summary>
        /// Calls Rebar.Clone and Material.Clone and rebuilds every derived corner from the two
        /// outer corner coordinates, which are passed on as the same instances.
        /// </summary>
        internal RectangularShearReinforcement Clone()
        {
            return new RectangularShearReinforcement(Rebar.Clone(), Spacing, Material.Clone(), OuterCornerCoordinateBottomLeft, OuterCornerCoordinateTopRight);
        }
    }

    internal static class RectangularShearReinforcementsExtensions
    {
        /// <summary>
        /// A null sequence gives null and an empty one gives an empty list; null items are skipped,
        /// so the result can be shorter than the input.
        /// </summary>
        internal static List<RectangularShearReinforcement>? Clone(this IEnumerable<RectangularShearReinforcement>? shearReinforcements)
        {
            List<RectangularShearReinforcement>? output = null;

            if (shearReinforcements is not null)
            {
                output = [];

                foreach (var item in shearReinforcements)
                {
                    if (item is not null)
                    {
                        output.Add(item.Clone());
                    }
                }
            }

            return output;
        }
    }


}

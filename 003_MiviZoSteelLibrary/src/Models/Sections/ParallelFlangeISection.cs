/*
 * Models a hot-rolled, doubly symmetric I-section with parallel flanges, root fillets of radius r1
 * and flange-tip roundings of radius r2, with all dimensions in metres. The constructor checks
 * each dimension through the property setters. When no name is given, it builds a millimetre name
 * that GetSection can parse back. GetShape traces the outline as twenty lines in a fixed order,
 * and GetStressPoints and GetSubPanels then address those lines and the resulting stress points by
 * index, so these three methods must change together. The other overrides check proportions and
 * give closed-form approximations for torsion, warping and shear areas.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviZo.Steel.Library.Models.Sections
{
    public class ParallelFlangeISection: DoubleSymmetricSection
    {
        /// <summary>
        /// Backing fields for the dimension properties below; only their private setters write
        /// them, so each holds a value that passed the setter check.
        /// </summary>
        private double _h;
        private double _b;
        private double _tw;
        private double _tf;
        private double _r1;
        private double _r2;

        /// <summary>
        /// Arguments are in metres, e.g. 300 / 1000.0 is 300 mm. A call that passes any argument
        /// but leaves r2 out gets r2 = 0, while a call with no arguments binds to the parameterless
        /// constructor below and gets r2 = 8 mm.
        /// </summary>
        public ParallelFlangeISection(double h = 300 / 1000.0, double b = 200 / 1000.0, double tw = 10 / 1000.0, double tf = 14 / 1000.0, double r1 = 10 / 1000.0, double r2 = 0, string name = "")
            : base(SectionType.HotRolled, name)
        {
            // Each assignment runs a property setter, so an out-of-range dimension throws
            // ArgumentOutOfRangeException before any name is built.
            this.h = h;
            this.b = b;
            this.tw = tw;
            this.tf = tf;
            this.r1 = r1;
            this.r2 = r2;
            if (string.IsNullOrEmpty(name))
            {
                // Lists h/b/tw/tf/r1/r2 in millimetres rounded to five decimals; the parameterless
                // defaults give "I 300/200/10/14/10/8/H", which is exactly the layout GetSection
                // accepts. The numbers are formatted with the current culture.
                this.Name = $"I {Math.Round(h * 1000, 5)}/{Math.Round(b * 1000, 5)}/{Math.Round(tw * 1000, 5)}/{Math.Round(tf * 1000, 5)}/{Math.Round(r1 * 1000, 5)}/{Math.Round(r2 * 1000, 5)}/H";
            }
        }

        public ParallelFlangeISection()
            : this(300 / 1000.0, 200 / 1000.0, 10 / 1000.0, 14 / 1000.0, 10 / 1000.0, 8 / 1000.0, "") { }

        public override double Depth => h;

        /// <summary>
        /// h, b, tw and tf must be finite and strictly positive; zero, negatives, infinity and NaN
        /// all throw ArgumentOutOfRangeException.
        /// </summary>
        public double h { get => _h; private set => _h = value > 0 && value < double.PositiveInfinity && !(double.IsNaN(value)) ? value : throw new ArgumentOutOfRangeException(); }
        public double b { get => _b; private set => _b = value > 0 && value < double.PositiveInfinity && !(double.IsNaN(value)) ? value : throw new ArgumentOutOfRangeException(); }
        public double tw { get => _tw; private set => _tw = value > 0 && value < double.PositiveInfinity && !(double.IsNaN(value)) ? value : throw new ArgumentOutOfRangeException(); }
        public double tf { get => _tf; private set => _tf = value > 0 && value < double.PositiveInfinity && !(double.IsNaN(value)) ? value : throw new ArgumentOutOfRangeException(); }
        /// <summary>
        /// The radii may be zero; then the matching arcs in GetShape join two coincident points.
        /// </summary>
        public double r1 { get => _r1; private set => _r1 = value >= 0 && value < double.PositiveInfinity && !(double.IsNaN(value)) ? value : throw new ArgumentOutOfRangeException(); }
        public double r2 { get => _r2; private set => _r2 = value >= 0 && value < double.PositiveInfinity && !(double.IsNaN(value)) ? value : throw new ArgumentOutOfRangeException(); }

        internal static ParallelFlangeISection GetSection(string name)
        {
            var tab = name.Split(' ');
            if (tab.Length == 2 && tab[0].ToUpper() == "I")
            {
                tab = tab[1].Split('/');
                if (tab.Length == 7
                    && double.TryParse(tab[0], out double h)
                    && double.TryParse(tab[1], out double b)
                    && double.TryParse(tab[2], out double tw)
                    && double.TryParse(tab[3], out double tf)
                    && double.TryParse(tab[4], out double r1)
                    && double.TryParse(tab[5], out double r2)
                    && tab[6].ToUpper() == "H")
                {
                    // Converts back to metres. A parsed zero or negative value still reaches the
                    // setters and throws instead of returning null; the name is rebuilt from the
                    // values.
                    return new ParallelFlangeISection(h / 1000, b / 1000, tw / 1000, tf / 1000, r1 / 1000, r2 / 1000, "");
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the outline with the bottom-left corner at (0, 0); the first coordinate is
        /// horizontal (y) and the second vertical (z).
        /// </summary>
        protected override Shape GetShape()
        {
            // Width breakpoints: tip, tip rounding, fillet start and web face, then their mirror
            // images; with b = 0.2, tw = 0.01, r1 = 0.01, r2 = 0 they are 0, 0, 0.085, 0.095,
            // 0.105, 0.115, 0.2, 0.2.
            var horizontalValues = new List<double>() { 0, r2, (b - tw) / 2 - r1, (b - tw) / 2, (b + tw) / 2, (b + tw) / 2 + r1, b - r2, b };
            // Height breakpoints; with h = 0.3, tf = 0.014, r1 = 0.01, r2 = 0 they are 0, 0.014,
            // 0.014, 0.024, 0.276, 0.286, 0.286, 0.3. GeometryIsValid keeps them ascending through
            // r2 <= tf and h >= 2(r1 + tf).
            var verticalValues = new List<double>() { 0, tf - r2, tf, tf + r1, h - tf - r1, h - tf, h - tf + r2, h };
            // The first ten points climb the left side from (0, 0) to (0, h), passing the bottom
            // flange, both root fillets and the top flange; the last ten descend the right side
            // from (b, h) to (b, 0) as the mirror image.
            var geometry = new List<Coordinate>()
            {
                new Coordinate(horizontalValues[0], verticalValues[0]),
                new Coordinate(horizontalValues[0], verticalValues[1]),
                new Coordinate(horizontalValues[1], verticalValues[2]),
                new Coordinate(horizontalValues[2], verticalValues[2]),
                new Coordinate(horizontalValues[3], verticalValues[3]),
                new Coordinate(horizontalValues[3], verticalValues[4]),
                new Coordinate(horizontalValues[2], verticalValues[5]),
                new Coordinate(horizontalValues[1], verticalValues[5]),
                new Coordinate(horizontalValues[0], verticalValues[6]),
                new Coordinate(horizontalValues[0], verticalValues[7]),

                new Coordinate(horizontalValues[7], verticalValues[7]),
                new Coordinate(horizontalValues[7], verticalValues[6]),
                new Coordinate(horizontalValues[6], verticalValues[5]),
                new Coordinate(horizontalValues[5], verticalValues[5]),
                new Coordinate(horizontalValues[4], verticalValues[4]),
                new Coordinate(horizontalValues[4], verticalValues[3]),
                new Coordinate(horizontalValues[5], verticalValues[2]),
                new Coordinate(horizontalValues[6], verticalValues[2]),
                new Coordinate(horizontalValues[7], verticalValues[1]),
                new Coordinate(horizontalValues[7], verticalValues[0]),

            };

            var lines = new List<Line>()
            {
                new StraightLine(geometry[0], geometry[1],LineType.ExternalLeft),
                new PositiveArc(geometry[1], geometry[2], r2,LineType.ExternalLeft),
                new StraightLine(geometry[2], geometry[3],LineType.ExternalLeft),
                new NegativeArc(geometry[3], geometry[4], r1,LineType.ExternalLeft),
                new StraightLine(geometry[4], geometry[5],LineType.ExternalLeft),
                new PositiveArc(geometry[5], geometry[6], r1,LineType.ExternalLeft),
                new StraightLine(geometry[6], geometry[7],LineType.ExternalLeft),
                new NegativeArc(geometry[7], geometry[8], r2,LineType.ExternalLeft),
                new StraightLine(geometry[8], geometry[9],LineType.ExternalLeft),

                new StraightLine(geometry[9], geometry[10],LineType.ExternalTop),

                new StraightLine(geometry[10], geometry[11],LineType.ExternalRight),
                new NegativeArc(geometry[11], geometry[12], r2,LineType.ExternalRight),
                new StraightLine(geometry[12], geometry[13],LineType.ExternalRight),
                new PositiveArc(geometry[13], geometry[14], r1,LineType.ExternalRight),
                new StraightLine(geometry[14], geometry[15],LineType.ExternalRight),
                new NegativeArc(geometry[15], geometry[16], r1,LineType.ExternalRight),
                new StraightLine(geometry[16], geometry[17],LineType.ExternalRight),
                new PositiveArc(geometry[17], geometry[18], r2,LineType.ExternalRight),
                new StraightLine(geometry[18], geometry[19],LineType.ExternalRight),

                new StraightLine(geometry[19], geometry[0],LineType.ExternalBottom),
            };
            var shape = new Shape(lines); 
            // GetStressPoints takes positions from the Shape bounds and line endpoints rather than
            // from 0, b and h, so it follows whatever offset this call applies.
            shape.MoveCenterToCentroid();
            return shape;
        }

        /// <summary>
        /// Builds each panel from two stress points, chosen by their index in GetStressPoints. Each
        /// flange outstand runs from its root point, where the fillet starts, to its free tip at
        /// thickness tf. The web runs from the bottom web point to the top web point at thickness
        /// tw.
        /// </summary>
        protected override List<ISubPanel> GetSubPanels()
        {
            ISubPanel topFlange1 = new OutstandFlange(tf, StressPoints[1], StressPoints[0]);
            ISubPanel topFlange2 = new OutstandFlange(tf, StressPoints[3], StressPoints[4]);
            ISubPanel web = new InternalPart(tw, StressPoints[11], StressPoints[10]);
            // Index 6 (botRightThickness) sits at the left root y and index 5 is the left tip, so
            // this is the bottom-left outstand; index 8 sits at the right root and pairs with the
            // right tip, index 9.
            ISubPanel bottomFlange1 = new OutstandFlange(tf, StressPoints[6], StressPoints[5]);
            ISubPanel bottomFlange2 = new OutstandFlange(tf, StressPoints[8], StressPoints[9]);

            return new List<ISubPanel>() { topFlange1, topFlange2, bottomFlange1, bottomFlange2, web };
        }

        /// <summary>
        /// Each stress point gets the shared calculator, the base-class properties A, Iy, Iz, It
        /// and Iomega, and a sub-shape: the part of the section on one side of a cut through that
        /// point, closed by Internal lines. Tip points get an empty shape because no material lies
        /// beyond a free edge. Lines taken from the bottom half are rebuilt reversed, end to start
        /// with the same radius and type, so every sub-shape is a chain in which each line ends
        /// where the next begins.
        /// </summary>
        protected override List<StressPoint> GetStressPoints()
        {           
            // Bounds of the outline: the outer flange faces lie at minZ and maxZ, the tips at minY
            // and maxY, and (minY + maxY) / 2 is the web axis.
            var minY = Shape.MinY();
            var maxY = Shape.MaxY();
            var minZ = Shape.MinZ();
            var maxZ = Shape.MaxZ();

            // A single calculator instance is shared by all thirteen points.
            var calculator = ITauMxTCalculator.Create(this);


            //TOP FLANGE
            //left end
            var topLeftEnd = new StressPoint(minY, maxZ, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>()), calculator, double.NaN);

            //left on thickness
            var topLeftThickness = new StressPoint(Shape.Lines[6].Start.y, maxZ, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>() 
            { 
                Shape.Lines[6],Shape.Lines[7],Shape.Lines[8],new StraightLine(Shape.Lines[8].End, new Coordinate(Shape.Lines[6].Start.y, maxZ), LineType.ExternalTop), new StraightLine(new Coordinate(Shape.Lines[6].Start.y, maxZ), Shape.Lines[6].Start, LineType.Internal),
            }), calculator, double.NaN);

            //center on thickness
            var topCenterOnThickness = new StressPoint((minY + maxY) / 2, maxZ, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>()
            {
                Shape.Lines[6],Shape.Lines[7],Shape.Lines[8],new StraightLine(Shape.Lines[8].End, new Coordinate((minY + maxY) / 2, maxZ), LineType.ExternalTop),
                new StraightLine(new Coordinate((minY + maxY) / 2, maxZ), new Coordinate((minY + maxY) / 2, maxZ - tf), LineType.Internal),
                new StraightLine(new Coordinate((minY + maxY) / 2, maxZ - tf), Shape.Lines[6].Start, LineType.Internal)
            }), calculator, double.NaN);

            //right on thickness
            var topRightOnThickness = new StressPoint(Shape.Lines[12].End.y, maxZ, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>()
            {
                new StraightLine(new Coordinate(Shape.Lines[12].End.y, maxZ), Shape.Lines[10].Start, LineType.ExternalTop),
                Shape.Lines[10],Shape.Lines[11],Shape.Lines[12],new StraightLine(Shape.Lines[12].End, new Coordinate(Shape.Lines[12].End.y, maxZ), LineType.Internal)
            }), calculator, double.NaN);

            //right end
            var topRightEnd = new StressPoint(maxY, maxZ, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>()), calculator, double.NaN);


            //BOTTOM FLANGE
            //right end
            var botRightEnd = new StressPoint(maxY, minZ, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>()), calculator, double.NaN);
            //left end
            var botLeftEnd = new StressPoint(minY, minZ, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>()), calculator, double.NaN);

            //right on thickness
            var botRightThickness = new StressPoint(Shape.Lines[2].End.y, minZ, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>()
            {
                new StraightLine(Shape.Lines[0].End,Shape.Lines[0].Start,Shape.Lines[0].LineType), new StraightLine(Shape.Lines[0].Start, new Coordinate(Shape.Lines[2].End.y,minZ), LineType.ExternalBottom)
                ,new StraightLine(new Coordinate(Shape.Lines[2].End.y,minZ), Shape.Lines[2].End, LineType.Internal),
                new StraightLine(Shape.Lines[2].End,Shape.Lines[2].Start,Shape.Lines[2].LineType)
                ,new PositiveArc(Shape.Lines[1].End,Shape.Lines[1].Start,(Shape.Lines[1] as PositiveArc).Radius, Shape.Lines[1].LineType)
            }), calculator, double.NaN);

            //center on thickness
            var botCenterOnThickness = new StressPoint((minY + maxY) / 2, minZ, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>()
            {
                new StraightLine(Shape.Lines[0].End,Shape.Lines[0].Start,Shape.Lines[0].LineType), new StraightLine(Shape.Lines[0].Start, new Coordinate((minY + maxY) / 2, minZ), LineType.ExternalBottom)
                ,new StraightLine(new Coordinate((minY + maxY) / 2, minZ), new Coordinate((minY + maxY) / 2, minZ + tf), LineType.Internal),
                new StraightLine(new Coordinate((minY + maxY) / 2, minZ + tf), Shape.Lines[2].End, LineType.Internal),
                new StraightLine(Shape.Lines[2].End,Shape.Lines[2].Start,Shape.Lines[2].LineType)
                ,new PositiveArc(Shape.Lines[1].End,Shape.Lines[1].Start,(Shape.Lines[1] as PositiveArc).Radius, Shape.Lines[1].LineType)
            }), calculator, double.NaN);

            //left on thickness
            var botLeftThickness = new StressPoint(Shape.Lines[16].Start.y, minZ, tf, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>()
            {
                new StraightLine(new Coordinate(Shape.Lines[16].Start.y,minZ),Shape.Lines[18].End, LineType.ExternalBottom),
                new StraightLine(Shape.Lines[18].End,Shape.Lines[18].Start,Shape.Lines[18].LineType)
                ,new PositiveArc(Shape.Lines[17].End,Shape.Lines[17].Start,(Shape.Lines[17] as PositiveArc).Radius, Shape.Lines[17].LineType)
                ,new StraightLine(Shape.Lines[16].End,Shape.Lines[16].Start,Shape.Lines[16].LineType), new StraightLine(Shape.Lines[16].Start,new Coordinate(Shape.Lines[16].Start.y,minZ), LineType.Internal)
            }), calculator, double.NaN);


            //WEB
            //top
            var webTop = new StressPoint((minY + maxY) / 2, Shape.Lines[5].Start.z, tw, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>()
            {
                Shape.Lines[5],Shape.Lines[6],Shape.Lines[7],Shape.Lines[8],Shape.Lines[9],Shape.Lines[10],Shape.Lines[11],Shape.Lines[12],Shape.Lines[13]
                , new StraightLine(Shape.Lines[13].End,Shape.Lines[5].Start,LineType.Internal)
            }), calculator, double.NaN);

            //bottom
            var webBot = new StressPoint((minY + maxY) / 2, Shape.Lines[3].End.z, tw, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>()
            {
                new StraightLine(Shape.Lines[19].End,Shape.Lines[19].Start,Shape.Lines[19].LineType),
                new StraightLine(Shape.Lines[18].End,Shape.Lines[18].Start,Shape.Lines[18].LineType)
                ,new PositiveArc(Shape.Lines[17].End,Shape.Lines[17].Start,(Shape.Lines[17] as PositiveArc).Radius, Shape.Lines[17].LineType)
                ,new StraightLine(Shape.Lines[16].End,Shape.Lines[16].Start,Shape.Lines[16].LineType)
                ,new NegativeArc(Shape.Lines[15].End,Shape.Lines[15].Start,(Shape.Lines[15] as NegativeArc).Radius, Shape.Lines[15].LineType), new StraightLine(Shape.Lines[15].Start,Shape.Lines[3].End,LineType.Internal) 
                ,new NegativeArc(Shape.Lines[3].End,Shape.Lines[3].Start,(Shape.Lines[3] as NegativeArc).Radius, Shape.Lines[3].LineType)
                ,new StraightLine(Shape.Lines[2].End,Shape.Lines[2].Start,Shape.Lines[2].LineType)
                ,new PositiveArc(Shape.Lines[1].End,Shape.Lines[1].Start,(Shape.Lines[1] as PositiveArc).Radius, Shape.Lines[1].LineType),new StraightLine(Shape.Lines[0].End,Shape.Lines[0].Start,Shape.Lines[0].LineType)
            }), calculator, double.NaN);

            //center
            var webCenter = new StressPoint((minY + maxY) / 2, (minZ + maxZ) / 2, tw, double.NaN, A, Iy, Iz, It, Iomega, new Shape(new List<Line>()
            {
                new StraightLine(new Coordinate(Shape.Lines[5].Start.y,(minZ + maxZ) / 2),Shape.Lines[5].Start,LineType.ExternalLeft),Shape.Lines[5],Shape.Lines[6],Shape.Lines[7],Shape.Lines[8],Shape.Lines[9],Shape.Lines[10],Shape.Lines[11],Shape.Lines[12],Shape.Lines[13]
                , new StraightLine(Shape.Lines[13].End,new Coordinate(Shape.Lines[13].End.y,(minZ + maxZ) / 2),LineType.ExternalRight)
                , new StraightLine(new Coordinate(Shape.Lines[13].End.y,(minZ + maxZ) / 2),new Coordinate(Shape.Lines[5].Start.y,(minZ + maxZ) / 2),LineType.Internal)
            }), calculator, double.NaN);

            // This order fixes the indices GetSubPanels uses. Indices 0-4 and 5-9 each run across
            // a flange from the left tip to the right tip. Index 10 is the top of the straight
            // web, just below the top fillets, with the whole top flange as its sub-shape. Index
            // 11 is the web just above the bottom fillets, and index 12 is at mid-depth with the
            // upper half as its sub-shape.
            return new List<StressPoint>()
            {
                topLeftEnd, topLeftThickness, topCenterOnThickness, topRightOnThickness, topRightEnd,
                botLeftEnd, botRightThickness, botCenterOnThickness, botLeftThickness, botRightEnd,
                webTop, webBot, webCenter
            };
        }

        /// <summary>
        /// Returns false rather than throwing for proportions that the outline in GetShape cannot
        /// represent.
        /// </summary>
        protected override bool GeometryIsValid()
        {
            // If r2 > tf, the breakpoint tf - r2 falls below the bottom face; e.g. tf = 0.014 and
            // r2 = 0.016 give -0.002.
            if (r2 > tf)
                return false;

            if (b - tf - 2 * (r1 + r2) < 0)
                return false;

            // The straight web from tf + r1 to h - tf - r1 must not have negative length; with h =
            // 0.3, tf = 0.014 and r1 = 0.01 it is 0.252.
            if (h - 2 * (r1 + tf) < 0)
                return false;

            return true;
        }

        #region parameters approximation       

        /// <summary>
        /// Adds b·tf³/3 for each flange and (h - 2tf)·tw³/3 for the web between them, adds a fillet
        /// term 2·k·d2⁴ and subtracts 0.42·tf⁴. Only r1 enters the fillet term; r2 is not used.
        /// </summary>
        protected override double GetTorsionalConstant()
        {
            double r = r1;
            double GetItDarwishAndJohnston()
            {
                // k is a polynomial in tw/tf and r/tf; with tw = 0.01, tf = 0.014 and r = 0.01 it
                // comes to about 0.1311.
                double k = -0.042 + 0.2204 * tw / tf + 0.1355 * r / tf - 0.0865 * r * tw / Math.Pow(tf, 2) - 0.0725 * Math.Pow(tw, 2) / Math.Pow(tf, 2);
                // For the same values: (0.024² + 0.0125·0.01) / 0.034 ≈ 0.02062.
                double d2 = (Math.Pow(tf + r, 2) + (r + 0.25 * tw) * tw) / (2 * r + tf);
                return 2 / 3.0 * b * Math.Pow(tf, 3) + 1 / 3.0 * (h - 2 * tf) * Math.Pow(tw, 3) + 2 * k * Math.Pow(d2, 4) - 0.42 * Math.Pow(tf, 4);
            }
            return GetItDarwishAndJohnston();
        }
        /// <summary>
        /// Uses tf·b³·(h - tf)²/24, which places the flange centrelines h - tf apart and ignores
        /// fillets and r2; with b = 0.2, tf = 0.014 and h = 0.3 it is about 3.817e-7 m⁶.
        /// </summary>
        protected override double GetWarpingConstant()
        {
            return tf * Math.Pow(b, 3) / 24.0 * (Math.Pow(h - tf, 2));
        }
        /// <summary>
        /// Takes the larger of the clear web area and A minus both flanges plus a strip tw + 2·r1
        /// wide and tf deep; with the defaults the first term is (0.3 - 0.028)·0.01 = 0.00272 m².
        /// </summary>
        protected override double GetStrongAxisShearArea()
        {
            return Math.Max((h - 2 * tf) * tw, A - 2 * b * tf + (tw + 2 * r1) * tf);
        }
        /// <summary>
        /// Counts both full flanges only, leaving out the web and fillets; with b = 0.2 and tf =
        /// 0.014 it is 0.0056 m².
        /// </summary>
        protected override double GetWeakAxisShearArea()
        {
            return 2 * (b * tf);
        }
        #endregion
    }
}

using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using MiviZo.Steel.Library.Services;

namespace MiviZo.Steel.Library.Models.Sections
{
    /// <summary>
    /// Hot-rolled channel with parallel flanges (UPE): web of thickness tw at the back, flanges of
    /// thickness tf, root radius r1 and toe radius r2.
    /// </summary>
    public class HotRolledParallelFlangeChannel : Section
    {
        private double _h;
        private double _b;
        private double _tw;
        private double _tf;
        private double _r1;
        private double _r2;

        /// <summary>
        /// All dimensions are in metres. h, b, tw and tf must be positive and finite; r1 and r2 may
        /// be zero.
        /// </summary>
        public HotRolledParallelFlangeChannel(double h = 0.150, double b = 0.100, double tw = 0.008, double tf = 0.010, double r1 = 0.012, double r2 = 0.005, string name = "")
            : base(SectionType.HotRolled, name)
        {
            this.h = h;
            this.b = b;
            this.tw = tw;
            this.tf = tf;
            this.r1 = r1;
            this.r2 = r2;

            // Millimetres rounded to 5 decimals, in the form GetSection parses back:
            // "U 150/100/8/10/12/5/H".
            if (string.IsNullOrEmpty(name))
                Name = $"U {Math.Round(h * 1000, 5)}/{Math.Round(b * 1000, 5)}/{Math.Round(tw * 1000, 5)}/{Math.Round(tf * 1000, 5)}/{Math.Round(r1 * 1000, 5)}/{Math.Round(r2 * 1000, 5)}/H";
        }

        public HotRolledParallelFlangeChannel() : this(0.150, 0.100, 0.008, 0.010, 0.012, 0.005, "")
        {
        }

        public override double Depth => h;

        public double h { get => _h; private set => _h = value > 0 && value < double.PositiveInfinity ? value : throw new ArgumentOutOfRangeException(); }
        public double b { get => _b; private set => _b = value > 0 && value < double.PositiveInfinity ? value : throw new ArgumentOutOfRangeException(); }
        public double tw { get => _tw; private set => _tw = value > 0 && value < double.PositiveInfinity ? value : throw new ArgumentOutOfRangeException(); }
        public double tf { get => _tf; private set => _tf = value > 0 && value < double.PositiveInfinity ? value : throw new ArgumentOutOfRangeException(); }
        public double r1 { get => _r1; private set => _r1 = value >= 0 && value < double.PositiveInfinity ? value : throw new ArgumentOutOfRangeException(); }
        public double r2 { get => _r2; private set => _r2 = value >= 0 && value < double.PositiveInfinity ? value : throw new ArgumentOutOfRangeException(); }

        /// <summary>
        /// Parses "U h/b/tw/tf/r1/r2/H" in millimetres; any other form returns null.
        /// </summary>
        internal static HotRolledParallelFlangeChannel? GetSection(string name)
        {
            var tab = name.Split(' ');
            if (tab.Length == 2 && tab[0].ToUpper() == "U")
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
                    return new HotRolledParallelFlangeChannel(h / 1000, b / 1000, tw / 1000, tf / 1000, r1 / 1000, r2 / 1000, "");
                }
            }
            return null;
        }

        /// <summary>
        /// Outline clockwise from the bottom of the web back: up the back, along the top, round the
        /// top toe, the top flange inner face, the root fillets and web face, the bottom flange and
        /// back. The Lines indices are used by the stress points here and in the double channel.
        /// </summary>
        protected override Shape GetShape()
        {
            List<double> y = [0, tw, tw + r1, b - r2, b];
            List<double> z = [0, tf - r2, tf, tf + r1, h - tf - r1, h - tf, h - tf + r2, h];

            List<Coordinate> p =
            [
                new(y[0], z[0]), new(y[0], z[7]), new(y[4], z[7]), new(y[4], z[6]),
                new(y[3], z[5]), new(y[2], z[5]), new(y[1], z[4]), new(y[1], z[3]),
                new(y[2], z[2]), new(y[3], z[2]), new(y[4], z[1]), new(y[4], z[0])
            ];

            List<Line> lines =
            [
                new StraightLine(p[0], p[1], LineType.ExternalLeft),
                new StraightLine(p[1], p[2], LineType.ExternalTop),
                new StraightLine(p[2], p[3], LineType.ExternalRight),
                new NegativeArc(p[3], p[4], r2, LineType.ExternalRight),
                new StraightLine(p[4], p[5], LineType.ExternalRight),
                new PositiveArc(p[5], p[6], r1, LineType.ExternalRight),
                new StraightLine(p[6], p[7], LineType.ExternalRight),
                new NegativeArc(p[7], p[8], r1, LineType.ExternalRight),
                new StraightLine(p[8], p[9], LineType.ExternalRight),
                new PositiveArc(p[9], p[10], r2, LineType.ExternalRight),
                new StraightLine(p[10], p[11], LineType.ExternalRight),
                new StraightLine(p[11], p[0], LineType.ExternalBottom)
            ];

            var shape = new Shape(lines, ShapeType.Filled);
            shape.MoveCenterToCentroid();
            return shape;
        }

        /// <summary>
        /// Web from point 9 (bottom) to 8 (top), top flange from the root point 2 to the tip 0,
        /// bottom flange from the root point 5 to the tip 7.
        /// </summary>
        protected override List<ISubPanel> GetSubPanels()
        {
            return [new InternalPart(tw, StressPoints![9], StressPoints[8]), new OutstandFlange(tf, StressPoints[2], StressPoints[0]), new OutstandFlange(tf, StressPoints[5], StressPoints[7])];
        }

        /// <summary>
        /// Eleven points: top flange tip, at y = 0, at the root and at the web back (0-3), bottom
        /// flange at the web back, at the root, at y = 0 and at the tip (4-7), and the web below the
        /// top fillet, above the bottom fillet and at mid-height (8-10). Each carries the part of
        /// the section beyond it.
        /// </summary>
        protected override List<StressPoint> GetStressPoints()
        {
            var sOmegaCalculator = new SOmegaWeldedChannelCalculator(this);
            var calculator = ITauMxTCalculator.Create(this);

            var minY = Shape.MinY();
            var maxY = Shape.MaxY();
            var minZ = Shape.MinZ();
            var maxZ = Shape.MaxZ();
            var lines = Shape.Lines;
            var c45 = Math.Cos(Math.PI / 4);

            var a = new StressPoint(maxY, maxZ, tf, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, sOmegaCalculator.GetSw(maxY, maxZ - tf / 2), calculator);

            Coordinate b1 = new(0, maxZ), b2 = new(0, maxZ - tf);
            var bShape = new Shape(
            [
                new StraightLine(b1, lines[1].End, LineType.ExternalTop), lines[2], lines[3],
                new StraightLine(lines[3].End, b2, LineType.ExternalRight), new StraightLine(b2, b1, LineType.Internal),
            ]);
            var bPoint = new StressPoint(0, maxZ, tf, double.NaN, A, Iy, Iz, It, Iomega, bShape, calculator, sOmegaCalculator.GetSw(0, maxZ - tf / 2));

            var cY = minY + tw + r1;
            Coordinate c1 = new(cY, maxZ), c2 = new(cY, maxZ - tf);
            var cShape = new Shape(
            [
                new StraightLine(c1, lines[1].End, LineType.ExternalTop), lines[2], lines[3],
                new StraightLine(lines[3].End, c2, LineType.ExternalRight), new StraightLine(c2, c1, LineType.Internal),
            ]);
            var c = new StressPoint(cY, maxZ, tf, double.NaN, A, Iy, Iz, It, Iomega, cShape, calculator, sOmegaCalculator.GetSw(cY, maxZ - tf / 2));

            // The cut runs from the 45° point of the top root fillet to the web back.
            Coordinate d1 = new(minY + tw + r1 - c45 * r1, maxZ - tf - r1 + c45 * r1);
            var dShape = new Shape(
            [
                lines[1], lines[2], lines[3], lines[4],
                new PositiveArc(lines[4].End, d1, r1, LineType.Internal), new StraightLine(d1, lines[1].Start, LineType.Internal),
            ]);
            var d = new StressPoint(minY, maxZ, tf, double.NaN, A, Iy, Iz, It, Iomega, dShape, calculator, sOmegaCalculator.GetSw(minY + tw / 2, maxZ - tf / 2));

            Coordinate e1 = new(minY + tw + r1 - c45 * r1, minZ + tf + r1 - c45 * r1);
            var eShape = new Shape(
            [
                new StraightLine(lines[11].End, e1, LineType.Internal), new NegativeArc(e1, lines[8].Start, r1, LineType.Internal),
                lines[8], lines[9], lines[10], lines[11],
            ]);
            var e = new StressPoint(minY, minZ, tf, double.NaN, A, Iy, Iz, It, Iomega, eShape, calculator, sOmegaCalculator.GetSw(minY + tw / 2, minZ + tf / 2));

            Coordinate f1 = new(cY, minZ), f2 = new(cY, minZ + tf);
            var fShape = new Shape(
            [
                new StraightLine(f1, f2, LineType.Internal), new StraightLine(f2, lines[8].End, LineType.ExternalRight),
                lines[9], lines[10], new StraightLine(lines[10].End, f1, LineType.ExternalBottom),
            ]);
            var f = new StressPoint(cY, minZ, tf, double.NaN, A, Iy, Iz, It, Iomega, fShape, calculator, sOmegaCalculator.GetSw(cY, minZ + tf / 2));

            Coordinate g1 = new(0, minZ), g2 = new(0, minZ + tf);
            var gShape = new Shape(
            [
                new StraightLine(g1, g2, LineType.Internal), new StraightLine(g2, lines[8].End, LineType.ExternalRight),
                lines[9], lines[10], new StraightLine(lines[10].End, g1, LineType.ExternalBottom),
            ]);
            var g = new StressPoint(0, minZ, tf, double.NaN, A, Iy, Iz, It, Iomega, gShape, calculator, sOmegaCalculator.GetSw(0, minZ + tf / 2));

            var hPoint = new StressPoint(maxY, minZ, tf, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, sOmegaCalculator.GetSw(maxY, minZ + tf / 2), calculator);

            var iZ = maxZ - tf - r1;
            Coordinate i1 = new(minY, iZ);
            var iShape = new Shape(
            [
                new StraightLine(i1, lines[1].Start, LineType.ExternalLeft), lines[1], lines[2], lines[3], lines[4], lines[5],
                new StraightLine(lines[5].End, i1, LineType.Internal),
            ]);
            var i = new StressPoint(minY, iZ, tw, double.NaN, A, Iy, Iz, It, Iomega, iShape, calculator, sOmegaCalculator.GetSw(minY + tw / 2, iZ));

            var jZ = minZ + tf + r1;
            Coordinate j1 = new(minY, jZ);
            var jShape = new Shape(
            [
                new StraightLine(lines[0].Start, j1, LineType.ExternalLeft), new StraightLine(j1, lines[7].Start, LineType.Internal),
                lines[7], lines[8], lines[9], lines[10], lines[11],
            ]);
            var j = new StressPoint(minY, jZ, tw, double.NaN, A, Iy, Iz, It, Iomega, jShape, calculator, sOmegaCalculator.GetSw(minY + tw / 2, jZ));

            var kZ = (maxZ + minZ) / 2;
            Coordinate k1 = new(minY, kZ), k2 = new(minY + tw, kZ);
            var kShape = new Shape(
            [
                new StraightLine(k1, lines[1].Start, LineType.ExternalLeft), lines[1], lines[2], lines[3], lines[4], lines[5],
                new StraightLine(lines[5].End, k2, LineType.ExternalRight), new StraightLine(k2, k1, LineType.Internal),
            ]);
            var k = new StressPoint(minY, kZ, tw, double.NaN, A, Iy, Iz, It, Iomega, kShape, calculator, sOmegaCalculator.GetSw(minY + tw / 2, kZ));

            return [a, bPoint, c, d, e, f, g, hPoint, i, j, k];
        }

        /// <summary>
        /// The toe radius may not exceed the flange thickness, and the fillets must fit within the
        /// width and the height.
        /// </summary>
        protected override bool GeometryIsValid()
        {
            if (r2 > tf) return false;
            if (b - tw - r1 - r2 < 0) return false;
            if (h - 2 * (tf + r1) < 0) return false;
            return true;
        }

        /// <summary>
        /// Usual channel shear-centre offset b'²·h'²·tf/(4·Iy) outward from the web centreline, with
        /// b' = b - tw/2 and h' = h - tf; on the axis of symmetry.
        /// </summary>
        protected override Coordinate GetSharCenter()
        {
            double km = Math.Pow(b - tw / 2, 2) * Math.Pow(h - tf, 2) * tf / (4 * Iy);
            return new Coordinate(Shape.MinY() - km + tw / 2, 0);
        }

        /// <summary>
        /// Thin-strip terms for flanges and web, plus the root-fillet junction term and the tip and
        /// corner corrections; the tapered-flange channel rule with zero slope.
        /// </summary>
        protected override double GetTorsionalConstant()
        {
            var k = -0.0908 + 0.2621 * tw / tf + 0.1231 * r1 / tf - 0.0752 * tw * r1 / Math.Pow(tf, 2) - 0.09545 * Math.Pow(tw / tf, 2);
            var c1 = 2 * (r1 * 3 + tw + tf - Math.Sqrt(2 * (2 * r1 + tw) * (2 * r1 + tf)));
            return 2.0 / 3 * b * Math.Pow(tf, 3) + 1.0 / 3 * (h - 2 * tf) * Math.Pow(tw, 3) + 2 * k * Math.Pow(c1, 4) - (2 * 0.10504 + 0.21) * Math.Pow(tf, 4);
        }

        /// <summary>
        /// Open-channel warping constant with the flanges (h - tf) apart and b' = b - tw/2.
        /// </summary>
        protected override double GetWarpingConstant()
        {
            var hS = h - tf;
            var bS = b - tw / 2;
            var y = 1 / (2 + hS * tw / (3 * bS * tf));
            return Math.Pow(hS, 2) * Math.Pow(bS, 3) * tf * ((1 - 3 * y) / 6 + Math.Pow(y, 2) / 2 * (1 + hS * tw / (6 * bS * tf)));
        }

        /// <summary>
        /// Rolled channel, load parallel to the web: A - 2·b·tf + (tw + r1)·tf.
        /// </summary>
        protected override double GetStrongAxisShearArea() => A - 2 * b * tf + (tw + r1) * tf;

        /// <summary>
        /// Two flange outstands of width b - tw, reduced by the 5/6 factor for a rectangular strip.
        /// </summary>
        protected override double GetWeakAxisShearArea() => 5.0 / 6.0 * (2 * (b - tw) * tf);
    }
}

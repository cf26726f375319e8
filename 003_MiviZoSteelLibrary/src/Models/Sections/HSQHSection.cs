/*
 * Models a welded closed section: a full-width bottom plate carrying a rectangular box of two webs
 * and a top flange, set BottomLeftFlangeWidth in from the plate's left edge. The constructor
 * checks each dimension and stores it in metres. When no name is given, it builds a millimetre
 * name that GetSection can parse back into an equal section. GetShape draws the outline as four
 * non-overlapping filled pieces centred on their centroid. Torsion, warping, shear centre, shear
 * areas and stress points all come from one SectionPropertiesService result, computed on first use
 * and then reused, and GetSubPanels picks stress points from it by position.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Extensions;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System;
using System.Collections.Generic;
using Coordinate = MiviZo.Steel.Library.Models.Geometry.Coordinate;

namespace MiviZo.Steel.Library.Models.Sections
{
    //                       TopFW
    //              |------------------------|
    //            b1|                        |
    //              |              tft       | Hc
    // ------------------------===============
    //   Wt         |     ||------||         |
    //              | tw || webWidth| tw  tft| Hw
    // ---------------     ========          |
    //               |        tw        |
    //               |------------------|
    //                      Ww     
    // 
    // Ww = BottomFlangeWidth - b1 - TopFlangeWidth

    /// <summary>
    /// Represents the section of an HSQHSection.
    /// Wikipedia image.
    /// </summary>
    /// <remarks>
    /// References:<br/>
    /// https://en.wikipedia.org/wiki/I-beam#/media/File:Profile-fabrication.jpg <br/>
    /// </remarks>
    public class HSQHSection : Section, IHollowSection
    {
        /// <summary>
        /// Cached service result, null until the SectonPropertiesResult property first reads it.
        /// All dimensions are get-only, so once filled it cannot go stale.
        /// </summary>
        private SectonPropertiesResult? _sectonPropertiesResult = null;
        /// <summary>
        /// Each section object holds its own service instance, used only by
        /// GetSectionPropertiesResult.
        /// </summary>
        private SectionPropertiesService _sectionPropertiesService = new();

        /// <summary>
        /// Represents the section of an HSQHSection.
        /// </summary>
        /// <param name="height" >The total height of the rectangle.</param>
        /// <param name="topFlangeWidth">The widht of the top flange of the rectangle.</param>
        /// <param name="bottomFlangeWidth">The widht of the bottom flange of the rectangle.</param>
        /// <param name="topFlangeThickness">The thickness of the top flange.</param>
        /// <param name="bottomFlangeThickness">The thickness of the bottom flange.</param>
        /// <param name="webThickness">The thikness of the webs</param>
        /// <param name="bottomLeftFlangeWidth">The first width of the bottom flange.</param>
        /// <param name="name">The name of the rectangle.</param>  
        /// <returns>An instance of <see cref="HSQHSection"/> with the specified properties.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the passed argument height is not a valid input.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the passed argument width is not a valid input.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the passed argument webThickness is not a valid input.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the passed argument flangeThickness is not a valid input.</exception>
        public HSQHSection(
            double height = 250d / 1000,
            double topFlangeWidth = 200d / 1000,
            double bottomFlangeWidth = 325d / 1000,
            double topFlangeThickness = 30d / 1000,
            double bottomFlangeThickness = 15d / 1000,
            double webThickness = 6d / 1000,
            double bottomLeftFlangeWidth = 20d / 1000,
            string name = "")
            : base(SectionType.Welded, name)
        {
            // Each dimension must be positive and below double.MaxValue. NaN, zero, negatives and
            // both infinities throw before the value is stored. These checks test single values
            // only; how the dimensions fit together is left to GeometryIsValid.
            if (double.IsNaN(height) || height <= 0 || height >= double.MaxValue) { throw new ArgumentOutOfRangeException(nameof(height), $"'{height}' is not a valid input"); }
            Height = height;

            if (double.IsNaN(topFlangeWidth) || topFlangeWidth <= 0 || topFlangeWidth >= double.MaxValue) { throw new ArgumentOutOfRangeException(nameof(topFlangeWidth), $"'{topFlangeWidth}' is not a valid input"); }
            TopFlangeWidth = topFlangeWidth;

            if (double.IsNaN(bottomFlangeWidth) || bottomFlangeWidth <= 0 || bottomFlangeWidth >= double.MaxValue) { throw new ArgumentOutOfRangeException(nameof(bottomFlangeWidth), $"'{bottomFlangeWidth}' is not a valid input"); }
            BottomFlangeWidth = bottomFlangeWidth;

            if (double.IsNaN(topFlangeThickness) || topFlangeThickness <= 0 || topFlangeThickness >= double.MaxValue) { throw new ArgumentOutOfRangeException(nameof(topFlangeThickness), $"'{topFlangeThickness}' is not a valid input"); }
            TopFlangeThickness = topFlangeThickness;

            if (double.IsNaN(bottomFlangeThickness) || bottomFlangeThickness <= 0 || bottomFlangeThickness >= double.MaxValue) { throw new ArgumentOutOfRangeException(nameof(bottomFlangeThickness), $"'{bottomFlangeThickness}' is not a valid input"); }
            BottomFlangeThickness = bottomFlangeThickness;

            if (double.IsNaN(webThickness) || webThickness <= 0 || webThickness >= double.MaxValue) { throw new ArgumentOutOfRangeException(nameof(webThickness), $"'{webThickness}' is not a valid input"); }
            WebThickness = webThickness;

            // Unlike the other dimensions, zero is accepted here, which puts the box flush with
            // the plate's left edge.
            if (double.IsNaN(bottomLeftFlangeWidth) || bottomLeftFlangeWidth < 0 || bottomLeftFlangeWidth >= double.MaxValue) { throw new ArgumentOutOfRangeException(nameof(bottomLeftFlangeWidth), $"'{bottomLeftFlangeWidth}' is not a valid input"); }
            BottomLeftFlangeWidth = bottomLeftFlangeWidth;

            // A null or empty name is replaced by a generated one.
            if (string.IsNullOrEmpty(name))
            {
                // Values are written in millimetres rounded to five decimals as HSQH-height:top x
                // bottom-tft/bft-tw(left); the defaults give HSQH-250:200x325-30/15-6(20).
                // GetSection splits on exactly these separators, so changing the pattern here
                // breaks parsing.
                Name = $"HSQH-" +
                    $"{Math.Round(Height * 1000d, 5)}:" +
                    $"{Math.Round(TopFlangeWidth * 1000d, 5)}x" +
                    $"{Math.Round(BottomFlangeWidth * 1000d, 5)}-" +
                    $"{Math.Round(TopFlangeThickness * 1000, 5)}/" +
                    $"{Math.Round(BottomFlangeThickness * 1000, 5)}-" +
                    $"{Math.Round(WebThickness * 1000, 5)}" +
                    $"({Math.Round(BottomLeftFlangeWidth * 1000, 5)})";
            }
        }

        /// <summary>
        /// Represents the section of an HSQHSection. 
        /// </summary>
        /// <returns>An instance of <see cref="HSQHSection"/> with the specified properties.</returns>
        public HSQHSection()
            : this(
                  height: 250d / 1000,
                  topFlangeWidth: 200d / 1000,
                  bottomFlangeWidth: 325d / 1000,
                  topFlangeThickness: 30d / 1000,
                  bottomFlangeThickness: 15d / 1000,
                  webThickness: 6d / 1000,
                  bottomLeftFlangeWidth: 20d / 1000,
                  name: "")
        { }

        /// <summary>
        /// Height covers only the box above the plate, so the overall depth adds the plate
        /// thickness; the defaults give 0.25 + 0.015 = 0.265 m.
        /// </summary>
        public override double Depth => Height + BottomFlangeThickness;

        /// <summary> The height of the HSQHSection. </summary>
        public double Height { get; }

        /// <summary> The flange width (top) of the HSQHSection. </summary>
        public double TopFlangeWidth { get; }

        /// <summary> The flange width (bottom) of the HSQHSection. </summary>
        public double BottomFlangeWidth { get; }

        /// <summary> The thickness of the top flange. </summary>
        public double TopFlangeThickness { get; }

        /// <summary> The thickness of the bottom flange. </summary>
        public double BottomFlangeThickness { get; }

        /// <summary> The thickness of the webs. </summary>
        public double WebThickness { get; }

        /// <summary> The left flange width of bottom flange. </summary>
        public double BottomLeftFlangeWidth { get; }

        /// <summary> The right flange width of bottom flange. </summary>
        public double BottomRightFlangeWidth => BottomFlangeWidth - BottomLeftFlangeWidth - TopFlangeWidth;

        /// <summary>
        /// Gets the cross-sectional area of the hollow rectangular section.
        /// </summary>
        /// <returns>The cross-sectional area of the hollow rectangular section.</returns>
        public double Ap => IHollowSection.GetApRectangularHollowSection(Height, MeanFlangeThickness, TopFlangeWidth, WebThickness, 0, 0);

        /// <summary>
        /// Gets the perimeter of the rectangular hollow section.
        /// </summary>    
        /// <returns>The perimeter of the rectangular hollow section.</returns>
        public double P => IHollowSection.GetPRectangularHollowSection(Height, MeanFlangeThickness, TopFlangeWidth, WebThickness, 0, 0);

        #region Properties

        /// <summary>
        /// Lazily computes the service result on first access and returns the cached object
        /// afterwards, so the service runs at most once per instance.
        /// </summary>
        private SectonPropertiesResult SectonPropertiesResult
        {
            get
            {
                if (_sectonPropertiesResult == null)
                {
                    _sectonPropertiesResult = GetSectionPropertiesResult();
                }
                return _sectonPropertiesResult;
            }
        }

        /// <summary>
        /// Ap and P treat the section as a rectangular hollow section of width TopFlangeWidth with
        /// one flange thickness, taken as the average of the two; the defaults give (0.03 + 0.015)
        /// / 2 = 0.0225 m.
        /// </summary>
        private double MeanFlangeThickness => (TopFlangeThickness + BottomFlangeThickness) / 2;
        #endregion

        #region Methods

        /// <summary>
        /// Reverses the constructor's name format: every number is read as millimetres and divided
        /// by 1000, and any part that does not split into the expected pieces or parse as a double
        /// returns null. The first number, held in depth, becomes height, matching what the
        /// constructor prints. The constructor can still throw if a parsed value is out of range.
        /// </summary>
        internal static HSQHSection? GetSection(string name)
        {
            string[] properties = name.Split('-');
            // Exactly four dash-separated parts are needed, so a negative value, which adds a
            // dash, makes the parse fail. The prefix is matched case-insensitively.
            if (properties.Length == 4 && properties[0].ToUpper() == "HSQH")
            {
                string[] property0 = properties[1].Split(':');
                if (property0.Length == 2 &&
                    double.TryParse(property0[0], out double depth))
                {
                    string[] property00 = property0[1].Split('x');
                    if (property00.Length == 2 &&
                        double.TryParse(property00[0], out double topFlangeWidth) &&
                        double.TryParse(property00[1], out double bottomFlangeWidth))
                    {
                        string[] property1 = properties[2].Split('/');
                        if (property1.Length == 2 &&
                            double.TryParse(property1[0], out double topThickness) &&
                            double.TryParse(property1[1], out double bottomThickness))
                        {
                            string[] property2 = properties[3].Split('(');
                            if (property2.Length == 2 &&
                                double.TryParse(property2[0], out double webWidth))
                            {
                                // The text after ')' must be empty, so any trailing characters
                                // reject the name.
                                string[] property22 = property2[1].Split(')');

                                if (property22.Length == 2 &&
                                    double.TryParse(property22[0], out double bottomLeftFlangeWidth)
                                    && string.IsNullOrEmpty(property22[1]))
                                {
                                    // Passing an empty name makes the constructor rebuild it from
                                    // the parsed values, so differences in how the input was
                                    // rounded or padded disappear.
                                    return new HSQHSection(
                                        height: depth / 1000,
                                        topFlangeWidth: topFlangeWidth / 1000,
                                        bottomFlangeWidth: bottomFlangeWidth / 1000,
                                        topFlangeThickness: topThickness / 1000,
                                        bottomFlangeThickness: bottomThickness / 1000,
                                        webThickness: webWidth / 1000,
                                        bottomLeftFlangeWidth: bottomLeftFlangeWidth / 1000,
                                        "");
                                }
                            }

                        }
                    }
                }
            }

            // Reached by every name that fails any of the checks above.
            return null;
        }



        /// <summary>
        /// Checks how the dimensions fit together; the constructor has already ensured each one is
        /// positive on its own.
        /// </summary>
        protected override bool GeometryIsValid()
        {
            // The box must fit on the plate and leave a positive right outstand; the defaults give
            // 0.325 - 0.02 - 0.2 = 0.105 m.
            if (BottomRightFlangeWidth <= 0) { return false; }

            // Leaves a positive gap between the webs, which the top-flange piece and the hollow
            // cell need; the defaults give 0.2 > 0.012.
            if (TopFlangeWidth <= 2 * WebThickness) { return false; }

            // Equivalent to Height > TopFlangeThickness, giving the webs a positive clear height
            // between the plate and the top flange.
            if (Depth <= (TopFlangeThickness + BottomFlangeThickness)) { return false; }

            return true;
        }

        /// <summary>
        /// Builds the outline in a y-z plane with the plate's bottom-left corner at the origin,
        /// then shifts it so the centroid sits at the origin.
        /// </summary>
        protected override Shape GetShape()
        {
            // Vertical grid lines from left to right: plate edge, left web faces, right web faces,
            // plate edge. The defaults give 0, 0.02, 0.026, 0.214, 0.22 and 0.325 m.
            List<double> X = new()
            {
                0,
                BottomLeftFlangeWidth,
                BottomLeftFlangeWidth + WebThickness,
                BottomLeftFlangeWidth + TopFlangeWidth - WebThickness,
                BottomLeftFlangeWidth + TopFlangeWidth ,
                BottomFlangeWidth,
            };

            // Horizontal grid lines: plate bottom, plate top, underside of the top flange, and
            // top. The defaults give 0, 0.015, 0.235 and 0.265 m.
            List<double> Y = new()
            {
                0,
                BottomFlangeThickness,
                Depth - TopFlangeThickness,
                Depth,
            };

            // Points 0 to 9 trace the outer contour. Points 10 to 13 are the inner corners of the
            // hollow cell, so the edge lists below index into this list by position.
            List<Coordinate> crds = new()
            {
                new(X[0],Y[0]),
                new(X[0],Y[1]),
                new(X[1],Y[1]),
                new(X[1],Y[3]),
                new(X[2],Y[3]),
                new(X[3],Y[3]),
                new(X[4],Y[3]),
                new(X[4],Y[1]),
                new(X[5],Y[1]),
                new(X[5],Y[0]),
                new(y:X[2],z:Y[1]),
                new(y:X[2],z:Y[2]),
                new(y:X[3],z:Y[2]),
                new(y:X[3],z:Y[1])
            };


            // Four closed loops: the bottom plate, the top flange between the webs, the left web,
            // and the right web. Each web runs the full height from the plate to the top, so no
            // two loops overlap.
            List<List<Line>> boundaryLinesList = new()
            {
                new (){
                    // Plate rectangle. Its 2 to 7 edge is marked Internal because the webs stand
                    // on it.
                    new StraightLine(crds[0],crds[1],LineType.ExternalLeft),
                    new StraightLine(crds[1],crds[2],LineType.ExternalLeft),
                    new StraightLine(crds[2],crds[7],LineType.Internal),
                    new StraightLine(crds[7],crds[8],LineType.ExternalRight),
                    new StraightLine(crds[8],crds[9],LineType.ExternalRight),
                    new StraightLine(crds[9],crds[0],LineType.ExternalBottom),

                },
                new (){
                    new StraightLine(crds[11],crds[4],LineType.Internal),
                    new StraightLine(crds[4],crds[5],LineType.ExternalTop),
                    new StraightLine(crds[5],crds[12],LineType.Internal),
                    new StraightLine(crds[12],crds[11],LineType.Internal),

                },
                new (){

                    new StraightLine(crds[2],crds[3],LineType.ExternalLeft),
                    new StraightLine(crds[3],crds[4],LineType.ExternalTop),
                    new StraightLine(crds[4],crds[10],LineType.Internal),
                    new StraightLine(crds[10],crds[2],LineType.Internal),

                },
                new (){

                    new StraightLine(crds[13],crds[5],LineType.Internal),
                    new StraightLine(crds[5],crds[6],LineType.ExternalTop),
                    new StraightLine(crds[6],crds[7],LineType.ExternalRight),
                    new StraightLine(crds[7],crds[13],LineType.Internal),

                }
            };



            // The parent shape has no lines of its own. The hollow cell is not among the filled
            // sub-shapes, so it stays open.
            Shape composedShape = new(
                lines: new(),
                type: ShapeType.Filled,
                subShapes: new()
                {
                    new(boundaryLinesList[0], ShapeType.Filled),
                    new(boundaryLinesList[1], ShapeType.Filled),
                    new(boundaryLinesList[2], ShapeType.Filled),
                    new(boundaryLinesList[3], ShapeType.Filled),
                }
                );


            // Moving the shape changes its coordinates only after the pieces are fixed relative to
            // each other, so the grid values above stay relative to the plate corner.
            composedShape.MoveCenterToCentroid();

            return composedShape;
        }

        protected override List<StressPoint> GetStressPoints()
        {
            // Uses the cached service result and converts its stress points with a shear-stress
            // calculator built from this section.
            return SectonPropertiesResult.StressPoints.ConvertToIStressPoint(ITauMxTCalculator.Create(this));
        }

        /// <summary>
        /// Picks stress points by fixed index, so the panels depend on the order in which the
        /// service returns them.
        /// </summary>
        protected override List<ISubPanel> GetSubPanels()
        {
            // Top flange panel between stress points 0 and 2, with the top flange thickness.
            ISubPanel panel0 = new InternalPart(t: TopFlangeThickness, StressPoints[0], StressPoints[2]);
            ISubPanel panel1 = new InternalPart(t: WebThickness, StressPoints[3], StressPoints[7]);
            ISubPanel panel2 = new InternalPart(t: WebThickness, StressPoints[4], StressPoints[8]);
            // The bottom plate is split into a left outstand, an internal part between the webs,
            // and a right outstand, all using the bottom plate thickness.
            ISubPanel panel3 = new OutstandFlange(t: BottomFlangeThickness, StressPoints[10], StressPoints[9]);
            ISubPanel panel4 = new InternalPart(t: BottomFlangeThickness, StressPoints[12], StressPoints[14]);
            ISubPanel panel5 = new OutstandFlange(t: BottomFlangeThickness, StressPoints[16], StressPoints[17]);

            return new()
            {
                panel0,
                panel1,
                panel2,
                panel3,
                panel4,
                panel5
            };
        }

        protected override double GetTorsionalConstant()
        {
            return SectonPropertiesResult.TorsionalConstant;
        }

        protected override double GetWarpingConstant()
        {
            return SectonPropertiesResult.WarpingConstant;
        }

        /// <summary>
        /// Returns the service's shear centre with both signs flipped; for example, (0.01, -0.02)
        /// becomes (-0.01, 0.02).
        /// </summary>
        protected override Coordinate GetSharCenter()
        {
            double Y = -SectonPropertiesResult.ShearCenter.Y;
            double Z = -SectonPropertiesResult.ShearCenter.Z;

            return new(Y, Z);
        }

        protected override double GetStrongAxisShearArea()
        {
            return SectonPropertiesResult.StrongAxisShearArea;
        }

        protected override double GetWeakAxisShearArea()
        {
            return SectonPropertiesResult.WeakAxisShearArea;
        }


        /// <summary>
        /// Sends Depth, not Height, together with both outstand widths, so the service sees the
        /// same overall geometry that GetShape builds.
        /// </summary>
        private SectonPropertiesResult GetSectionPropertiesResult()
        {
            return _sectionPropertiesService.HSQHSection(
                depth: Depth,
                topFlangeWidth: TopFlangeWidth,
                bottomRightFlangeWidth: BottomRightFlangeWidth,
                bottomLeftFlangeWidth: BottomLeftFlangeWidth,
                topFlangeThickness: TopFlangeThickness,
                bottomFlangeThickness: BottomFlangeThickness,
                webThickness: WebThickness
                );
        }

        #endregion
    }
}

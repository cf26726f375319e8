/*
 * Builds the effective cross-section of an HSQH steel section by cutting rectangular holes out of
 * the gross outline wherever a subpanel is only partly effective. The constructor matches each
 * supplied effective subpanel to one of the base section's first six subpanels by position (top
 * flange, left web, right web, bottom left flange, bottom middle flange, bottom right flange) and
 * stores two effective lengths per panel. GetShape turns those twelve lengths into holes and
 * recentres the shape. GetStressPoints shifts the base points, GetSubPanels rebuilds six panels
 * from the resulting stress points, and GeometryIsValid bounds every length by its panel's size.
 */
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections
{
    /// <summary>
    /// Represent a lightweight steel HSQH with effective subpanel dimensions
    /// </summary>
    public class EffectiveHSQHSection : EffectiveSection
    {
        /// <summary>
        /// The base section must expose at least six subpanels in the fixed order indexed below. A
        /// null list throws on TrueForAll, and an empty list passes the check and leaves every
        /// panel at its fully effective default. When the same subpanel appears twice, Find keeps
        /// only the first entry.
        /// </summary>
        public EffectiveHSQHSection(HSQHSection section,
                                    List<IEffectiveSubPanel> effectiveSubPanels) : base(section)
        {
            //validate inputs
            //check that all the subpanels in effectiveSubPanels are present in the section
            if (!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
            {
                // Raised when any entry refers to a subpanel that the section's SubPanels list
                // does not contain, so effective data from another section cannot be mixed in.
                throw new Exception("Subpanels are not on the section");
            }

            //find effective top flange
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) is EffectiveInternalPart TopInternalFlange)
            {
                // For internal parts a1 is stored as the left (or top) side and a2 as the right
                // (or bottom) side. An entry of a different effective type for this panel fails
                // the pattern match and falls through to the default.
                WidthTopFlangeLeft = TopInternalFlange.a1;
                WidthTopFlangeRight = TopInternalFlange.a2;
            }
            else
            {
                // With no effective entry, the panel's c is split evenly between both sides, so
                // the two lengths sum to c. The cast throws if the subpanel at this index is not
                // an InternalPart.
                WidthTopFlangeLeft = ((InternalPart)section.SubPanels[0]).c / 2d;
                WidthTopFlangeRight = ((InternalPart)section.SubPanels[0]).c / 2d;
            }

            //find effective left web
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) is EffectiveInternalPart LeftWeb)
            {
                HeightLeftWebTop = LeftWeb.a1;
                HeightLeftWebBottom = LeftWeb.a2;
            }
            else
            {
                HeightLeftWebTop = ((InternalPart)section.SubPanels[1]).c / 2d;
                HeightLeftWebBottom = ((InternalPart)section.SubPanels[1]).c / 2d;
            }

            //find effective right web
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[2]) is EffectiveInternalPart RightWeb)
            {
                HeightRightWebTop = RightWeb.a1;
                HeightRightWebBottom = RightWeb.a2;
            }
            else
            {
                HeightRightWebTop = ((InternalPart)section.SubPanels[2]).c / 2d;
                HeightRightWebBottom = ((InternalPart)section.SubPanels[2]).c / 2d;
            }

            //find effective BottomLeftFlange
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[3]) is EffectiveOutstandFlange BottomLeftFlange)
            {
                // For the bottom left outstand flange a1 becomes the right-side width and a2 the
                // left-side width, the reverse of the bottom right flange below, where a1 is the
                // left side.
                WidthBottomLeftFlangeRight = BottomLeftFlange.a1;
                WidthBottomLeftFlangeLeft = BottomLeftFlange.a2;
            }
            else
            {
                WidthBottomLeftFlangeRight = ((OutstandFlange)section.SubPanels[3]).c / 2d;
                WidthBottomLeftFlangeLeft = ((OutstandFlange)section.SubPanels[3]).c / 2d;
            }

            //find effective middle flange
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[4]) is EffectiveInternalPart MiddleFlange)
            {
                // Here a2 is assigned to the right side and a1 to the left, matching the top
                // flange mapping even though the statements are written in the opposite order.
                WidthBottomMiddleFlangeRight = MiddleFlange.a2;
                WidthBottomMiddleFlangeLeft = MiddleFlange.a1;
            }
            else
            {
                WidthBottomMiddleFlangeRight = ((InternalPart)section.SubPanels[4]).c / 2d;
                WidthBottomMiddleFlangeLeft = ((InternalPart)section.SubPanels[4]).c / 2d;
            }

            //find effective bottom right flange
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[5]) is EffectiveOutstandFlange BottomRightFlange)
            {
                WidthBottomRightFlangeLeft = BottomRightFlange.a1;
                WidthBottomRightFlangeRight = BottomRightFlange.a2;
            }
            else
            {
                WidthBottomRightFlangeLeft = ((OutstandFlange)section.SubPanels[5]).c / 2d;
                WidthBottomRightFlangeRight = ((OutstandFlange)section.SubPanels[5]).c / 2d;
            }
        }
        /// <summary>
        /// The base section
        /// </summary>
        public HSQHSection HSQHSection
        {
            // Narrows BaseSection to HSQHSection on every access and throws instead of returning
            // null when the cast fails.
            get
            {
                if (BaseSection is HSQHSection CastSection)
                {
                    return CastSection;
                }
                else
                {
                    throw new Exception("Invalid base section");
                }
            }
        }
        /// <summary>
        /// width of the effective area on the left side of the top flange
        /// </summary>
        public double WidthTopFlangeLeft { get; }
        /// <summary>
        /// width of the effective area on the right side of the top flange
        /// </summary>
        public double WidthTopFlangeRight { get; }
        /// <summary>
        /// height of the effective area on the top side of the left web
        /// </summary>
        public double HeightLeftWebTop { get; }
        /// <summary>
        /// height of the effective area on the bottom side of the left web
        /// </summary>
        public double HeightLeftWebBottom { get; }
        /// <summary>
        /// height of the effective area on the top side of the right web
        /// </summary>
        public double HeightRightWebTop { get; }
        /// <summary>
        /// height of the effective area on the bottom side of the right web
        /// </summary>
        public double HeightRightWebBottom { get; }
        /// <summary>
        /// width of the effective area on the left side of the bottom left flange
        /// </summary>
        public double WidthBottomLeftFlangeLeft { get; }
        /// <summary>
        /// width of the effective area on the right side of the bottom left flange
        /// </summary>
        public double WidthBottomLeftFlangeRight { get; }
        /// <summary>
        /// width of the effective area on the left side of the bottom middle flange
        /// </summary>
        public double WidthBottomMiddleFlangeLeft { get; }
        /// <summary>
        /// width of the effective area on the right side of the bottom middle flange
        /// </summary>
        public double WidthBottomMiddleFlangeRight { get; }
        /// <summary>
        /// width of the effective area on the left side of the bottom right flange
        /// </summary>
        public double WidthBottomRightFlangeLeft { get; }
        /// <summary>
        /// width of the effective area on the right side of the bottom right flange
        /// </summary>
        public double WidthBottomRightFlangeRight { get; }

        /// <summary>
        /// Validates the twelve lengths, rebuilds the gross outline, records its bounds, and then
        /// adds one hole per partly effective panel before recentring. Holes are placed relative to
        /// the bounds captured before MoveCenterToCentroid, so they must be added to SubShapes
        /// before the shape is moved.
        /// </summary>
        protected override Shape GetShape()
        {
            //shorthands
            double h = HSQHSection.Height;
            double B_top = HSQHSection.TopFlangeWidth;
            double B_bottom = HSQHSection.BottomFlangeWidth;
            double T_top = HSQHSection.TopFlangeThickness;
            double T_bottom = HSQHSection.BottomFlangeThickness;
            double T_w = HSQHSection.WebThickness;
            double c_right = HSQHSection.BottomRightFlangeWidth;
            double c_left = HSQHSection.BottomLeftFlangeWidth;

            // Validate the input parameters

            if (WidthTopFlangeRight < 0 || double.IsNaN(WidthTopFlangeRight))
            {
                // Each length must be non-negative and not NaN. The exception names the offending
                // property, so callers can tell which side of which panel was bad.
                throw new ArgumentException($"{WidthTopFlangeRight} is not a valid input for {nameof(WidthTopFlangeRight)}", nameof(WidthTopFlangeRight));
            }

            if (WidthTopFlangeLeft < 0 || double.IsNaN(WidthTopFlangeLeft))
            {
                throw new ArgumentException($"{WidthTopFlangeLeft} is not a valid input for {nameof(WidthTopFlangeLeft)}", nameof(WidthTopFlangeLeft));
            }

            if (HeightLeftWebTop < 0 || double.IsNaN(HeightLeftWebTop))
            {
                throw new ArgumentException($"{HeightLeftWebTop} is not a valid input for {nameof(HeightLeftWebTop)}", nameof(HeightLeftWebTop));
            }

            if (HeightLeftWebBottom < 0 || double.IsNaN(HeightLeftWebBottom))
            {
                throw new ArgumentException($"{HeightLeftWebBottom} is not a valid input for {nameof(HeightLeftWebBottom)}", nameof(HeightLeftWebBottom));
            }

            if (HeightRightWebTop < 0 || double.IsNaN(HeightRightWebTop))
            {
                throw new ArgumentException($"{HeightRightWebTop} is not a valid input for {nameof(HeightRightWebTop)}", nameof(HeightRightWebTop));
            }

            if (HeightRightWebBottom < 0 || double.IsNaN(HeightRightWebBottom))
            {
                throw new ArgumentException($"{HeightRightWebBottom} is not a valid input for {nameof(HeightRightWebBottom)}", nameof(HeightRightWebBottom));
            }

            if (WidthBottomLeftFlangeLeft < 0 || double.IsNaN(WidthBottomLeftFlangeLeft))
            {
                throw new ArgumentException($"{WidthBottomLeftFlangeLeft} is not a valid input for {nameof(WidthBottomLeftFlangeLeft)}", nameof(WidthBottomLeftFlangeLeft));
            }

            if (WidthBottomLeftFlangeRight < 0 || double.IsNaN(WidthBottomLeftFlangeRight))
            {
                throw new ArgumentException($"{WidthBottomLeftFlangeRight} is not a valid input for {nameof(WidthBottomLeftFlangeRight)}", nameof(WidthBottomLeftFlangeRight));
            }

            if (WidthBottomMiddleFlangeLeft < 0 || double.IsNaN(WidthBottomMiddleFlangeLeft))
            {
                throw new ArgumentException($"{WidthBottomMiddleFlangeLeft} is not a valid input for {nameof(WidthBottomMiddleFlangeLeft)}", nameof(WidthBottomMiddleFlangeLeft));
            }

            if (WidthBottomMiddleFlangeRight < 0 || double.IsNaN(WidthBottomMiddleFlangeRight))
            {
                throw new ArgumentException($"{WidthBottomMiddleFlangeRight} is not a valid input for {nameof(WidthBottomMiddleFlangeRight)}", nameof(WidthBottomMiddleFlangeRight));
            }

            if (WidthBottomRightFlangeLeft < 0 || double.IsNaN(WidthBottomRightFlangeLeft))
            {
                throw new ArgumentException($"{WidthBottomRightFlangeLeft} is not a valid input for {nameof(WidthBottomRightFlangeLeft)}", nameof(WidthBottomRightFlangeLeft));
            }

            if (WidthBottomRightFlangeRight < 0 || double.IsNaN(WidthBottomRightFlangeRight))
            {
                throw new ArgumentException($"{WidthBottomRightFlangeRight} is not a valid input for {nameof(WidthBottomRightFlangeRight)}", nameof(WidthBottomRightFlangeRight));
            }

            //main shape
            Shape shape = new HSQHSection(h, B_top, B_bottom, T_top, T_bottom, T_w, c_left, "").Shape;

            // Hole coordinates are measured from these bounds, with Y running across the width and
            // Z through the height. The top flange sits at maxZ and the bottom flanges at minZ.
            double maxZ = shape.MaxZ();
            double minZ = shape.MinZ();
            double maxY = shape.MaxY();
            double minY = shape.MinY();

            // Collects the holes so they are attached together after every panel has been checked.
            List<Shape> shapes = [];

            // add the subpanel holes in the middle if needed
            if (Math.Round(WidthTopFlangeRight + WidthTopFlangeLeft, 6) < Math.Round(B_top - 2 * T_w, 6))
            {
                //top flange
                double x1 = minY + c_left + T_w + WidthTopFlangeLeft;
                double y1 = maxZ - T_top;
                // The hole spans the gap between the two effective strips inside the webs. For
                // example, with minY = 0, maxY = 140, c_left = c_right = 20, T_w = 5 and 30
                // effective on each side, x1 = 0 + 20 + 5 + 30 = 55 and x2 = 140 − 20 − 5 − 30 =
                // 85, which gives a 30 wide hole.
                double x2 = maxY - c_right - T_w - WidthTopFlangeRight;
                double y2 = maxZ;
                Shape subShape = GetRectangularHole(x1, y1, x2, y2);
                shapes.Add(subShape);
            }
            // Sums and limits are rounded to 6 decimals, so a panel whose two lengths fill it
            // exactly gets no hole rather than a hole of near-zero width. The webs are limited by
            // h − T_top.
            if (Math.Round(HeightLeftWebTop + HeightLeftWebBottom, 6) < Math.Round(h - T_top, 6)) //only add hole if subpanel is not full
            {
                //left web
                double x1 = minY + c_left;
                // The web hole starts above the bottom flange plus the bottom effective height and
                // stops below the top flange minus the top effective height.
                double y1 = minZ + T_bottom + HeightLeftWebBottom;
                double x2 = minY + c_left + T_w;
                double y2 = maxZ - T_top - HeightLeftWebTop;
                Shape subShape = GetRectangularHole(x1, y1, x2, y2);
                shapes.Add(subShape);
            }
            if (Math.Round(HeightRightWebTop + HeightRightWebBottom, 6) < Math.Round(h - T_top, 6))
            {
                //right web
                double x1 = minY + c_left + B_top - T_w;
                double y1 = minZ + T_bottom + HeightRightWebBottom;
                double x2 = minY + c_left + B_top;
                double y2 = maxZ - T_top - HeightRightWebTop;
                Shape subShape = GetRectangularHole(x1, y1, x2, y2);
                shapes.Add(subShape);
            }
            // Outstand flanges are limited by their own width, c_left or c_right, and not by the
            // clear width between the webs.
            if (Math.Round(WidthBottomLeftFlangeLeft + WidthBottomLeftFlangeRight, 6) < Math.Round(c_left, 6))
            {
                //bottom left flange
                double x1 = minY + WidthBottomLeftFlangeLeft;
                // The bottom flange holes run through the full bottom flange thickness, from minZ
                // to minZ + T_bottom.
                double y1 = minZ;
                double x2 = minY + c_left - WidthBottomLeftFlangeRight;
                double y2 = minZ + T_bottom;
                Shape subShape = GetRectangularHole(x1, y1, x2, y2);
                shapes.Add(subShape);
            }
            if (Math.Round(WidthBottomMiddleFlangeLeft + WidthBottomMiddleFlangeRight, 6) < Math.Round(B_top - 2 * T_w, 6))
            {
                //hole in the bottom flange in the middle
                double x1 = minY + c_left + T_w + WidthBottomMiddleFlangeLeft;
                double y1 = minZ;
                double x2 = maxY - c_right - T_w - WidthBottomMiddleFlangeRight;
                double y2 = minZ + T_bottom;
                Shape subShape = GetRectangularHole(x1, y1, x2, y2);
                shapes.Add(subShape);
            }
            if (Math.Round(WidthBottomRightFlangeLeft + WidthBottomRightFlangeRight, 6) < Math.Round(c_right, 6))
            {
                //bottom right flange
                double x1 = maxY - c_right + WidthBottomRightFlangeLeft;
                double y1 = minZ;
                // Measured back from the right edge maxY, so the right effective strip lies at the
                // flange's free end.
                double x2 = maxY - WidthBottomRightFlangeRight;
                double y2 = minZ + T_bottom;
                Shape subShape = GetRectangularHole(x1, y1, x2, y2);
                shapes.Add(subShape);
            }

            //add holes to shape from list
            shape.SubShapes.AddRange(shapes);
            // Recentring after the holes are added puts the origin at the centroid of the reduced
            // area, not of the gross section.
            shape.MoveCenterToCentroid();

            //check area
            if (shape.A() > BaseSection.A * 1.001)
            {
                // A 0.1% tolerance lets small numerical differences pass. A larger excess means
                // the holes and base outline disagree, so an exception is thrown instead of
                // returning the shape.
                throw new Exception("Area of the effective section is greater than the area of the gross section");
            }

            return shape;
        }

        /// <summary>
        /// Returns one point per base stress point in the same order, so the indices used in
        /// GetSubPanels keep referring to the same locations.
        /// </summary>
        protected override List<StressPoint> GetStressPoints()
        {
            // shift the stress points of the base section
            List<StressPoint> stressPoints = [];
            foreach (StressPoint sp in BaseSection.StressPoints)
            {
                // Y is offset by eNz and Z by eNy. The base point's own t, Omega, It, IOmega, Sy,
                // Sz, SOmega and calculator are kept, but A, Iy and Iz are taken from this section
                // instead of the point.
                stressPoints.Add(new StressPoint(sp.Y + eNz, sp.Z + eNy, sp.t, sp.Omega, A, Iy, Iz, sp.It, sp.IOmega, sp.Sy, sp.Sz, sp.SOmega, sp.TauMxTCalculator));
            }
            return stressPoints;
        }

        /// <summary>
        /// Reads StressPoints indices up to 17, so at least eighteen points must exist. The list
        /// order matches the SubPanels indices used by the constructor.
        /// </summary>
        protected override List<ISubPanel> GetSubPanels()
        {
            // Create the 6 sub panels
            ISubPanel TopFlange = new InternalPart(HSQHSection.TopFlangeThickness, StressPoints[0], StressPoints[2]);
            ISubPanel LeftWeb = new InternalPart(HSQHSection.WebThickness, StressPoints[3], StressPoints[7]);
            ISubPanel RightWeb = new InternalPart(HSQHSection.WebThickness, StressPoints[4], StressPoints[8]);
            // The bottom left flange passes point 10 before point 9, while the bottom right flange
            // passes its points in ascending order (16 then 17).
            ISubPanel BottomLeftFlange = new OutstandFlange(HSQHSection.BottomFlangeThickness, StressPoints[10], StressPoints[9]);
            ISubPanel BottomMiddleFlange = new InternalPart(HSQHSection.BottomFlangeThickness, StressPoints[12], StressPoints[14]);
            ISubPanel BottomRightFlange = new OutstandFlange(HSQHSection.BottomFlangeThickness, StressPoints[16], StressPoints[17]);

            return [TopFlange, LeftWeb, RightWeb, BottomLeftFlange, BottomMiddleFlange, BottomRightFlange];
        }

        /// <summary>
        /// Unlike GetShape, this reports invalid lengths by returning false rather than throwing.
        /// Values are rounded to 10 decimals before comparing.
        /// </summary>
        protected override bool GeometryIsValid()
        {
            //check validity of base class
            if (!BaseSection.IsGeometryValid)
            {
                // An invalid base section makes the effective section invalid before its own
                // lengths are checked.
                return false;
            }

            //check validity of additional parameters
            if (Math.Round(WidthTopFlangeLeft, 10) < 0 ||
                Math.Round(WidthTopFlangeRight, 10) < 0 ||
                Math.Round(HeightLeftWebTop, 10) < 0 ||
                Math.Round(HeightLeftWebBottom, 10) < 0 ||
                Math.Round(HeightRightWebTop, 10) < 0 ||
                Math.Round(HeightRightWebBottom, 10) < 0 ||
                Math.Round(WidthBottomLeftFlangeLeft, 10) < 0 ||
                Math.Round(WidthBottomLeftFlangeRight, 10) < 0 ||
                Math.Round(WidthBottomMiddleFlangeLeft, 10) < 0 ||
                Math.Round(WidthBottomMiddleFlangeRight, 10) < 0 ||
                Math.Round(WidthBottomRightFlangeLeft, 10) < 0 ||
                Math.Round(WidthBottomRightFlangeRight, 10) < 0)
            {
                return false;
            }

            // leftWebWidth holds the clear width between the webs (TopFlangeWidth − 2 ×
            // WebThickness) and limits both the top flange and bottom middle flange. leftWebHeight
            // limits both webs.
            double leftWebWidth = Math.Round(HSQHSection.TopFlangeWidth - HSQHSection.WebThickness * 2, 10);
            double leftWebHeight = Math.Round(HSQHSection.Height - HSQHSection.TopFlangeThickness, 10);
            double BottomLeftFlangeLength = Math.Round(HSQHSection.BottomLeftFlangeWidth, 10);
            double BottomRightFlangeLength = Math.Round(HSQHSection.BottomRightFlangeWidth, 10);

            // No panel's two effective lengths may exceed its size. For example, top flange
            // lengths of 50 and 45 against a clear width of 90 give 95 > 90 and return false.
            if (Math.Round(WidthTopFlangeLeft + WidthTopFlangeRight, 10) > Math.Round(leftWebWidth, 10) ||
                Math.Round(HeightLeftWebTop + HeightLeftWebBottom, 10) > Math.Round(leftWebHeight, 10) ||
                Math.Round(HeightRightWebTop + HeightRightWebBottom, 10) > Math.Round(leftWebHeight, 10) ||
                Math.Round(WidthBottomLeftFlangeLeft + WidthBottomLeftFlangeRight, 10) > Math.Round(BottomLeftFlangeLength, 10) ||
                Math.Round(WidthBottomMiddleFlangeLeft + WidthBottomMiddleFlangeRight, 10) > Math.Round(leftWebWidth, 10) ||
                Math.Round(WidthBottomRightFlangeLeft + WidthBottomRightFlangeRight, 10) > Math.Round(BottomRightFlangeLength, 10))
            {
                return false;
            }

            return true;
        }
    }
}

/*
 * Builds the effective (reduced) cross-section of an HSQ profile from effective lengths given for
 * each of its six plate panels. The constructor matches the gross section's panels by index to
 * effective panels and stores two lengths per panel, one from each end. If a panel has no matching
 * effective panel, each stored length is half the panel length c. GetShape then cuts rectangular
 * holes out of a freshly built gross shape wherever the two lengths do not cover the panel, and
 * recentres the result on its centroid. Stress points and subpanels are rebuilt from the base
 * section's stress points, and GeometryIsValid checks the stored lengths against the panel limits.
 */
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections
{
    public class EffectiveHSQSection : EffectiveSection
    {
        /// <summary>
        /// Gross panels are read by fixed index (0 top flange, 1 left web, 2 right web, 3 bottom
        /// left outstand, 4 bottom middle flange, 5 bottom right outstand). Every given effective
        /// panel must refer to one of them, or an exception is thrown. An empty list passes the
        /// check, and then every panel gets its full length.
        /// </summary>
        public EffectiveHSQSection(HSQSection section, List<IEffectiveSubPanel> effectiveSubPanels) : base(section)
        {
            if (!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
            {
                throw new Exception("Subpanels are not on the section");
            }

            // The `as` cast gives null when the matched panel is not an EffectiveInternalPart, so
            // a panel of the wrong type falls back to full length just like a missing one.
            EffectiveInternalPart? topFlange = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) as EffectiveInternalPart;
            if (topFlange != null)
            {
                WidthTopFlangeLeft = topFlange.a1;
                WidthTopFlangeRight = topFlange.a2;
            }
            else
            {
                // Fallback example: with c = 180 each side gets 90, the sum 180 equals the
                // available width, and GetShape cuts no hole in this flange.
                WidthTopFlangeLeft = ((InternalPart)section.SubPanels[0]).c / 2.0;
                WidthTopFlangeRight = ((InternalPart)section.SubPanels[0]).c / 2.0;
            }

            EffectiveInternalPart? leftWeb = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) as EffectiveInternalPart;
            if (leftWeb != null)
            {
                HeightLeftWebTop = leftWeb.a1;
                HeightLeftWebBottom = leftWeb.a2;
            }
            else
            {
                HeightLeftWebTop = ((InternalPart)section.SubPanels[1]).c / 2.0;
                HeightLeftWebBottom = ((InternalPart)section.SubPanels[1]).c / 2.0;
            }

            EffectiveInternalPart? rightWeb = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[2]) as EffectiveInternalPart;
            if (rightWeb != null)
            {
                HeightRightWebTop = rightWeb.a1;
                HeightRightWebBottom = rightWeb.a2;
            }
            else
            {
                HeightRightWebTop = ((InternalPart)section.SubPanels[2]).c / 2.0;
                HeightRightWebBottom = ((InternalPart)section.SubPanels[2]).c / 2.0;
            }
            
            // For both bottom outstands a1 is stored on the side next to the web and a2 on the
            // free edge, so left and right are swapped between the two outstands.
            EffectiveOutstandFlange? leftOutstand = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[3]) as EffectiveOutstandFlange;
            if (leftOutstand != null)
            {
                WidthBottomLeftFlangeRight = leftOutstand.a1;
                WidthBottomLeftFlangeLeft = leftOutstand.a2;
            }
            else
            {
                WidthBottomLeftFlangeRight = ((OutstandFlange)section.SubPanels[3]).c / 2.0;
                WidthBottomLeftFlangeLeft = ((OutstandFlange)section.SubPanels[3]).c / 2.0;
            }

            EffectiveInternalPart? middleFlange = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[4]) as EffectiveInternalPart;
            if (middleFlange != null)
            {
                WidthBottomMiddleFlangeRight = middleFlange.a2;
                WidthBottomMiddleFlangeLeft = middleFlange.a1;
            }
            else
            {
                WidthBottomMiddleFlangeRight = ((InternalPart)section.SubPanels[4]).c / 2.0;
                WidthBottomMiddleFlangeLeft = ((InternalPart)section.SubPanels[4]).c / 2.0;
            }


            EffectiveOutstandFlange? rightOutstand = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[5]) as EffectiveOutstandFlange;
            if (rightOutstand != null)
            {
                WidthBottomRightFlangeLeft = rightOutstand.a1;
                WidthBottomRightFlangeRight = rightOutstand.a2;
            }
            else
            {
                WidthBottomRightFlangeLeft = ((OutstandFlange)section.SubPanels[5]).c / 2.0;
                WidthBottomRightFlangeRight = ((OutstandFlange)section.SubPanels[5]).c / 2.0;
            }
        }

        #region Properties
        /// <summary>
        /// Typed view of BaseSection. Every geometry read in GetShape and GetSubPanels goes through
        /// it, and it throws if the base section is not an HSQSection.
        /// </summary>
        public HSQSection HSQSection
        {
            get
            {
                if (BaseSection is HSQSection hsqSection)
                {
                    return hsqSection;
                }
                else throw new Exception("Invalid base section");
            }
        }
        /// <summary>
        /// The twelve lengths below are measured inward from each end of their panel. Where a pair
        /// sums to less than the panel's available length, the gap between them becomes a hole.
        /// </summary>
        public double WidthTopFlangeLeft { get;}
        public double WidthTopFlangeRight { get;}
        public double HeightLeftWebTop { get;}
        public double HeightLeftWebBottom { get;}
        public double HeightRightWebTop { get;}
        public double HeightRightWebBottom { get;}
        public double WidthBottomLeftFlangeLeft { get;}
        public double WidthBottomLeftFlangeRight { get;}
        public double WidthBottomMiddleFlangeLeft { get;}
        public double WidthBottomMiddleFlangeRight { get;}
        public double WidthBottomRightFlangeLeft { get;}
        public double WidthBottomRightFlangeRight { get; }
        #endregion

        protected override Shape GetShape()
        {
            #region Convert to local variables
            double H = HSQSection.Height;
            double B1 = HSQSection.TopFlangeWidth;
            double B2 = HSQSection.BottomFlangeWidth;
            double T = HSQSection.TopFlangeThickness;
            double T1 = HSQSection.BottomFlangeThickness;
            double t = HSQSection.WebThickness;
            #endregion

            #region Checks
            // These checks run each time the shape is built. NaN is tested separately because a
            // NaN value never compares as less than 0.
            if (WidthTopFlangeRight < 0 || double.IsNaN(WidthTopFlangeRight)) throw new ArgumentException($"{WidthTopFlangeRight} is not a valid input for {nameof(WidthTopFlangeRight)}", nameof(WidthTopFlangeRight));
            if (WidthTopFlangeLeft < 0 || double.IsNaN(WidthTopFlangeLeft)) throw new ArgumentException($"{WidthTopFlangeLeft} is not a valid input for {nameof(WidthTopFlangeLeft)}", nameof(WidthTopFlangeLeft));
            if (HeightLeftWebTop < 0 || double.IsNaN(HeightLeftWebTop)) throw new ArgumentException($"{HeightLeftWebTop} is not a valid input for {nameof(HeightLeftWebTop)}", nameof(HeightLeftWebTop));
            if (HeightLeftWebBottom < 0 || double.IsNaN(HeightLeftWebBottom)) throw new ArgumentException($"{HeightLeftWebBottom} is not a valid input for {nameof(HeightLeftWebBottom)}", nameof(HeightLeftWebBottom));
            if (HeightRightWebTop < 0 || double.IsNaN(HeightRightWebTop)) throw new ArgumentException($"{HeightRightWebTop} is not a valid input for {nameof(HeightRightWebTop)}", nameof(HeightRightWebTop));
            if (HeightRightWebBottom < 0 || double.IsNaN(HeightRightWebBottom)) throw new ArgumentException($"{HeightRightWebBottom} is not a valid input for {nameof(HeightRightWebBottom)}", nameof(HeightRightWebBottom));
            if (WidthBottomLeftFlangeLeft < 0 || double.IsNaN(WidthBottomLeftFlangeLeft)) throw new ArgumentException($"{WidthBottomLeftFlangeLeft} is not a valid input for {nameof(WidthBottomLeftFlangeLeft)}", nameof(WidthBottomLeftFlangeLeft));
            if (WidthBottomLeftFlangeRight < 0 || double.IsNaN(WidthBottomLeftFlangeRight)) throw new ArgumentException($"{WidthBottomLeftFlangeRight} is not a valid input for {nameof(WidthBottomLeftFlangeRight)}", nameof(WidthBottomLeftFlangeRight));
            if (WidthBottomMiddleFlangeLeft < 0 || double.IsNaN(WidthBottomMiddleFlangeLeft)) throw new ArgumentException($"{WidthBottomMiddleFlangeLeft} is not a valid input for {nameof(WidthBottomMiddleFlangeLeft)}", nameof(WidthBottomMiddleFlangeLeft));
            if (WidthBottomMiddleFlangeRight < 0 || double.IsNaN(WidthBottomMiddleFlangeRight)) throw new ArgumentException($"{WidthBottomMiddleFlangeRight} is not a valid input for {nameof(WidthBottomMiddleFlangeRight)}", nameof(WidthBottomMiddleFlangeRight));
            if (WidthBottomRightFlangeLeft < 0 || double.IsNaN(WidthBottomRightFlangeLeft)) throw new ArgumentException($"{WidthBottomRightFlangeLeft} is not a valid input for {nameof(WidthBottomRightFlangeLeft)}", nameof(WidthBottomRightFlangeLeft));
            if (WidthBottomRightFlangeRight < 0 || double.IsNaN(WidthBottomRightFlangeRight)) throw new ArgumentException($"{WidthBottomRightFlangeRight} is not a valid input for {nameof(WidthBottomRightFlangeRight)}", nameof(WidthBottomRightFlangeRight));
            #endregion

            // A new gross shape is built with an empty name, so the holes below are added to this
            // copy and not to the base section's own shape.
            Shape shape = new HSQSection(H, B1, B2, T, T1, t, "").Shape;

            // The bounding box fixes the reference lines: (MinY + MaxY) / 2 is the vertical centre
            // line, and the webs sit at plus or minus B1 / 2 from it.
            double MaxZ = shape.MaxZ();
            double MinZ = shape.MinZ();
            double MaxY = shape.MaxY();
            double MinY = shape.MinY();

            List<Shape> holes = new List<Shape>();
            //top flange
            if (Math.Round(WidthTopFlangeRight + WidthTopFlangeLeft, 6) < Math.Round(B1 - 2 * t, 6))
            {
                // Top flange hole between the webs. Example: B1 = 200, t = 10, left = right = 60
                // on a centre line at 0 gives Y from -100 + 10 + 60 = -30 to 100 - 10 - 60 = 30.
                // That is 60 wide, matching 180 - 120.
                holes.Add(GetRectangularHole((MinY + MaxY) / 2.0 - B1 / 2.0 + t + WidthTopFlangeLeft, MaxZ - T, (MinY + MaxY) / 2.0 + B1 / 2.0 - t - WidthTopFlangeRight, MaxZ));
            }
            //left web
            if (Math.Round(HeightLeftWebTop + HeightLeftWebBottom, 6) < Math.Round(H - T, 6))
            {
                // The left web hole spans the web thickness at the left edge of the top flange
                // width. It runs from MinZ + T1 + the bottom length up to MaxZ - T - the top
                // length.
                holes.Add(GetRectangularHole((MinY + MaxY) / 2.0 - B1 / 2.0, MinZ + T1 + HeightLeftWebBottom, (MinY + MaxY) / 2.0 - B1 / 2.0 + t, MaxZ - T - HeightLeftWebTop));
            }
            //right web
            if (Math.Round(HeightRightWebTop + HeightRightWebBottom, 6) < Math.Round(H - T, 6))
            {
                // The right web hole mirrors the left one at the right edge of the top flange
                // width.
                holes.Add(GetRectangularHole((MinY + MaxY) / 2.0 + B1 / 2.0 - t, MinZ + T1 + HeightRightWebBottom, (MinY + MaxY) / 2.0 + B1 / 2.0, MaxZ - T - HeightRightWebTop));
            }
            //bottom left flange
            if (Math.Round(WidthBottomLeftFlangeLeft + WidthBottomLeftFlangeRight, 6) < Math.Round((B2 - B1) / 2.0, 6))
            {
                // The bottom left outstand runs from MinY to the outer face of the left web, a
                // span of (B2 - B1) / 2. Its left length is taken from MinY, and its right length
                // is taken back from the web.
                holes.Add(GetRectangularHole(MinY + WidthBottomLeftFlangeLeft, MinZ, (MinY + MaxY) / 2.0 - B1 / 2.0 - WidthBottomLeftFlangeRight, MinZ + T1));
            }
            //bottom middle flange
            if (Math.Round(WidthBottomMiddleFlangeLeft + WidthBottomMiddleFlangeRight, 6) < Math.Round(B1 - 2 * t, 6))
            {
                // The bottom middle flange hole lies between the inner web faces, the same span B1
                // - 2t as the top flange, and through the full bottom flange thickness T1.
                holes.Add(GetRectangularHole((MinY + MaxY) / 2.0 - B1 / 2.0 + t + WidthBottomMiddleFlangeLeft, MinZ, (MinY + MaxY) / 2.0 + B1 / 2.0 - t - WidthBottomMiddleFlangeRight, MinZ + T1));
            }
            //bottom right flange
            if (Math.Round(WidthBottomRightFlangeLeft + WidthBottomRightFlangeRight, 6) < Math.Round((B2 - B1) / 2.0, 6))
            {
                // The bottom right outstand runs from the outer face of the right web to MaxY,
                // with its right length taken back from MaxY.
                holes.Add(GetRectangularHole((MinY + MaxY) / 2.0 + B1 / 2.0 + WidthBottomRightFlangeLeft, MinZ, MaxY - WidthBottomRightFlangeRight, MinZ + T1));
            }

            // Holes are added as subshapes of the gross shape. The centroid shift comes afterwards
            // so that it reflects the reduced area.
            shape.SubShapes.AddRange(holes);
            shape.MoveCenterToCentroid();

            // A 0.1 % tolerance allows for rounding between the effective and gross area
            // calculations. Anything larger means the lengths or holes are inconsistent.
            if (shape.A() > BaseSection.A * 1.001)
            {
                throw new Exception("Area of the effective section is greater than the area of the gross section");
            }
            return shape;
        }
        protected override List<StressPoint> GetStressPoints()
        {
            List<StressPoint> stressPoints = new List<StressPoint>();
            foreach (StressPoint stressPoint in BaseSection.StressPoints)
            {
                // Positions are the base section's points shifted by eNz in Y and eNy in Z. A, Iy
                // and Iz come from this effective section, while It, IOmega, the S values and the
                // torsion calculator are kept from the base point.
                stressPoints.Add(new StressPoint(stressPoint.Y + eNz, stressPoint.Z + eNy, stressPoint.t, stressPoint.Omega,
                    A, Iy, Iz,
                    stressPoint.It, stressPoint.IOmega, 
                    stressPoint.Sy, stressPoint.Sz, stressPoint.SOmega, 
                    stressPoint.TauMxTCalculator));
            }
            return stressPoints;
        }
        protected override List<ISubPanel> GetSubPanels()
        {
            // Panel order and stress-point indices follow the same top flange, webs, bottom
            // outstands and middle sequence that the constructor reads by index. The outstands
            // list the web-side point second on the left and first on the right.
            ISubPanel TopFlange = new InternalPart(HSQSection.TopFlangeThickness, StressPoints[0], StressPoints[2]);
            ISubPanel LeftWeb = new InternalPart(HSQSection.WebThickness, StressPoints[3], StressPoints[7]);
            ISubPanel RightWeb = new InternalPart(HSQSection.WebThickness, StressPoints[4], StressPoints[8]);
            ISubPanel LeftBottomFlange = new OutstandFlange(HSQSection.BottomFlangeThickness, StressPoints[10], StressPoints[9]);
            ISubPanel MiddleBottomFlange = new InternalPart(HSQSection.BottomFlangeThickness, StressPoints[12], StressPoints[14]);
            ISubPanel RightBottomFlange = new OutstandFlange(HSQSection.BottomFlangeThickness, StressPoints[16], StressPoints[17]);

            return new List<ISubPanel>() {TopFlange, LeftWeb, RightWeb, LeftBottomFlange, MiddleBottomFlange, RightBottomFlange};
        }

        protected override bool GeometryIsValid()
        {
            // An invalid gross section makes the effective one invalid too, whatever the lengths
            // are.
            if (!BaseSection.IsGeometryValid) return false;

            // Rounding to 10 decimals lets tiny floating-point noise through: -1e-12 rounds to 0
            // and is not treated as negative.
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
                return false;

            // These are the available lengths per panel: between the inner web faces, the web
            // height below the top flange, and each bottom outstand.
            double limitW_WebToWeb = Math.Round(HSQSection.TopFlangeWidth - HSQSection.WebThickness * 2.0, 10);
            double limitH_Web = Math.Round(HSQSection.Height - HSQSection.TopFlangeThickness, 10);
            double limitW_BOutstand = Math.Round((HSQSection.BottomFlangeWidth - HSQSection.TopFlangeWidth) / 2.0, 10);

            // A pair longer than its panel would place the hole edges past each other. This is
            // reported as invalid geometry rather than thrown.
            if (Math.Round(WidthTopFlangeLeft + WidthTopFlangeRight, 10) > Math.Round(limitW_WebToWeb, 10) ||
                Math.Round(HeightLeftWebTop + HeightLeftWebBottom, 10) > Math.Round(limitH_Web, 10) ||
                Math.Round(HeightRightWebTop + HeightRightWebBottom, 10) > Math.Round(limitH_Web, 10) ||
                Math.Round(WidthBottomLeftFlangeLeft + WidthBottomLeftFlangeRight, 10) > Math.Round(limitW_BOutstand, 10) ||
                Math.Round(WidthBottomMiddleFlangeLeft + WidthBottomMiddleFlangeRight, 10) > Math.Round(limitW_WebToWeb, 10) ||
                Math.Round(WidthBottomRightFlangeLeft + WidthBottomRightFlangeRight, 10) > Math.Round(limitW_BOutstand, 10))
                return false;

            return true;
        }
    }
}

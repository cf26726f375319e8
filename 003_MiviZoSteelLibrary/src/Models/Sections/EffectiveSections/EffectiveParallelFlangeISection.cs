using MathNet.Numerics;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections
{
    public class EffectiveParallelFlangeISection : EffectiveSection
    {
        /// <summary>
        /// Uses as, so this is null rather than an exception when BaseSection is some other section
        /// type.
        /// </summary>
        public ParallelFlangeISection ParallelFlangeISection => BaseSection as ParallelFlangeISection;

        /// <summary>
        /// Width kept at the outer tip of the top-left outstand; GetShape starts that flange's hole
        /// this far in from minY.
        /// </summary>
        public double bLeft_LeftTopFlange { get; }

        /// <summary>
        /// Width kept on the web side of the top-left outstand, measured outward from the point r1
        /// + tw/2 left of the centre line.
        /// </summary>
        public double bRight_LeftTopFlange { get; }

        /// <summary>
        /// The right outstands mirror the left ones: bLeft is measured from the root at r1 + tw/2
        /// right of the centre line, and bRight inward from maxY.
        /// </summary>
        public double bLeft_RightTopFlange { get; }

        public double bRight_RightTopFlange { get; }

        /// <summary>
        /// The bottom outstands use the same measuring as the top ones; only the hole's height
        /// range differs, minZ to minZ + tf.
        /// </summary>
        public double bLeft_LeftBottomFlange { get; }

        public double bRight_LeftBottomFlange { get; }

        public double bLeft_RightBottomFlange { get; }

        public double bRight_RightBottomFlange { get; }

        /// <summary>
        /// The web widths are measured from the ends of its clear length, tf + r1 inside maxZ for
        /// bTop_web and inside minZ for bBottom_web.
        /// </summary>
        public double bTop_web { get; }

        public double bBottom_web { get; }

        /// <summary>
        /// section.SubPanels is indexed as top-left, top-right, bottom-left and bottom-right
        /// outstand at 0 to 3, and the web at 4; an empty effectiveSubPanels list gives a fully
        /// effective section.
        /// </summary>
        public EffectiveParallelFlangeISection(ParallelFlangeISection section, System.Collections.Generic.List<IEffectiveSubPanel> effectiveSubPanels) : base(section)
        {
            // Construction fails if any entry belongs to a different section; an empty list
            // passes, because TrueForAll is true when there are no items.
            if (effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)) == false)
            {
                throw new Exception("Subpanels are not on the section");
            }

            //Left Top Flange
            EffectiveOutstandFlange effectiveLeftTopFlange = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) as EffectiveOutstandFlange;
            // Find returns null when there is no match, and as gives null for an entry of another
            // type, so both cases take the fully effective branch.
            if (effectiveLeftTopFlange != null)
            {
                // For left outstands a2 becomes the width at the tip (minY side) and a1 the width
                // next to the web; the right outstands take them the other way round.
                bLeft_LeftTopFlange = effectiveLeftTopFlange.a2;
                bRight_LeftTopFlange = effectiveLeftTopFlange.a1;
            }
            else
            {
                // The two halves add up to c, for example 40 + 40 for c = 80, so the part is
                // treated as fully effective when its hole condition is checked.
                bLeft_LeftTopFlange = (section.SubPanels[0] as OutstandFlange).c / 2;
                bRight_LeftTopFlange = (section.SubPanels[0] as OutstandFlange).c / 2;
            }

            //Right Top Flange
            EffectiveOutstandFlange effectiveRightTopFlange = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) as EffectiveOutstandFlange;
            if (effectiveRightTopFlange != null)
            {
                // a1 goes to the side facing the web and a2 to the tip at maxY.
                bLeft_RightTopFlange = effectiveRightTopFlange.a1;
                bRight_RightTopFlange = effectiveRightTopFlange.a2;
            }
            else
            {
                bLeft_RightTopFlange = (section.SubPanels[1] as OutstandFlange).c / 2;
                bRight_RightTopFlange = (section.SubPanels[1] as OutstandFlange).c / 2;
            }

            //Left Bottom Flange
            EffectiveOutstandFlange effectiveLeftBottomFlange = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[2]) as EffectiveOutstandFlange;
            if (effectiveLeftBottomFlange != null)
            {
                // Same a2/a1 mapping as the top-left outstand.
                bLeft_LeftBottomFlange = effectiveLeftBottomFlange.a2;
                bRight_LeftBottomFlange = effectiveLeftBottomFlange.a1;
            }
            else
            {
                bLeft_LeftBottomFlange = (section.SubPanels[2] as OutstandFlange).c / 2;
                bRight_LeftBottomFlange = (section.SubPanels[2] as OutstandFlange).c / 2;
            }

            //Right Bottom Flange
            EffectiveOutstandFlange effectiveRightBottomFlange = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[3]) as EffectiveOutstandFlange;
            if (effectiveRightBottomFlange != null)
            {
                // Same a1/a2 mapping as the top-right outstand.
                bLeft_RightBottomFlange = effectiveRightBottomFlange.a1;
                bRight_RightBottomFlange = effectiveRightBottomFlange.a2;
            }
            else
            {
                bLeft_RightBottomFlange = (section.SubPanels[3] as OutstandFlange).c / 2;
                bRight_RightBottomFlange = (section.SubPanels[3] as OutstandFlange).c / 2;
            }

            //Webs
            EffectiveInternalPart effectiveWebs = effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[4]) as EffectiveInternalPart;
            if (effectiveWebs != null)
            {
                // a2 is kept below the top flange and a1 above the bottom flange.
                bTop_web = effectiveWebs.a2;
                bBottom_web = effectiveWebs.a1;
            }
            else
            {
                // Halving c makes the web widths sum to c, so the web is treated as fully
                // effective.
                bTop_web = (section.SubPanels[4] as InternalPart).c / 2;
                bBottom_web = (section.SubPanels[4] as InternalPart).c / 2;
            }
        }

        protected override Shape GetShape()
        {
            double b = ParallelFlangeISection.b;
            double tw = ParallelFlangeISection.tw;
            double tf = ParallelFlangeISection.tf;
            double r1 = ParallelFlangeISection.r1;
            double r2 = ParallelFlangeISection.r2;
            double h = ParallelFlangeISection.h;

            // Rejects negative or NaN widths before any geometry is built; either would put a hole
            // edge outside its part or make the coordinates NaN.
            if (bLeft_LeftTopFlange < 0 || Double.IsNaN(bLeft_LeftTopFlange))
            {
                throw new ArgumentException($"{bLeft_LeftTopFlange} is not a valid input for {nameof(bLeft_LeftTopFlange)}", nameof(bLeft_LeftTopFlange));
            }
            if (bRight_LeftTopFlange < 0 || Double.IsNaN(bRight_LeftTopFlange))
            {
                throw new ArgumentException($"{bRight_LeftTopFlange} is not a valid input for {nameof(bRight_LeftTopFlange)}", nameof(bRight_LeftTopFlange));
            }
            if (bLeft_RightTopFlange < 0 || Double.IsNaN(bLeft_RightTopFlange))
            {
                throw new ArgumentException($"{bLeft_RightTopFlange} is not a valid input for {nameof(bLeft_RightTopFlange)}", nameof(bLeft_RightTopFlange));
            }
            if (bRight_RightTopFlange < 0 || Double.IsNaN(bRight_RightTopFlange))
            {
                throw new ArgumentException($"{bRight_RightTopFlange} is not a valid input for {nameof(bRight_RightTopFlange)}", nameof(bRight_RightTopFlange));
            }
            if (bLeft_LeftBottomFlange < 0 || Double.IsNaN(bLeft_LeftBottomFlange))
            {
                throw new ArgumentException($"{bLeft_LeftBottomFlange} is not a valid input for {nameof(bLeft_LeftBottomFlange)}", nameof(bLeft_LeftBottomFlange));
            }
            if (bRight_LeftBottomFlange < 0 || Double.IsNaN(bRight_LeftBottomFlange))
            {
                throw new ArgumentException($"{bRight_LeftBottomFlange} is not a valid input for {nameof(bRight_LeftBottomFlange)}", nameof(bRight_LeftBottomFlange));
            }
            if (bLeft_RightBottomFlange < 0 || Double.IsNaN(bLeft_RightBottomFlange))
            {
                throw new ArgumentException($"{bLeft_RightBottomFlange} is not a valid input for {nameof(bLeft_RightBottomFlange)}", nameof(bLeft_RightBottomFlange));
            }
            if (bRight_RightBottomFlange < 0 || Double.IsNaN(bRight_RightBottomFlange))
            {
                throw new ArgumentException($"{bRight_RightBottomFlange} is not a valid input for {nameof(bRight_RightBottomFlange)}", nameof(bRight_RightBottomFlange));
            }
            if (bTop_web < 0 || Double.IsNaN(bTop_web))
            {
                throw new ArgumentException($"{bTop_web} is not a valid input for {nameof(bTop_web)}", nameof(bTop_web));
            }
            if (bBottom_web < 0 || Double.IsNaN(bBottom_web))
            {
                throw new ArgumentException($"{bBottom_web} is not a valid input for {nameof(bBottom_web)}", nameof(bBottom_web));
            }

            // The holes go into the shape of a newly built section object with an empty name, not
            // into BaseSection's shape.
            Shape shape = new ParallelFlangeISection(h, b, tw, tf, r1, r2, "").Shape;

            // Holes are placed relative to these bounds and to the centre line (minY + maxY) / 2.
            double maxZ = shape.MaxZ();
            double minZ = shape.MinZ();
            double maxY = shape.MaxY();
            double minY = shape.MinY();

            System.Collections.Generic.List<Shape> subShapes = new System.Collections.Generic.List<Shape>();
            // The clear length of an outstand is b/2 - tw/2 - r1. Rounding to 6 decimals keeps
            // rounding noise from cutting a sliver hole. Example: b = 200, tw = 10, r1 = 15 gives
            // 80; widths 20 and 30 leave a hole 30 wide, from minY + 20 to minY + 50.
            if (Math.Round(bRight_LeftTopFlange + bLeft_LeftTopFlange, 6) < Math.Round(b / 2 - tw / 2 - r1, 6))
            {
                double left = minY + bLeft_LeftTopFlange;
                // Here top holds the lower z edge and bottom the upper one; every hole in this
                // method passes them to GetRectangularHole in that order.
                double top = maxZ - tf;
                double right = (minY + maxY) / 2 - r1 - tw / 2 - bRight_LeftTopFlange;
                double bottom = maxZ;
                Shape effectiveLeftTopFlange = GetRectangularHole(left, top, right, bottom);
                subShapes.Add(effectiveLeftTopFlange);
            }

            if (Math.Round(bRight_RightTopFlange + bLeft_RightTopFlange, 6) < Math.Round(b / 2 - tw / 2 - r1, 6))
            {
                // The hole starts bLeft past the right root, at r1 + tw/2 from the centre line,
                // and ends bRight short of maxY.
                double left = (minY + maxY) / 2 + r1 + tw / 2 + bLeft_RightTopFlange;
                double top = maxZ - tf;
                double right = maxY - bRight_RightTopFlange;
                double bottom = maxZ;
                Shape effectiveRightTopFlange = GetRectangularHole(left, top, right, bottom);
                subShapes.Add(effectiveRightTopFlange);
            }

            if (Math.Round(bRight_LeftBottomFlange + bLeft_LeftBottomFlange, 6) < Math.Round(b / 2 - tw / 2 - r1, 6))
            {
                double left = minY + bLeft_LeftBottomFlange;
                // Bottom-flange holes span the lowest tf of the shape.
                double top = minZ;
                double right = (minY + maxY) / 2 - r1 - tw / 2 - bRight_LeftBottomFlange;
                double bottom = minZ + tf;
                Shape effectiveLeftBottomFlange = GetRectangularHole(left, top, right, bottom);
                subShapes.Add(effectiveLeftBottomFlange);
            }

            if (Math.Round(bRight_RightBottomFlange + bLeft_RightBottomFlange, 6) < Math.Round(b / 2 - tw / 2 - r1, 6))
            {
                double left = (minY + maxY) / 2 + r1 + tw / 2 + bLeft_RightBottomFlange;
                double top = minZ;
                double right = maxY - bRight_RightBottomFlange;
                double bottom = minZ + tf;
                Shape effectiveRightBottomFlange = GetRectangularHole(left, top, right, bottom);
                subShapes.Add(effectiveRightBottomFlange);
            }

            // The clear web length is h - 2*tf - 2*r1. Example: h = 300, tf = 15, r1 = 15 gives
            // 240; widths of 60 above and 60 below leave a hole 120 high, from minZ + 90 to maxZ -
            // 90.
            if (Math.Round(bTop_web + bBottom_web, 6) < Math.Round(h - 2 * r1 - 2 * tf, 6))
            {
                double left = (minY + maxY) / 2 - tw / 2;
                double top = minZ + tf + r1 + bBottom_web;
                double right = (minY + maxY) / 2 + tw / 2;
                double bottom = maxZ - tf - r1 - bTop_web;
                Shape effectiveWebs = GetRectangularHole(left, top, right, bottom);
                subShapes.Add(effectiveWebs);
            }

            // The centroid move comes after the holes are attached, so the origin lands on the
            // centroid of the reduced section and not of the gross one.
            shape.SubShapes.AddRange(subShapes);
            shape.MoveCenterToCentroid();

            // A result more than 0.1 % above the gross area BaseSection.A is treated as an error.
            if (shape.A() > BaseSection.A * 1.001)
            {
                throw new Exception("Area of the effective section is greater than the area of the gross section");
            }

            return shape;
        }

        /// <summary>
        /// Copies each base stress point with Y offset by eNz and Z by eNy. Each copy gets this
        /// section's A, Iy and Iz, but keeps the base point's thickness, sectorial and torsional
        /// values.
        /// </summary>
        protected override System.Collections.Generic.List<StressPoint> GetStressPoints()
        {
            System.Collections.Generic.List<StressPoint> stressPoints = new System.Collections.Generic.List<StressPoint>();

            foreach (var item in BaseSection.StressPoints)
            {
                stressPoints.Add(new StressPoint(item.Y + eNz, item.Z + eNy, item.t, item.Omega, A, Iy, Iz, item.It, item.IOmega, item.Sy, item.Sz, item.SOmega, item.TauMxTCalculator));
            }

            return stressPoints;
        }

        /// <summary>
        /// Rebuilds the five plates from pairs of stress points: flange outstands with thickness tf
        /// and the web with tw. Indices up to 11 are read, so the list needs at least twelve
        /// entries.
        /// </summary>
        protected override System.Collections.Generic.List<ISubPanel> GetSubPanels()
        {
            ISubPanel stressPoint1 = new OutstandFlange(ParallelFlangeISection.tf, StressPoints[1], StressPoints[0])
            {
            };

            ISubPanel stressPoint3 = new OutstandFlange(ParallelFlangeISection.tf, StressPoints[3], StressPoints[4])
            {
            };

            ISubPanel stressPoint5 = new InternalPart(ParallelFlangeISection.tw, StressPoints[11], StressPoints[10])
            {
            };

            ISubPanel stressPoint7 = new OutstandFlange(ParallelFlangeISection.tf, StressPoints[6], StressPoints[5])
            {
            };

            ISubPanel stressPoint9 = new OutstandFlange(ParallelFlangeISection.tf, StressPoints[8], StressPoints[9])
            {
            };

            // Returned in the constructor's index order, so the web (stressPoint5) moves to
            // position 4 after the four outstands.
            return new System.Collections.Generic.List<ISubPanel>()
            {
                stressPoint1,   //Top left
                stressPoint3,   //Top right
                stressPoint7,   //Bottom left
                stressPoint9,   //Bottom right
                stressPoint5    //Web
            };
        }

        /// <summary>
        /// Valid only if the base section is valid, no width is negative after rounding to 10
        /// decimals, and each part's two widths together stay within its limit.
        /// </summary>
        protected override bool GeometryIsValid()
        {
            if (BaseSection.IsGeometryValid == false)
            {
                return false;
            }

            if (Math.Round(bLeft_LeftTopFlange, 10) < 0 ||
                Math.Round(bRight_LeftTopFlange, 10) < 0 ||
                Math.Round(bLeft_RightTopFlange, 10) < 0 ||
                Math.Round(bRight_RightTopFlange, 10) < 0 ||
                Math.Round(bLeft_LeftBottomFlange, 10) < 0 ||
                Math.Round(bRight_LeftBottomFlange, 10) < 0 ||
                Math.Round(bLeft_RightBottomFlange, 10) < 0 ||
                Math.Round(bRight_RightBottomFlange, 10) < 0 ||
                Math.Round(bBottom_web, 10) < 0 ||
                Math.Round(bTop_web, 10) < 0)
            {
                return false;
            }

            // The flange limit here is b - tw/2 - r1; the web limit equals the clear web length
            // that GetShape compares against.
            double maxWidthFlange = Math.Round(ParallelFlangeISection.b - ParallelFlangeISection.tw / 2 - ParallelFlangeISection.r1, 10);
            double maxHeightWeb = Math.Round(ParallelFlangeISection.h - ParallelFlangeISection.tf * 2 - 2 * ParallelFlangeISection.r1, 10);
            if (Math.Round(bLeft_LeftTopFlange + bRight_LeftTopFlange, 10) > maxWidthFlange ||
                Math.Round(bLeft_RightTopFlange + bRight_RightTopFlange, 10) > maxWidthFlange ||
                Math.Round(bLeft_LeftBottomFlange + bRight_LeftBottomFlange, 10) > maxWidthFlange ||
                Math.Round(bLeft_RightBottomFlange + bRight_RightBottomFlange, 10) > maxWidthFlange ||
                Math.Round(bBottom_web + bTop_web, 10) > maxHeightWeb)
            {
                return false;
            }

            return true;
        }
    }
}

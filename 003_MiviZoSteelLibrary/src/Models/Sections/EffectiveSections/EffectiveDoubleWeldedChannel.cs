/*
 * Builds the effective cross-section of a pair of welded channels from the effective widths of
 * their webs and flanges. The constructor turns the supplied effective sub-panels into six kept
 * widths, using half of a panel's c wherever no effective panel is given. GetShape then cuts a
 * rectangular hole for each uneffective strip into a freshly built gross shape of the right-hand
 * channel and mirrors each hole onto the left channel. Stress points and sub-panels are rebuilt
 * against the effective properties, and GeometryIsValid limits the widths to the clear plate
 * lengths.
 */
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System.Collections.Generic;


namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections
{
    public class EffectiveDoubleWeldedChannel : EffectiveDoubleSection
    {
        /// <summary>
        /// Only sub-panels 0 to 2 of the base section are read. Index 0 must be an InternalPart and
        /// indexes 1 and 2 must be OutstandFlanges, because the fallback branches cast them with as
        /// and then read c.
        /// </summary>
        public EffectiveDoubleWeldedChannel(DoubleWeldedChannel section, List<IEffectiveSubPanel> effectiveSubPanels) : base(section)
        {

            #region Check subpanels are on the section

            // Every supplied effective sub-panel must wrap a panel already in section.SubPanels.
            // An empty list passes this check and leaves every width at its fallback.
            if (!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
            {
                throw new System.Exception("Subpanels are not on the section");
            }


            #endregion
            Spacing = section.Spacing;
            // With an effective web, a1 becomes the width kept at the bottom and a2 the width kept
            // at the top. Otherwise c is split evenly, so c = 180 gives 90 above and 90 below.
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) is EffectiveInternalPart internalPart)
            {
                bTop_web = internalPart.a2;
                bBottom_web = internalPart.a1;
            }
            else
            {
                bTop_web = (section.SubPanels[0] as InternalPart).c / 2;
                bBottom_web = (section.SubPanels[0] as InternalPart).c / 2;
            }

            // For a flange, a1 is the width kept on the left, next to the right-hand channel's
            // web, and a2 is the width kept toward the free edge.
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) is EffectiveOutstandFlange outstandFlange1)
            {
                bLeft_TopFlange = outstandFlange1.a1;
                bRight_TopFlange = outstandFlange1.a2;
            }
            else
            {
                bLeft_TopFlange = (section.SubPanels[1] as OutstandFlange).c / 2;
                bRight_TopFlange = (section.SubPanels[1] as OutstandFlange).c / 2;
            }


            // The bottom flange, sub-panel 2, follows the same left/right rule.
            if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[2]) is EffectiveOutstandFlange outstandFlange2)
            {
                bLeft_BottomFlange = outstandFlange2.a1;
                bRight_BottomFlange = outstandFlange2.a2;
            }
            else
            {
                bLeft_BottomFlange = (section.SubPanels[2] as OutstandFlange).c / 2;
                bRight_BottomFlange = (section.SubPanels[2] as OutstandFlange).c / 2;
            }
        }



        /// <summary>
        /// Throws unless BaseSection is a DoubleWeldedChannel. Every geometry method below reads
        /// its dimensions through this property.
        /// </summary>
        public DoubleWeldedChannel DoubleWeldedChannel
        {
            get
            {
                if (BaseSection is DoubleWeldedChannel maybeDoubleWeldedChannel)
                {
                    return maybeDoubleWeldedChannel;
                }
                else
                {
                    throw new System.Exception("Invalid base section");
                }
            }
        }

        public double bLeft_TopFlange { get;}
        public double bRight_TopFlange { get; }
        public double bLeft_BottomFlange { get; }
        public double bRight_BottomFlange { get; }
        public double bTop_web { get; }
        public double bBottom_web { get; }

        protected override Shape GetShape() {

			
            double b = DoubleWeldedChannel.b;
            double tw = DoubleWeldedChannel.tw;
            double tf = DoubleWeldedChannel.tf;
            double h = DoubleWeldedChannel.h;


            #region Validation

            // The NaN test is needed because NaN < 0 is false, so the comparison alone would let
            // NaN through.
            if (bLeft_TopFlange < 0 || double.IsNaN(bLeft_TopFlange))
            {
                throw new System.ArgumentException($"{bLeft_TopFlange} is not a valid input for {nameof(bLeft_TopFlange)}", nameof(bLeft_TopFlange));

            }

            if (bRight_TopFlange < 0 || double.IsNaN(bRight_TopFlange))
            {
                throw new System.ArgumentException($"{bRight_TopFlange} is not a valid input for {nameof(bRight_TopFlange)}", nameof(bRight_TopFlange));

            }

            if (bLeft_BottomFlange < 0 || double.IsNaN(bLeft_BottomFlange))
            {
                throw new System.ArgumentException($"{bLeft_BottomFlange} is not a valid input for {nameof(bLeft_BottomFlange)}", nameof(bLeft_BottomFlange));

            }

            if (bRight_BottomFlange < 0 || double.IsNaN(bRight_BottomFlange))
            {
                throw new System.ArgumentException($"{bRight_BottomFlange} is not a valid input for {nameof(bRight_BottomFlange)}", nameof(bRight_BottomFlange));

            }

            if (bTop_web < 0 || double.IsNaN(bTop_web))
            {
                throw new System.ArgumentException($"{bTop_web} is not a valid input for {nameof(bTop_web)}", nameof(bTop_web));

            }

            if (bBottom_web < 0 || double.IsNaN(bBottom_web))
            {
                throw new System.ArgumentException($"{bBottom_web} is not a valid input for {nameof(bBottom_web)}", nameof(bBottom_web));

            }

            #endregion

            // Builds a new gross channel with the same dimensions and an empty name. The
            // SubShapes.AddRange call below then edits this instance's shape rather than
            // BaseSection's.
            DoubleWeldedChannel gross = new(h, b, tw, tf, Spacing, "");

            var shape = gross.Shape;

            double z_max = shape.MaxZ();
            double z_min = shape.MinZ();
            double y_max = shape.MaxY();
            double y_min = shape.MinY();
            // Half the spacing is the Y of the inner face of the right-hand web, which spans from
            // clearWidth to clearWidth + tw.
            double clearWidth = Spacing / 2;

            List<Shape> subShapes = new();



            // A hole is cut only when the kept widths leave a gap in the b - tw outstand. Rounding
            // to 6 places stops a fully effective flange from producing a sliver. For example, b =
            // 100, tw = 10, bLeft = 30 and bRight = 40 give a hole from clearWidth + 40 to y_max -
            // 40, which is 20 wide if y_max = clearWidth + b.
            if (System.Math.Round(bRight_TopFlange + bLeft_TopFlange, 6) < System.Math.Round(b - tw, 6))
            {
                //Right
                Shape hole1 = GetRectangularHole(clearWidth + tw + bLeft_TopFlange, z_max - tf, y_max - bRight_TopFlange, z_max);
                // The hole is built on the right-hand channel and mirrored about the Z axis, so
                // both channels lose the same strip.
                subShapes.Add(hole1);
                //Left
                subShapes.Add(hole1.Copy().MirrorShapeAroundZAxis());
            }


            // The bottom flange uses the same test, with the hole filling the tf band that starts
            // at z_min.
            if (System.Math.Round(bRight_BottomFlange + bLeft_BottomFlange, 6) < System.Math.Round(b - tw, 6))
            {
                //Right
                Shape hole1 = GetRectangularHole(clearWidth + tw + bLeft_BottomFlange, z_min, y_max - bRight_BottomFlange, z_min + tf);
                subShapes.Add(hole1);
                //Left
                subShapes.Add(hole1.Copy().MirrorShapeAroundZAxis());
            }


            // The web hole spans the full thickness tw. It runs from bBottom_web above the bottom
            // flange to bTop_web below the top flange, within a clear depth of h - 2tf.
            if (System.Math.Round(bTop_web + bBottom_web, 6) < System.Math.Round(h - tf * 2, 6))
            {
                //Right
                Shape hole1 = GetRectangularHole(clearWidth, z_min + tf + bBottom_web, clearWidth + tw, z_max - tf - bTop_web);
                subShapes.Add(hole1);
                //Left
                subShapes.Add(hole1.Copy().MirrorShapeAroundZAxis());
            }


            var returnShape = shape;
            // The holes are attached as sub-shapes of the gross outline, and the shape is then
            // re-centred on its centroid, which moves once strips are removed.
            returnShape.SubShapes.AddRange(subShapes);
            returnShape.MoveCenterToCentroid();

            // The effective area may exceed the gross area by at most 0.1 %, a margin for
            // rounding.
            if (returnShape.A() > BaseSection.A * 1.001)
            {
                throw new System.Exception("Area of the effective section is greater than the area of the gross section");
            }
            return returnShape;
        }

        /// <summary>
        /// Copies each base stress point, offsetting Y by eNz and Z by eNy and substituting the
        /// effective A, Iy and Iz. The remaining per-point values are carried over unchanged.
        /// </summary>
        protected override List<StressPoint> GetStressPoints() {
            List<StressPoint> stressPoints = new();

            foreach (var stressPoint in BaseSection.StressPoints)
            {
                stressPoints.Add(new(stressPoint.Y + eNz, stressPoint.Z + eNy, stressPoint.t, stressPoint.Omega, A, Iy, Iz, stressPoint.It, stressPoint.IOmega, stressPoint.Sy, stressPoint.Sz, stressPoint.SOmega, stressPoint.TauMxTCalculator));
            }

            return stressPoints;
        }

        protected override List<ISubPanel> GetSubPanels()
        {
            // Indexes refer to the base stress-point numbering, which GetStressPoints keeps. The
            // webs run between points 9–8 and 20–19, and the flanges between 2–0, 5–7, 13–11 and
            // 16–18. The first three entries keep the InternalPart, OutstandFlange, OutstandFlange
            // order the constructor expects.
            InternalPart internal1 = new InternalPart(DoubleWeldedChannel.tw, StressPoints[9], StressPoints[8]);

            OutstandFlange outstandFlange1 = new OutstandFlange(DoubleWeldedChannel.tf, StressPoints[2], StressPoints[0]);
            OutstandFlange outstandFlange2 = new OutstandFlange(DoubleWeldedChannel.tf, StressPoints[5], StressPoints[7]);

            InternalPart internal2 = new InternalPart(DoubleWeldedChannel.tw, StressPoints[20], StressPoints[19]);


            OutstandFlange outstandFlange3 = new OutstandFlange(DoubleWeldedChannel.tf, StressPoints[13], StressPoints[11]);
            OutstandFlange outstandFlange4 = new OutstandFlange(DoubleWeldedChannel.tf, StressPoints[16], StressPoints[18]);


            return new List<ISubPanel> { internal1, outstandFlange1, outstandFlange2, internal2, outstandFlange3, outstandFlange4 };
        }

        protected override bool GeometryIsValid()
        {
            if (!BaseSection.IsGeometryValid)
            {
                return false;
            }
            // Rounding to 10 places makes noise such as -1e-12 round to zero, so it passes the
            // sign test.
            if (System.Math.Round(bLeft_TopFlange, 10) < 0 || System.Math.Round(bRight_TopFlange, 10) < 0 || System.Math.Round(bLeft_BottomFlange, 10) < 0 || System.Math.Round(bRight_BottomFlange, 10) < 0 || System.Math.Round(bBottom_web, 10) < 0 || System.Math.Round(bTop_web, 10) < 0)
            {
                return false;
            }


            double maxClearVertical = System.Math.Round(DoubleWeldedChannel.b - DoubleWeldedChannel.tw, 10);
            double maxClearHorizontal = System.Math.Round(DoubleWeldedChannel.h - DoubleWeldedChannel.tf * 2, 10);
            // Each pair of widths may fill but not exceed its clear length: b - tw for each flange
            // and h - 2tf for the web. A sum equal to the clear length means the plate is fully
            // effective, so no hole is cut.
            if (System.Math.Round(bLeft_TopFlange + bRight_TopFlange, 10) > maxClearVertical || System.Math.Round(bLeft_BottomFlange + bRight_BottomFlange, 10) > maxClearVertical || System.Math.Round(bBottom_web + bTop_web, 10) > maxClearHorizontal)
            {
                return false;
            }

            return true;
        }
    }
}

/*
 * Builds the effective cross-section of two back-to-back parallel-flange channels set Spacing
 * apart. The constructor turns the effective widths of the web and flanges into six retained
 * widths. GetShape cuts a rectangular hole in each web or flange whose retained widths don't cover
 * its flat part, mirrors each hole onto the other channel, and re-centres the shape on its
 * centroid. Stress points are the gross section's points moved by eNz and eNy and given the
 * effective A, Iy and Iz. GetSubPanels then reads its six panels from those points by fixed index,
 * and GeometryIsValid checks the same width limits that the hole tests use.
 */
using System;
using System.Collections.Generic;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections;

public class EffectiveDoubleHotRolledParallelFlangeChannel : EffectiveDoubleSection
{
    public EffectiveDoubleHotRolledParallelFlangeChannel(DoubleHotRolledParallelFlangeChannel section, List<IEffectiveSubPanel> effectiveSubPanels)
        : base(section)
    {
        // Every effective subpanel must reference a subpanel of this section. An empty list passes
        // the check and leaves every part at c/2 on each side.
        if (!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
        {
            throw new Exception("Subpanels are not on the section");
        }

        Spacing = section.Spacing;

        // Only the first three base subpanels are read: the web and two flanges. Their widths
        // serve both channels through the mirrored holes. A part with no matching effective entry
        // gets c/2 on each side, so its two retained widths add up to its c.
        if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) is EffectiveInternalPart css)
        {
            // a2 goes to the top of the web and a1 to the bottom.
            bTop_web = css.a2;
            bBottom_web = css.a1;
        }
        else
        {
            bTop_web = ((InternalPart)section.SubPanels[0]).c / 2d;
            bBottom_web = ((InternalPart)section.SubPanels[0]).c / 2d;
        }
        if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) is EffectiveOutstandFlange css2)
        {
            bLeft_TopFlange = css2.a1;
            bRight_TopFlange = css2.a2;
        }
        else
        {
            bLeft_TopFlange = ((OutstandFlange)section.SubPanels[1]).c / 2d;
            bRight_TopFlange = ((OutstandFlange)section.SubPanels[1]).c / 2d;
        }
        if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[2]) is EffectiveOutstandFlange css3)
        {
            bLeft_BottomFlange = css3.a1;
            bRight_BottomFlange = css3.a2;
        }
        else
        {
            bLeft_BottomFlange = ((OutstandFlange)section.SubPanels[2]).c / 2d;
            bRight_BottomFlange = ((OutstandFlange)section.SubPanels[2]).c / 2d;
        }
    }

    /// <summary>
    /// Typed view of BaseSection; it throws if the base is not this channel type.
    /// </summary>
    public DoubleHotRolledParallelFlangeChannel DoubleHotRolledParallelFlangeChannel =>
        BaseSection as DoubleHotRolledParallelFlangeChannel is { } css ? css : throw new Exception("Invalid base section");

    public double bLeft_TopFlange { get; }

    public double bRight_TopFlange { get; }

    public double bLeft_BottomFlange { get; }

    public double bRight_BottomFlange { get; }

    public double bTop_web { get; }

    public double bBottom_web { get; }

    protected override Shape GetShape()
    {
        double css0 = DoubleHotRolledParallelFlangeChannel.b;
        double css1 = DoubleHotRolledParallelFlangeChannel.tw;
        double css2 = DoubleHotRolledParallelFlangeChannel.tf;
        double css3 = DoubleHotRolledParallelFlangeChannel.r1;
        double css4 = DoubleHotRolledParallelFlangeChannel.r2;
        double css5 = DoubleHotRolledParallelFlangeChannel.h;
        // Negative or NaN widths are rejected with an ArgumentException before any hole corner is
        // computed from them.
        if (bLeft_TopFlange < 0 || double.IsNaN(bLeft_TopFlange))
        {
            throw new ArgumentException($"{bLeft_TopFlange} is not a valid input for {nameof(bLeft_TopFlange)}", nameof(bLeft_TopFlange));
        }
        if (bRight_TopFlange < 0 || double.IsNaN(bRight_TopFlange))
        {
            throw new ArgumentException($"{bRight_TopFlange} is not a valid input for {nameof(bRight_TopFlange)}", nameof(bRight_TopFlange));
        }
        if (bLeft_BottomFlange < 0 || double.IsNaN(bLeft_BottomFlange))
        {
            throw new ArgumentException($"{bLeft_BottomFlange} is not a valid input for {nameof(bLeft_BottomFlange)}", nameof(bLeft_BottomFlange));
        }
        if (bRight_BottomFlange < 0 || double.IsNaN(bRight_BottomFlange))
        {
            throw new ArgumentException($"{bRight_BottomFlange} is not a valid input for {nameof(bRight_BottomFlange)}", nameof(bRight_BottomFlange));
        }
        if (bTop_web < 0 || double.IsNaN(bTop_web))
        {
            throw new ArgumentException($"{bTop_web} is not a valid input for {nameof(bTop_web)}", nameof(bTop_web));
        }
        if (bBottom_web < 0 || double.IsNaN(bBottom_web))
        {
            throw new ArgumentException($"{bBottom_web} is not a valid input for {nameof(bBottom_web)}", nameof(bBottom_web));
        }
        // The gross shape is rebuilt from the base dimensions with an empty name, so the holes go
        // onto this new section's shape and not onto BaseSection's.
        Shape shape = new DoubleHotRolledParallelFlangeChannel(css5, css0, css1, css2, css3, css4, Spacing, "").Shape;
        double css6 = shape.MaxZ();
        double css7 = shape.MinZ();
        double css8 = shape.MaxY();
        double css9 = shape.MinY();
        // Half the spacing is the y of the inner web face of the channel on the positive side.
        // Every hole is placed on that side and then mirrored about the z axis for the other
        // channel.
        double css10 = Spacing / 2d;
        List<Shape> shapes = new List<Shape>();
        // A flange hole is cut only when the retained widths leave part of the flat flange, b - tw
        // - r1, uncovered. Rounding to 6 decimals keeps a sum equal to the limit up to float noise
        // from cutting a sliver. Example: b=100, tw=6 and r1=10 give 84; bLeft=30 and bRight=40
        // sum to 70 < 84, so the hole runs from Spacing/2+46 to maxY-40, which is 14 wide when
        // maxY is Spacing/2+100.
        if (Math.Round(bRight_TopFlange + bLeft_TopFlange, 6) < Math.Round(css0 - css1 - css3, 6))
        {
            double css11 = css10 + css3 + css1 + bLeft_TopFlange;
            // The top flange hole spans the full flange thickness, from maxZ - tf up to maxZ.
            double css12 = css6 - css2;
            double css13 = css8 - bRight_TopFlange;
            double css14 = css6;
            Shape css15 = GetRectangularHole(css11, css12, css13, css14);
            shapes.Add(css15);
            shapes.Add(css15.Copy().MirrorShapeAroundZAxis());
        }
        if (Math.Round(bRight_BottomFlange + bLeft_BottomFlange, 6) < Math.Round(css0 - css1 - css3, 6))
        {
            double css16 = css10 + css3 + css1 + bLeft_BottomFlange;
            // The bottom flange hole spans minZ to minZ + tf. Its y limits follow the same rule as
            // the top flange.
            double css17 = css7;
            double css18 = css8 - bRight_BottomFlange;
            double css19 = css7 + css2;
            Shape css20 = GetRectangularHole(css16, css17, css18, css19);
            shapes.Add(css20);
            shapes.Add(css20.Copy().MirrorShapeAroundZAxis());
        }
        // The web's flat length is h less two flange thicknesses and two root radii. The hole
        // spans the web thickness tw and runs from bBottom_web above the lower root to bTop_web
        // below the upper root.
        if (Math.Round(bTop_web + bBottom_web, 6) < Math.Round(css5 - (css3 * 2d) - (css2 * 2d), 6))
        {
            double css21 = css10;
            double css22 = css7 + css2 + css3 + bBottom_web;
            double css23 = css10 + css1;
            double css24 = css6 - css2 - css3 - bTop_web;
            Shape css25 = GetRectangularHole(css21, css22, css23, css24);
            shapes.Add(css25);
            shapes.Add(css25.Copy().MirrorShapeAroundZAxis());
        }
        shape.SubShapes.AddRange(shapes);
        // The shape is re-centred on the effective centroid after the holes are added. The area
        // check then allows 0.1% over the gross area and throws beyond that.
        shape.MoveCenterToCentroid();
        if (shape.A() > BaseSection.A * 1.001)
        {
            throw new Exception("Area of the effective section is greater than the area of the gross section");
        }
        return shape;
    }

    /// <summary>
    /// Points keep the gross section's order and its per-point thickness, warping and first-moment
    /// values but take the effective A, Iy and Iz. Y is shifted by eNz and Z by eNy.
    /// </summary>
    protected override List<StressPoint> GetStressPoints()
    {
        List<StressPoint> result = new List<StressPoint>();
        foreach (StressPoint base_stressPoint in BaseSection.StressPoints)
        {
            result.Add(new StressPoint(base_stressPoint.Y + eNz, base_stressPoint.Z + eNy,
                base_stressPoint.t, base_stressPoint.Omega, A,
                Iy, Iz, base_stressPoint.It, base_stressPoint.IOmega,
                base_stressPoint.Sy, base_stressPoint.Sz, base_stressPoint.SOmega, base_stressPoint.TauMxTCalculator));
        }
        return result;
    }

    /// <summary>
    /// Panels are picked by fixed stress point indices, so they depend on the base point order and
    /// need at least 21 points. They come in two groups of one web followed by two flanges.
    /// </summary>
    protected override List<ISubPanel> GetSubPanels()
    {
        InternalPart css =
            new InternalPart(DoubleHotRolledParallelFlangeChannel.tw, StressPoints[9], StressPoints[8]);

        OutstandFlange css0 =
            new OutstandFlange(DoubleHotRolledParallelFlangeChannel.tf, StressPoints[2], StressPoints[0]);

        OutstandFlange css1 =
            new OutstandFlange(DoubleHotRolledParallelFlangeChannel.tf, StressPoints[5], StressPoints[7]);

        InternalPart css2 =
            new InternalPart(DoubleHotRolledParallelFlangeChannel.tw, StressPoints[20], StressPoints[19]);

        OutstandFlange css3 =
            new OutstandFlange(DoubleHotRolledParallelFlangeChannel.tf, StressPoints[13], StressPoints[11]);

        OutstandFlange css4 =
            new OutstandFlange(DoubleHotRolledParallelFlangeChannel.tf, StressPoints[16], StressPoints[18]);
        return new List<ISubPanel> { css, css0, css1, css2, css3, css4 };
    }

    /// <summary>
    /// Unlike GetShape, which throws, this returns false for a width below zero after rounding to
    /// 10 decimals. It also returns false for a width sum above the flat lengths that the hole
    /// tests use.
    /// </summary>
    protected override bool GeometryIsValid()
    {
        if (!BaseSection.IsGeometryValid)
        {
            return false;
        }

        if (Math.Round(bLeft_TopFlange, 10) < 0 ||
            Math.Round(bRight_TopFlange, 10) < 0 ||
            Math.Round(bLeft_BottomFlange, 10) < 0 ||
            Math.Round(bRight_BottomFlange, 10) < 0 ||
            Math.Round(bBottom_web, 10) < 0 ||
            Math.Round(bTop_web, 10) < 0)
        {
            return false;
        }

        double css = Math.Round(DoubleHotRolledParallelFlangeChannel.b - DoubleHotRolledParallelFlangeChannel.tw - DoubleHotRolledParallelFlangeChannel.r1, 10);
        double css2 = Math.Round(DoubleHotRolledParallelFlangeChannel.h - (DoubleHotRolledParallelFlangeChannel.tf * 2d) - (2d * DoubleHotRolledParallelFlangeChannel.r1), 10);
        if (Math.Round(bLeft_TopFlange + bRight_TopFlange, 10) > css ||
            Math.Round(bLeft_BottomFlange + bRight_BottomFlange, 10) > css ||
            Math.Round(bBottom_web + bTop_web, 10) > css2)
        {
            return false;
        }
        return true;
    }
}

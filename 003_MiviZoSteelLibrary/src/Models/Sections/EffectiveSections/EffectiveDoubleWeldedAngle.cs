/*
 * Builds the effective cross-section of two welded angles set Spacing apart. The constructor turns
 * the effective widths of the first vertical and horizontal legs into four retained widths.
 * GetShape cuts a rectangular hole in each leg whose retained widths don't cover its flat length,
 * mirrors it about the z axis, and re-centres the shape on its centroid. Stress points come from
 * the gross section, moved by eNz and eNy and given the effective A, Iy and Iz. GetSubPanels
 * copies the base section's six panels, and GeometryIsValid checks the same limits as the hole
 * tests.
 */
using System;
using System.Collections.Generic;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections;

public class EffectiveDoubleWeldedAngle : EffectiveDoubleSection
{
    public EffectiveDoubleWeldedAngle(DoubleWeldedAngle section, List<IEffectiveSubPanel> effectiveSubPanels)
        : base(section)
    {
        // Every effective subpanel must belong to the section. An empty list passes and leaves
        // each leg at c/2 on each side.
        if (!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
        {
            throw new Exception("Subpanels are not on the section");
        }

        Spacing = section.Spacing;

        // SubPanels[0] is read as the vertical leg, with a2 at the top and a1 at the bottom.
        // SubPanels[1] is read as the horizontal leg, with a2 on the right and a1 on the left. A
        // leg with no matching entry gets c/2 on each side.
        if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) is EffectiveOutstandFlange css)
        {
            bVertical_Top = css.a2;
            bVertical_Bottom = css.a1;
        }
        else
        {
            bVertical_Top = ((OutstandFlange)section.SubPanels[0]).c / 2d;
            bVertical_Bottom = ((OutstandFlange)section.SubPanels[0]).c / 2d;
        }
        if (effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) is EffectiveOutstandFlange css2)
        {
            bHoizontal_Right = css2.a2;
            bHoizontal_Left = css2.a1;
        }
        else
        {
            bHoizontal_Right = ((OutstandFlange)section.SubPanels[1]).c / 2d;
            bHoizontal_Left = ((OutstandFlange)section.SubPanels[1]).c / 2d;
        }
    }

    /// <summary>
    /// Typed view of BaseSection; it throws if the base is not a DoubleWeldedAngle.
    /// </summary>
    public DoubleWeldedAngle DoubleWeldedAngle =>
        BaseSection as DoubleWeldedAngle is { } css ? css : throw new Exception("Invalid base section");

    public double bVertical_Top { get; }

    public double bVertical_Bottom { get; }

    public double bHoizontal_Right { get; }

    public double bHoizontal_Left { get; }

    protected override Shape GetShape()
    {
        double css0 = DoubleWeldedAngle.VerticalFlangeThickness;
        double css1 = DoubleWeldedAngle.HoizontalFlangeThickness;
        double css2 = DoubleWeldedAngle.Width;
        double css3 = DoubleWeldedAngle.Depth;
        // Negative or NaN widths are rejected with an ArgumentException before any hole corner is
        // computed.
        if (bVertical_Top < 0 || double.IsNaN(bVertical_Top))
        {
            throw new ArgumentException($"{bVertical_Top} is not a valid input for {nameof(bVertical_Top)}", nameof(bVertical_Top));
        }
        if (bVertical_Bottom < 0 || double.IsNaN(bVertical_Bottom))
        {
            throw new ArgumentException($"{bVertical_Bottom} is not a valid input for {nameof(bVertical_Bottom)}", nameof(bVertical_Bottom));
        }
        if (bHoizontal_Right < 0 || double.IsNaN(bHoizontal_Right))
        {
            throw new ArgumentException($"{bHoizontal_Right} is not a valid input for {nameof(bHoizontal_Right)}", nameof(bHoizontal_Right));
        }
        if (bHoizontal_Left < 0 || double.IsNaN(bHoizontal_Left))
        {
            throw new ArgumentException($"{bHoizontal_Left} is not a valid input for {nameof(bHoizontal_Left)}", nameof(bHoizontal_Left));
        }
        // The gross shape is rebuilt from Depth, Width and the two thicknesses with an empty name,
        // and the holes are added to it.
        Shape shape = new DoubleWeldedAngle(css3, css2, css0, css1, Spacing, "").Shape;
        double css4 = shape.MaxZ();
        double css5 = shape.MinZ();
        double css6 = shape.MaxY();
        double css7 = shape.MinY();
        // Spacing / 2 is the y of the vertical leg's inner face. Holes are placed on that side and
        // mirrored about the z axis for the other angle.
        double css8 = Spacing / 2d;
        List<Shape> shapes = new List<Shape>();
        // A vertical hole is cut only when the retained widths leave part of Depth less the
        // horizontal thickness uncovered. It spans the vertical thickness and runs from minZ +
        // horizontal thickness + bVertical_Bottom up to maxZ - bVertical_Top. Example: Depth 100,
        // thickness 10, top 30 and bottom 40 sum to 70 < 90, so the hole runs from minZ+50 to
        // maxZ-30, which is 20 tall when maxZ - minZ is 100.
        if (Math.Round(bVertical_Top + bVertical_Bottom, 6) < Math.Round(css3 - css1, 6))
        {
            double css9 = css8;
            double css10 = css4 - bVertical_Top;
            double css11 = css8 + css0;
            double css12 = css5 + css1 + bVertical_Bottom;
            Shape css13 = GetRectangularHole(css9, css10, css11, css12);
            shapes.Add(css13);
            shapes.Add(css13.Copy().MirrorShapeAroundZAxis());
        }
        // The horizontal hole spans the bottom leg's thickness from minZ. Along y it runs from the
        // vertical leg's outer face plus bHoizontal_Left to maxY - bHoizontal_Right. No root
        // radius enters any limit, unlike the rolled channel.
        if (Math.Round(bHoizontal_Right + bHoizontal_Left, 6) < Math.Round(css2 - css0, 6))
        {
            double css14 = css8 + css0 + bHoizontal_Left;
            double css15 = css5;
            double css16 = css6 - bHoizontal_Right;
            double css17 = css5 + css1;
            Shape css18 = GetRectangularHole(css14, css15, css16, css17);
            shapes.Add(css18);
            shapes.Add(css18.Copy().MirrorShapeAroundZAxis());
        }
        shape.SubShapes.AddRange(shapes);
        // The area may exceed the gross area by at most 0.1% after the holes are added and the
        // shape is re-centred; beyond that it throws.
        shape.MoveCenterToCentroid();
        if (shape.A() > BaseSection.A * 1.001)
        {
            throw new Exception("Area of the effective section is greater than the area of the gross section");
        }
        return shape;
    }

    /// <summary>
    /// Points keep the base order and per-point values but take the effective A, Iy and Iz. Y is
    /// shifted by eNz and Z by eNy.
    /// </summary>
    protected override List<StressPoint> GetStressPoints()
    {
        List<StressPoint> result = new List<StressPoint>();
        foreach (StressPoint base_stressPoint in BaseSection.StressPoints)
        {
            result.Add(new StressPoint(base_stressPoint.Y + eNz, base_stressPoint.Z + eNy,
                base_stressPoint.t, base_stressPoint.Omega, A,
                Iy, Iz, base_stressPoint.It, base_stressPoint.IOmega,
                base_stressPoint.Sy, base_stressPoint.Sz, base_stressPoint.SOmega,
                base_stressPoint.TauMxTCalculator));
        }
        return result;
    }

    /// <summary>
    /// These panels are rebuilt from the base section's subpanels and their stress points, not from
    /// the shifted effective ones. Indexes 0, 1, 3 and 4 must be outstand flanges and indexes 2 and
    /// 5 angle parts, or the casts throw.
    /// </summary>
    protected override List<ISubPanel> GetSubPanels()
    {
        ISubPanel css = new OutstandFlange(DoubleWeldedAngle.VerticalFlangeThickness,
            ((OutstandFlange)DoubleWeldedAngle.SubPanels[0]).StressPoint1,
            ((OutstandFlange)DoubleWeldedAngle.SubPanels[0]).StressPoint2);

        ISubPanel css2 = new OutstandFlange(DoubleWeldedAngle.HoizontalFlangeThickness,
            ((OutstandFlange)DoubleWeldedAngle.SubPanels[1]).StressPoint1,
            ((OutstandFlange)DoubleWeldedAngle.SubPanels[1]).StressPoint2);

        ISubPanel css4 = new AnglePart(((AnglePart)DoubleWeldedAngle.SubPanels[2]).h,
            ((AnglePart)DoubleWeldedAngle.SubPanels[2]).b, ((AnglePart)DoubleWeldedAngle.SubPanels[2]).t);

        ISubPanel css6 = new OutstandFlange(DoubleWeldedAngle.VerticalFlangeThickness,
            ((OutstandFlange)DoubleWeldedAngle.SubPanels[3]).StressPoint1,
            ((OutstandFlange)DoubleWeldedAngle.SubPanels[3]).StressPoint2);

        ISubPanel css8 = new OutstandFlange(DoubleWeldedAngle.HoizontalFlangeThickness,
            ((OutstandFlange)DoubleWeldedAngle.SubPanels[4]).StressPoint1,
            ((OutstandFlange)DoubleWeldedAngle.SubPanels[4]).StressPoint2);

        ISubPanel css10 = new AnglePart(((AnglePart)DoubleWeldedAngle.SubPanels[5]).h,
            ((AnglePart)DoubleWeldedAngle.SubPanels[5]).b, ((AnglePart)DoubleWeldedAngle.SubPanels[5]).t);

        return new List<ISubPanel> { css, css2, css4, css6, css8, css10 };
    }

    /// <summary>
    /// Returns false rather than throwing for any width below zero after rounding to 10 decimals.
    /// It also returns false for a leg sum above Depth less the horizontal thickness or Width less
    /// the vertical thickness.
    /// </summary>
    protected override bool GeometryIsValid()
    {
        if (!BaseSection.IsGeometryValid)
        {
            return false;
        }

        if (Math.Round(bVertical_Top, 10) < 0 ||
            Math.Round(bVertical_Bottom, 10) < 0 ||
            Math.Round(bHoizontal_Right, 10) < 0 ||
            Math.Round(bHoizontal_Left, 10) < 0)
        {
            return false;
        }

        double css = Math.Round(DoubleWeldedAngle.Depth - DoubleWeldedAngle.HoizontalFlangeThickness, 10);
        double css2 = Math.Round(DoubleWeldedAngle.Width - DoubleWeldedAngle.VerticalFlangeThickness, 10);
        if (Math.Round(bVertical_Top + bVertical_Bottom, 10) > css ||
            Math.Round(bHoizontal_Right + bHoizontal_Left, 10) > css2)
        {
            return false;
        }
        return true;
    }
}

/*
 * Models a cold formed channel whose web lies along the y = 0 edge and whose two flanges reach to
 * y = b at the top and bottom of a depth h, with all dimensions held in metres. The constructor
 * validates and stores the four dimensions. GetShape builds a closed outline of straight lines and
 * arcs and moves it onto its centroid. GetStressPoints then reads that shape's extents, its Lines
 * by index and the section properties to place eleven stress points, and GetSubPanels picks stress
 * points by their position in that list, so both orders must stay in step. Names follow the
 * pattern "U h/b/t/ri/C" in millimetres, which GetSection parses back.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using MiviZo.Steel.Library.Services;
using System;
using System.Collections.Generic;

namespace MiviZo.Steel.Library.Models.Sections;

/// <summary>
/// Represents a cold formed channel with parallel flanges and rounded corners.
/// </summary>
public class ColdFormedParallelFlangeChannel : Section
{
    /// <summary>
    /// Backing fields for the dimensions; they are written only through the private setters, which
    /// reject bad values.
    /// </summary>
    private double _h;
    private double _b;
    private double _t;
    private double _ri;

    /// <summary>
    /// Creates a new section object.
    /// </summary>
    /// <param name="h">Depth of section.</param>
    /// <param name="b">Width of the flanges.</param>
    /// <param name="t">Thickness</param>
    /// <param name="ri">Internal corner radius.</param>
    /// <param name="name">Name of section.</param>
    /// <exception cref="ArgumentOutOfRangeException">Constructor will throw exception if the geometry input is incorrect.</exception>
    public ColdFormedParallelFlangeChannel(double h = 300e-3, double b = 200e-3, double t = 10e-3, double ri = 10e-3, string name = "") : base(SectionType.ColdFormed, name)
    {
        this.h = h;
        this.b = b;
        this.t = t;
        this.ri = ri;

        // The default name rounds each millimetre value to five decimals, so the defaults give "U
        // 300/200/10/10/C", the same form GetSection accepts.
        if(String.IsNullOrEmpty(name))
            Name= $"U {Math.Round(h*1000,5)}/{Math.Round(b*1000, 5)}/{Math.Round(t*1000, 5)}/{Math.Round(ri*1000, 5)}/C";
    }

    /// <summary>
    /// Empty constructor that creates a section with default dimensions.
    /// </summary>
    public ColdFormedParallelFlangeChannel() : this(300e-3, 200e-3, 10e-3, 10e-3, "")
    {
    }



    /// <inheritdoc />
    public override double Depth => h;
    
    /// <summary>
    /// Depth of section.
    /// </summary>
    public double h 
    {
        get => _h;

        private set
        {
            // Zero, negative, NaN and positive infinity throw; this checks only the single value,
            // not how the dimensions relate to each other, which GeometryIsValid tests.
            if (value <= 0 || Double.IsNaN(value) || value >= Double.PositiveInfinity)
                throw new ArgumentOutOfRangeException();

            _h = value;
        }
    }

    /// <summary>
    /// Width of flange.
    /// </summary>
    public double b
    {
        get => _b;

        private set
        {
            if (value <= 0 || Double.IsNaN(value) || value >= Double.PositiveInfinity)
                throw new ArgumentOutOfRangeException();

            _b = value;
        }
    }


    /// <summary>
    /// Thickness of section.
    /// </summary>
    public double t
    {
        get => _t;

        private set
        {
            if (value <= 0 || Double.IsNaN(value) || value >= Double.PositiveInfinity)
                throw new ArgumentOutOfRangeException();

            _t = value;
        }
    }


    /// <summary>
    /// Radius internal.
    /// </summary>
    public double ri
    {
        get => _ri;

        private set
        {
            if (value <= 0 || Double.IsNaN(value) || value >= Double.PositiveInfinity)
                throw new ArgumentOutOfRangeException();

            _ri = value;
        }
    }


    /// <summary>
    /// Outer radius.
    /// </summary>
    public double ro => ri + t;



    /// <summary>
    /// Returns null unless the name is a "U" prefix (any case), one space, then five
    /// slash-separated fields ending in "C". The numbers are read as millimetres and divided by
    /// 1000, so "u 300/200/10/10/c" gives h = 0.3 m. double.TryParse here uses the current
    /// culture's number format, and a non-positive number parses but then throws from the
    /// constructor's setters.
    /// </summary>
    internal static ColdFormedParallelFlangeChannel? GetSection(string name)
    {
        var parts = name.Split(' ');

        if(parts.Length == 2 && parts[0].ToUpper() == "U")
        {
            parts = parts[1].Split('/');

            if(parts.Length == 5 && double.TryParse(parts[0], out double depth ) && double.TryParse(parts[1], out double width) && double.TryParse(parts[2], out double thickness) && double.TryParse(parts[3], out double radius) && parts[4].ToUpper() == "C")
            {
                return new ColdFormedParallelFlangeChannel(depth/1000, width/1000, thickness/1000, radius/1000, "");
            }
        }

        return null;
    }


    /// <inheritdoc />
    protected override Shape GetShape()
    {
        // Breakpoints before centring: y steps from the web's outer face (0) through its inner
        // face (t) and the end of the corner arc (t + ri) to the flange tips (b), and z does the
        // same from bottom to top.
        List<double> ys = new() { 0, t, t + ri, b }; 
        List<double> zs = new() { 0, t, t + ri, h - t - ri, h - t, h };

        // Twelve vertices walk around the outline: up the outer web face, over the top outer
        // corner to the tip, back along the top flange's inner face, round the inner corner and
        // down the inner web face, then out along the bottom flange to its tip and back along its
        // outer face to the start.
        List<Coordinate> getAt = new()
        {
            new(ys[0], zs[2]),
            new(ys[0], zs[3]),
            new(ys[2], zs[5]),
            new(ys[3], zs[5]),
            new(ys[3], zs[4]),
            new(ys[2], zs[4]),
            new(ys[1], zs[3]),
            new(ys[1], zs[2]),
            new(ys[2], zs[1]),
            new(ys[3], zs[1]),
            new(ys[3], zs[0]),
            new(ys[2], zs[0]),
        };

        // Outer-face corners use radius ri + t and inner-face corners use ri. GetStressPoints
        // picks segments by their index in this list, so reordering it changes which segment
        // Lines[1], [3], [5], [7], [9] and [11] return.
        Shape result = new(new()
                   {
                        new StraightLine(getAt[0], getAt[1], LineType.ExternalLeft),
                        new PositiveArc(getAt[1], getAt[2], ri+t, LineType.ExternalLeftTop),
                        new StraightLine(getAt[2], getAt[3], LineType.ExternalTop),
                        new StraightLine(getAt[3], getAt[4], LineType.ExternalRight),
                        new StraightLine(getAt[4], getAt[5], LineType.ExternalRight),
                        new PositiveArc(getAt[5], getAt[6], ri, LineType.ExternalRight),
                        new StraightLine(getAt[6], getAt[7], LineType.ExternalRight),
                        new NegativeArc(getAt[7], getAt[8], ri, LineType.ExternalRight),
                        new StraightLine(getAt[8], getAt[9], LineType.ExternalRight),
                        new StraightLine(getAt[9], getAt[10], LineType.ExternalRight),
                        new StraightLine(getAt[10], getAt[11], LineType.ExternalBottom),
                        new NegativeArc(getAt[11], getAt[0], ri+t, LineType.ExternalBottomLeft),
                   }, ShapeType.Filled);

        // After centring, y and z are measured from the centroid, which is why the stress point
        // and shear centre code works from MinY, MaxY, MinZ and MaxZ rather than from 0, b and h.
        result.MoveCenterToCentroid();

        return result;
    }

    /// <inheritdoc />
    protected override List<ISubPanel> GetSubPanels()
    {
        // These indices refer to the list returned by GetStressPoints: 0 is p1, 2 is p3, 4 is p5,
        // 6 is p7, 8 is p9 and 10 is p11, giving the top flange, the bottom flange and the web
        // between its corner points.
        ISubPanel s1 = new OutstandFlange(t, StressPoints[2], StressPoints[0]);
        ISubPanel s2 = new OutstandFlange(t, StressPoints[8], StressPoints[10]);
        ISubPanel s3 = new InternalPart(t, StressPoints[6], StressPoints[4]);

        return new() { s1, s2, s3 };
    }

    /// <inheritdoc />
    protected override List<StressPoint> GetStressPoints()
    {
        // Each stress point below pairs a location with a calculator value taken on the wall's
        // mid-thickness line and, for most points, a partial shape cut from the outline.
        SOmegaWeldedChannelCalculator sCalc = new(this);

        var minY = Shape.MinY();
        var maxY = Shape.MaxY();
        var minZ = Shape.MinZ();
        var maxZ = Shape.MaxZ();

        ITauMxTCalculator tau_mT = ITauMxTCalculator.Create(this);

        #region (1) top left tip
        var cornerTopY = maxY;
        var cornerTopZ = maxZ;

        // The calculator is queried t/2 below the top edge so the value lies on the top flange's
        // mid-thickness line.
        var s_1 = sCalc.GetSw(cornerTopY, cornerTopZ - t / 2);

        StressPoint p1 = new(cornerTopY, cornerTopZ, t, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, s_1, tau_mT);

        #endregion

        #region (2) free edge of top left flange

        var topFlangeLeftY = 0;
        var topFlangeLeftZ = maxZ;

        var t1 = new Coordinate(topFlangeLeftY, topFlangeLeftZ);
        var t2 = new Coordinate(topFlangeLeftY, topFlangeLeftZ - t);

        var s = sCalc.GetSw(topFlangeLeftY, topFlangeLeftZ - t / 2);

        // Partial shape of the top flange from the vertical through the centroid (y = 0) out to
        // the tip edge Lines[3], which before centring ran from (b, h) down to (b, h − t), closed
        // by an internal line.
        Shape t_2 = new(new()
        {
            new StraightLine(t1, Shape.Lines[3].Start, LineType.ExternalTop),
            Shape.Lines[3],
            new StraightLine(Shape.Lines[3].End, t2, LineType.ExternalBottom),
            new StraightLine(t2,t1, LineType.Internal)
        }, ShapeType.Filled);

        StressPoint p2 = new(topFlangeLeftY, topFlangeLeftZ, t: t, omega: double.NaN, a: A, iy: Iy, iz: Iz, It, iOmega: Iomega, shape: t_2, tau_mT, s);

        #endregion

        #region (3) top right tip

        var topIntersectionY = minY + ro;
        var topIntersectionZ = maxZ;

        var t3 = new Coordinate(topIntersectionY, topIntersectionZ);
        var t4 = new Coordinate(topIntersectionY, topIntersectionZ - t);
        // Same cut as above but starting at minY + ro, where the outer corner arc ends and the
        // flat part of the top flange begins.
        var s_3 = sCalc.GetSw(topIntersectionY, topIntersectionZ - t / 2);

        Shape t_3 = new(new()
        {
            new StraightLine(t3, Shape.Lines[3].Start, LineType.ExternalTop),
            Shape.Lines[3],
            new StraightLine(Shape.Lines[3].End, t4, LineType.ExternalBottom),
            new StraightLine(t4,t3, LineType.Internal)
        }, ShapeType.Filled);
        StressPoint p3 = new(topIntersectionY, topIntersectionZ, t, double.NaN, A, Iy, Iz, It, Iomega, shape: t_3, tau_mT, s_3);


        #endregion

        #region (4) centerline indentation
        // Sits half the outer radius in from both the web's outer face and the top face; it reuses
        // t_3 but queries the calculator on the top flange's mid-thickness line.
        var indentCenterlineY = minY + ro / 2;
        var indentCenterlineZ = maxZ - ro / 2;

        var s_4 = sCalc.GetSw(indentCenterlineY, maxZ - t / 2);

        StressPoint p4 = new(indentCenterlineY, indentCenterlineZ, t, double.NaN, A, Iy, Iz, It, Iomega, shape: t_3, tau_mT, s_4);

        #endregion

        #region (5) bottom  right tip
        var bottomIntersectionY = minY;
        var bottomIntersectionZ = maxZ - ro;

        var s_5 = sCalc.GetSw(bottomIntersectionY + t / 2, bottomIntersectionZ);

        // Lines[1] to Lines[5] run from the top outer arc over the tip and back through the inner
        // arc, so joining Lines[5].End to Lines[1].Start encloses the top flange with both corner
        // arcs.
        Shape t_5 = new(new()
        {
            Shape.Lines[1],
            Shape.Lines[2],
            Shape.Lines[3],
            Shape.Lines[4],
            Shape.Lines[5],
            new StraightLine(Shape.Lines[5].End, Shape.Lines[1].Start, LineType.Internal),
        }, ShapeType.Filled);

        StressPoint p5 = new(bottomIntersectionY, bottomIntersectionZ, t, double.NaN, A, Iy, Iz, It, Iomega, shape: t_5, tau_mT, s_5);
        #endregion

        #region (6) bottom right flange
        // Cut at mid-depth (the average of MinZ and MaxZ) across the web thickness, from the outer
        // face f6 to the inner face f7, so the shape adds the web's upper half to the top flange
        // lines.
        var f6 = new Coordinate(minY, (minZ + maxZ) / 2);
        var f7 = new Coordinate(minY + t, (minZ + maxZ) / 2);
        var s_6 = sCalc.GetSw(minY + t / 2, (minZ + maxZ) / 2);

        Shape t_6 = new(new()
        {
            new StraightLine(f6, Shape.Lines[1].Start, LineType.ExternalLeft),
            Shape.Lines[1],
            Shape.Lines[2],
            Shape.Lines[3],
            Shape.Lines[4],
            Shape.Lines[5],
            new StraightLine(Shape.Lines[5].End, f7, LineType.ExternalRight),
            new StraightLine(f7, f6, LineType.Internal),
        }, ShapeType.Filled);
        StressPoint p6 = new(minY, (minZ + maxZ) / 2, t, double.NaN, A, Iy, Iz, It, Iomega, shape: t_6, tau_mT, s_6);
        #endregion

        #region (7) bottom right corner
        var bottomRightY = minY;
        var bottomRightZ = minZ + ro;

        var s_7 = sCalc.GetSw(bottomRightY + t / 2, bottomRightZ);

        // Lines[7] to Lines[11] mirror the top case: bottom inner arc, inner flange face, tip,
        // outer flange face and outer arc, closed back to the start of Lines[7].
        Shape t_7 = new(new()
        {
            Shape.Lines[7],
            Shape.Lines[8],
            Shape.Lines[9],
            Shape.Lines[10],
            Shape.Lines[11],
            new StraightLine(Shape.Lines[11].End, Shape.Lines[7].Start, LineType.Internal),
        }, ShapeType.Filled);

        StressPoint p7 = new(bottomRightY, bottomRightZ, t, double.NaN, A, Iy, Iz, It, Iomega, shape: t_7, tau_mT, s_7);
        #endregion

        #region (8) bottom inside corner
        var bottomRightInsideY = minY + ro;
        double bottomRightInsideZ = minZ;

        var f9 = new Coordinate(bottomRightInsideY, bottomRightInsideZ);
        var f10 = new Coordinate(bottomRightInsideY, bottomRightInsideZ + t);
        var s_9 = sCalc.GetSw(bottomRightInsideY, bottomRightInsideZ + t / 2);

        // Partial shape of the bottom flange from minY + ro out to the tip edge Lines[9]; p8 and
        // p9 both use it.
        Shape t_9 = new(new()
        {
            new StraightLine(f10, Shape.Lines[9].Start, LineType.ExternalTop),
            Shape.Lines[9],
            new StraightLine(Shape.Lines[9].End, f9, LineType.ExternalBottom),
            new StraightLine(f9, f10, LineType.Internal),
        }, ShapeType.Filled);
        var p8_indentCenterlineY = minY + ro / 2;
        var p8_indentCenterlineZ = minZ + ro / 2;
        // indentCenterlineY and p8_indentCenterlineY both equal minY + ro / 2, so this queries
        // p8's y on the bottom flange's mid-thickness line.
        double s_8 = sCalc.GetSw(indentCenterlineY, (minZ + t / 2));

        StressPoint p8 = new(p8_indentCenterlineY, p8_indentCenterlineZ, t, double.NaN, A, Iy, Iz, It, Iomega, shape: t_9, tau_mT, s_8);

        StressPoint p9 = new(bottomRightInsideY, bottomRightInsideZ, t, double.NaN, A, Iy, Iz, It, Iomega, shape: t_9, tau_mT, s_9);


        #endregion

        #region (10) middle right corner
        var middleRightY = 0;
        var middleRightZ = minZ;

        var f11 = new Coordinate(middleRightY, middleRightZ);
        var f12 = new Coordinate(middleRightY, middleRightZ + t);
        var s_10 = sCalc.GetSw(middleRightY, middleRightZ + t / 2);

        Shape t_10 = new(new()
        {
            new StraightLine(f12, Shape.Lines[9].Start, LineType.ExternalTop),
            Shape.Lines[9],
            new StraightLine(Shape.Lines[9].End, f11, LineType.ExternalBottom),
            new StraightLine(f11, f12, LineType.Internal),
        }, ShapeType.Filled);
        StressPoint p10 = new(middleRightY, middleRightZ, t, double.NaN, A, Iy, Iz, It, Iomega, shape: t_10, tau_mT, s_10);
        #endregion

        #region (11) top left corner
        var topLeftY = maxY;
        var topLeftZ = minZ;

        var s_11 = sCalc.GetSw(topLeftY, topLeftZ + t / 2);

        StressPoint p11 = new(topLeftY, topLeftZ, t, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, s_11, tau_mT);
        #endregion 

        // GetSubPanels indexes this list, so inserting or moving a point shifts the points it
        // picks.
        return new() { p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11 };
    }

    /// <inheritdoc />
    protected override bool GeometryIsValid()
    {
        // Requires a flat web part between the two corners (h > 2t + 2ri) and a flat flange part
        // beyond the corner (b > t + ri); with the defaults, 0.3 − 0.02 − 0.02 = 0.26 and 0.2 −
        // 0.02 = 0.18 are both positive.
        if (h - (2 * t) - (2 * ri)  <= 0)
            return false;
        else if (b - (t + ri) <= 0)
            return false;
        else
            return true;
    }

    /// <inheritdoc />
    protected override Coordinate GetSharCenter()
    {
        // The flange width measured to the web's mid-line (a), the flange thickness and the
        // distance between flange mid-lines (h1) give the offset e = a²·h1²·t / (4·Iy) of the
        // shear centre from the web's mid-line.
        var a = b - t / 2;
        var b1 = t;
        var h1 = h - t;
        var e = Math.Pow(a, 2) * Math.Pow(h1, 2) * b1 / (4 * Iy);

        // The web's mid-line is at MinY + t/2, and the shear centre lies e further out on the side
        // away from the flanges; z is 0 because the outline is symmetric about the horizontal
        // centroid axis.
        var y = Shape.MinY() - e + t/2;
        var z = 0;

        return new(y, z);
    }

    /// <inheritdoc />
    protected override double GetTorsionalConstant()
    {
        // Wall length is the web flat h − 2(t + ri), two flange flats b − t − ri and two quarter
        // arcs of radius ri totalling π·ri. With the defaults, l = 0.26 + 0.36 + 0.0314 = 0.6514 m
        // and It = l·t³/3 ≈ 2.17e-7 m⁴.
        var l = h - 2 * (t + ri) + 2 * (b - t - ri) + Math.PI * ri;
        return 1.0 / 3.0 * l * Math.Pow(t, 3);
    }

    /// <inheritdoc />
    protected override double GetWarpingConstant()
    {
        // d is the distance from the centroid to the web's outer face, taken from the centred
        // shape; a and b1 are both t and h1 is the full depth h in the expression below.
        var d = -Shape.MinY();
        var b1 = t;
        var a = t;
        var h1 = h;

        var Iw = Math.Pow(h1 - a, 2) / 4.0 * (Iz - A * Math.Pow(d - b1 / 2.0, 2) * (Math.Pow(h1 - a, 2) * A / (4 * Iy) - 1));

        return Iw;
    }

    /// <inheritdoc />
    protected override double GetStrongAxisShearArea()
    {
        // Gross area less both full flange areas b·t, with t·(t + ri) added back.
        return A - 2 * b * t + (t + ri) * t;
    }

    /// <inheritdoc />
    protected override double GetWeakAxisShearArea()
    {
        // Five sixths of the two flanges' area 2·b·t; with the defaults, 5/6 · 0.004 ≈ 3.33e-3 m².
        return (5.0 / 6.0) * (2 * b * t);
    }
}

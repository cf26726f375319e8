using System;
using System.Collections.Generic;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections;

/// <summary>
/// Class that models the geometry of a welded squared hollow section
/// SHS(WLD) h x t
/// </summary>
public class WeldedSquareHollowSection : DoubleSymmetricSection, IHollowSection
{
    /// <summary>
    /// Set only through the h and t setters, which reject bad values before storing them.
    /// </summary>
    private double _h, _t;

    /// <summary>
    /// Constructor of the member
    /// A C# constructor is a special method that initializes an object of a class.
    /// It has the same name as the class and doesn’t have a return type. [From https://www.geeksforgeeks.org/c-sharp-constructors/]
    /// </summary>
    /// <param name="h">Height or depth of the section</param>
    /// <param name="t">Thickness of the wall of the hollow section</param>
    /// <param name="name">optional parameter in case the Entity needs a personalised name</param>
    public WeldedSquareHollowSection(double h = 0.200, double t = 0.010, string name = "") : base(SectionType.Welded, name)
    {
        // Each setter throws ArgumentOutOfRangeException for zero, negative, NaN or infinite
        // input. Whether h is larger than 2t is checked later, in GeometryIsValid.
        this.h = h;
        this.t = t;

        // The default name is in millimetres, rounded to 5 decimals, so h = 0.2 and t = 0.01 give
        // "SHS 200/10". This is the same form that GetSection parses.
        if (string.IsNullOrEmpty(name)) Name = $"SHS {Math.Round(h * 1000, 5)}/{Math.Round(t * 1000, 5)}";
    }

    /// <summary>
    /// Empty constructor of the member
    /// </summary>
    public WeldedSquareHollowSection() : this(0.200, 0.010) { }

    #region Methods from IHollowSection

    /// <inheritdoc/>
    public override double Depth => h;

    /// <inheritdoc/>
    public double h
    {
        get => _h;
        private set
        {
            // A negative infinity already fails value > 0, so the upper test only has to catch
            // positive infinity.
            if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity) _h = value;
            else throw new ArgumentOutOfRangeException();
        }
    }

    /// <inheritdoc/>
    public double t
    {
        get => _t;
        private set
        {
            if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity) _t = value;
            else throw new ArgumentOutOfRangeException();
        }
    }

    /// <inheritdoc/>
    public double Ap => IHollowSection.GetApRectangularHollowSection(h, t, h, t, 0, 0);

    /// <inheritdoc/>
    public double P => IHollowSection.GetPRectangularHollowSection(h, t, h, t, 0, 0);
    #endregion Methods from IHollowSection

    #region Methods from ISection
    /// <summary>
    /// Parses "SHS h/t" with both values in millimetres and returns metres. The prefix is compared
    /// case-insensitively and the numbers use the current culture. A wrong token count or a
    /// non-number gives null. Zero or negative numbers parse, but then make the constructor throw.
    /// </summary>
    internal static WeldedSquareHollowSection? GetSection(string name)
    {
        var input = name.Split(' ');

        // The split is on single spaces, so a doubled space gives three tokens and the method
        // returns null.
        if (input is [var l1, var l2]
            && l1.ToUpper() == "SHS"
            && l2.Split('/') is [var d1, var d2]
            && double.TryParse(d1, out var d)
            && double.TryParse(d2, out var t))
        {
            return new WeldedSquareHollowSection(d / 1000, t / 1000);
        }

        return null;
    }

    /// <inheritdoc/>
    protected override Shape GetShape()
    {
        // Outer faces lie at 0 and h, inner faces at t and h - t. For example, h = 0.2 and t =
        // 0.01 give 0, 0.01, 0.19, 0.2.
        var x = new List<double> { 0, t, h - t, h };
        var y = new List<double> { 0, t, h - t, h };

        // Points 0-7 lie on the outer boundary and points 8-11 are the corners of the hole.
        var coord = new List<Coordinate>
        {
            new(x[0], y[0]),//0
            new(x[0], y[1]),//1
            new(x[0], y[2]),//2
            new(x[0], y[3]),//3

            new(x[3], y[3]),//4
            new(x[3], y[2]),//5
            new(x[3], y[1]),//6
            new(x[3], y[0]),//7

            new(x[1], y[1]),//8
            new(x[1], y[2]),//9
            new(x[2], y[2]),//10
            new(x[2], y[1]),//11
        };

        // The bottom and top walls span the full width. The left and right walls span only between
        // them, so no corner is counted twice. Lines without a LineType are cuts between walls or
        // faces of the hole.
        var lines = new List<List<Line>>
        {
            //Wall bottom
                new()
                {
                    new StraightLine(coord[0], coord[1], LineType.ExternalLeft),
                    new StraightLine(coord[1], coord[6]),// Intersection with the hole
                    new StraightLine(coord[6], coord[7],LineType.ExternalRight),
                    new StraightLine(coord[7], coord[0],LineType.ExternalBottom)
                },
            //0----------
                new()//Wall left
                {
                    new StraightLine(coord[1], coord[2], LineType.ExternalLeft),
                    new StraightLine(coord[2], coord[9]),// Intersection with the hole
                    new StraightLine(coord[9], coord[8]),// Inside the hole
                    new StraightLine(coord[8], coord[1])// Intersection with the hole
                },
            //1----------
                new()//Wall top
                {
                    new StraightLine(coord[2], coord[3], LineType.ExternalLeft),
                    new StraightLine(coord[3], coord[4], LineType.ExternalTop),
                    new StraightLine(coord[4], coord[5], LineType.ExternalRight),
                    new StraightLine(coord[5], coord[2])// Intersection with the hole
                },
            //2----------
                new()//Wall right
                {
                    new StraightLine(coord[5], coord[6], LineType.ExternalRight),
                    new StraightLine(coord[6], coord[11]),// Intersection with the hole
                    new StraightLine(coord[11], coord[10]),// Inside the hole
                    new StraightLine(coord[10], coord[5])// Intersection with the hole
                },
            //3----------
        };

        // The parent shape has no lines of its own, so its area comes only from the four walls.
        var sh = new Shape(new List<Line>(),Enums.ShapeType.Filled,
            new List<Shape>
            {
                new(lines[0],Enums.ShapeType.Filled),  // Wall bottom 0
                new(lines[1],Enums.ShapeType.Filled),  // Wall left 1
                new(lines[2],Enums.ShapeType.Filled),  // Wall top 2
                new(lines[3],Enums.ShapeType.Filled),    // Wall right 3
            });

        // Moves the origin from the bottom-left corner to the centroid, which is at (h/2, h/2)
        // before the move.
        sh.MoveCenterToCentroid();
        return sh;
    }

    /// <summary>
    /// When using the general method to calculate stress points this method is not used
    /// </summary>
    /// <returns></returns>
    protected override List<ISubPanel> GetSubPanels()
    {
        // There is one panel per wall, each with clear width h - 2t. For example, 0.2 - 0.02 =
        // 0.18.
        return new List<ISubPanel>
        {
            new InternalPart(h - 2*t, t),
            new InternalPart(h - 2*t, t),
            new InternalPart(h - 2*t, t),
            new InternalPart(h - 2*t, t)
        };
    }

    /// <inheritdoc />
    protected override bool GeometryIsValid()
    {
        // Requires h > 2t so the hole, the panel widths and the shear area are all positive.
        if (h - 2 * t <= 0) return false;

        return true;
    }

    /// <summary>
    /// Closed thin-walled formula 4A²/∮(ds/t) on midline dimensions. For h = 0.2 and t = 0.01:
    /// 2·0.19⁴/(19 + 19) ≈ 6.86e-5.
    /// </summary>
    protected override double GetTorsionalConstant()
    {
        var tf = t;
        var tw = t;
        // These locals shadow the property and hold midline dimensions, h - t.
        var h = this.h - t;
        var b = this.h - t;
        return 2 * Math.Pow(b, 2) * Math.Pow(h, 2) / ((b / tw) + (h / tf));
    }

    /// <summary>
    /// A square single-cell box does not warp.
    /// </summary>
    protected override double GetWarpingConstant() => 0;

    /// <summary>
    /// The same sixteen points, in the same order, as the welded rectangular section of equal
    /// sides, whose geometry and centroid are identical.
    /// </summary>
    protected override List<StressPoint> GetStressPoints() => new WeldedRectangularHollowSection(h, h, t).StressPoints!;

    /// <inheritdoc/>
    protected override double GetStrongAxisShearArea()
    {
        // Uses the two walls parallel to the load over their clear height. For example,
        // 2·0.18·0.01 = 0.0036.
        return 2*(Depth-2*t)*t;
    }
    /// <inheritdoc/>
    protected override double GetWeakAxisShearArea()
    {
        // The section is square, so both axes have the same shear area.
        return GetStrongAxisShearArea();
    }
    #endregion Methods from IDoubleSymmetricSection
}

/*
 * Models a welded steel angle made of a vertical and a horizontal plate, each given by its size
 * and thickness. The constructor checks the four dimensions and, if no name is given, builds one
 * such as "L 150/100/10/8" that GetSection can parse back into the same section. Stress points,
 * shear centre, torsional and warping constants and shear areas all come from one
 * SectonPropertiesResult. That result is computed by SectionPropertiesService on first use and
 * then cached. GetShape builds the outline as two filled rectangles, and GetSubPanels pairs the
 * plate thicknesses with stress points from the cached result.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Extensions;
using MiviZo.Steel.Library.Models.Geometry;
using Coordinate = MiviZo.Steel.Library.Models.Geometry.Coordinate;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviZo.Steel.Library.Models.Sections;

public class WeldedAngle : Section
{
    #region Constructors

    public WeldedAngle(double depth = 0.15, double width = 0.1, double verticalFlangeThickness = 0.01, double hoizontalFlangeThickness = 0.008, string name = "") : base(SectionType.Welded, name)
    {
        // Each dimension must be a finite positive number; positive infinity fails the MaxValue
        // test too, so bad input throws before any property is set.
        if (double.IsNaN(depth) || depth <= 0 || depth >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(depth), $"'{depth}' is not a valid input");
        Depth = depth;

        if (double.IsNaN(width) || width <= 0 || width >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(width), $"'{width}' is not a valid input");
        Width = width;

        if (double.IsNaN(verticalFlangeThickness) || verticalFlangeThickness <= 0 || verticalFlangeThickness >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(verticalFlangeThickness), $"'{verticalFlangeThickness}' is not a valid input");
        VerticalFlangeThickness = verticalFlangeThickness;

        if (double.IsNaN(hoizontalFlangeThickness) || hoizontalFlangeThickness <= 0 || hoizontalFlangeThickness >= double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(hoizontalFlangeThickness), $"'{hoizontalFlangeThickness}' is not a valid input");

        HoizontalFlangeThickness = hoizontalFlangeThickness;

        // With the defaults, 0.15/0.1/0.01/0.008 in metres becomes "L 150/100/10/8"; rounding to
        // five decimals keeps tiny floating errors out of the name.
        if (string.IsNullOrEmpty(name))
            Name = $"L {Math.Round(depth * 1000, 5)}/{Math.Round(width * 1000, 5)}/{Math.Round(verticalFlangeThickness * 1000, 5)}/{Math.Round(hoizontalFlangeThickness * 1000, 5)}";
    }

    /// <summary>
    /// A call with no arguments binds to this overload rather than the all-optional one, and it
    /// passes the same defaults.
    /// </summary>
    public WeldedAngle() : this(0.15, 0.1, 0.01, 0.008, "")
    {
    }

    #endregion Constructors

    #region Properties

    SectonPropertiesResult? _sectonPropertiesResult;
    SectionPropertiesService _sectionPropertiesService = new SectionPropertiesService();
    public override double Depth { get; }
    public double Width { get; }
    public double VerticalFlangeThickness { get; }
    public double HoizontalFlangeThickness { get; }

    /// <summary>
    /// Computed on first read and reused afterwards, which is sound because all four dimensions are
    /// get-only and never change after construction.
    /// </summary>
    private SectonPropertiesResult SectonPropertiesResult
    {
        get
        {
            if (_sectonPropertiesResult == null)
                _sectonPropertiesResult = GetSectionPropertiesResult();

            return _sectonPropertiesResult;
        }
    }
    
    #endregion Properties

    #region Methods

    /// <summary>
    /// Reverses the default name: "l 150/100/10/8" is also accepted because of ToUpper, and each
    /// millimetre value is divided by 1000. Any other layout or an unparsable number returns null.
    /// A zero or negative value such as "L 0/100/10/8" instead throws from the constructor.
    /// </summary>
    internal static WeldedAngle? GetSection(string name)
    {
        var parts = name.Split(' ');

        if (parts.Length == 2 && parts[0].ToUpper() == "L")
        {
            var subParts = parts[1].Split('/');

            if (subParts.Length == 4)
            {
                if (double.TryParse(subParts[0], out var depth) && double.TryParse(subParts[1], out var width) && double.TryParse(subParts[2], out var verticalFlangeThickness) && double.TryParse(subParts[3], out var hoizontalFlangeThickness))
                {
                    return new WeldedAngle(depth / 1000, width/ 1000, verticalFlangeThickness / 1000, hoizontalFlangeThickness / 1000);
                }
            }
        }

        return null;
    }

    protected override Shape GetShape()
    {
        // The left rectangle spans x from 0 to VerticalFlangeThickness over the full Depth. The
        // right one spans x from VerticalFlangeThickness to Width up to HoizontalFlangeThickness.
        var coords = new List<Coordinate>
        {
            new Coordinate(0, 0),
            new Coordinate(0, Depth),
            new Coordinate(VerticalFlangeThickness, Depth),
            new Coordinate(VerticalFlangeThickness, HoizontalFlangeThickness),
            new Coordinate(VerticalFlangeThickness, 0),
            new Coordinate(Width, HoizontalFlangeThickness),
            new Coordinate(Width, 0)
        };

        var leftSide = new List<Line>
        {
            new StraightLine(coords[0], coords[1], LineType.ExternalLeft),
            new StraightLine(coords[1], coords[2], LineType.ExternalTop),
            new StraightLine(coords[2], coords[3], LineType.ExternalTopRight),
            new StraightLine(coords[3], coords[4], LineType.Internal),
            new StraightLine(coords[4], coords[0], LineType.ExternalBottom)
        };
        // Both rectangles share the edge from coords[3] to coords[4], marked Internal, so that
        // edge separates the plates and is not an outer boundary.
        var leftShape = new Shape(leftSide, ShapeType.Filled);

        var rightSide = new List<Line>
        {
            new StraightLine(coords[4], coords[3], LineType.Internal),
            new StraightLine(coords[3], coords[5], LineType.ExternalTopRight),
            new StraightLine(coords[5], coords[6], LineType.ExternalRight),
            new StraightLine(coords[6], coords[4], LineType.ExternalBottom),
        };
        var rightShape = new Shape(rightSide, ShapeType.Filled);

        var emptyShape = new List<Line>();

        var subShapes = new List<Shape>
        {
            leftShape,
            rightShape
        };

        // The parent has no lines of its own and only carries the two plates. It is then shifted
        // so its centroid sits at the origin.
        var rv = new Shape(emptyShape, ShapeType.Filled, subShapes);
        rv.MoveCenterToCentroid();
        return rv;
    }

    protected override List<ISubPanel> GetSubPanels()
    {
        return new List<ISubPanel>()
        {
            new OutstandFlange(VerticalFlangeThickness, StressPoints[2], StressPoints[0]),
            new OutstandFlange(HoizontalFlangeThickness, StressPoints[4], StressPoints[6]),
            new AnglePart(Depth, Width, Math.Min(VerticalFlangeThickness, HoizontalFlangeThickness))
        };
    }

    protected override List<StressPoint> GetStressPoints()
    {
        // Reads StressPoints from the cached result, so the first call here also triggers the full
        // section-properties computation.
        return SectonPropertiesResult.StressPoints.ConvertToIStressPoint(ITauMxTCalculator.Create(this));
    }

    protected override bool GeometryIsValid()
    {
        // With the defaults, 0.15 - 0.008 = 0.142 and 0.1 - 0.01 = 0.09, both positive, so the
        // geometry is valid. A plate as thick as the opposite leg's length would fail.
        if (Depth - HoizontalFlangeThickness <= 0)
            return false; 

        if (Width - VerticalFlangeThickness <= 0)
            return false;

        return true;
    }

    protected override Coordinate GetSharCenter()
    {
        // Flips the sign of both components of the service's shear centre before returning it as a
        // Coordinate.
        double y = -1 * SectonPropertiesResult.ShearCenter.Y;
        double z = -1 * SectonPropertiesResult.ShearCenter.Z;
        return new Coordinate(y, z);
    }

    protected override double GetTorsionalConstant()
    {
        return SectonPropertiesResult.TorsionalConstant;
    }

    protected override double GetWarpingConstant()
    {
        return SectonPropertiesResult.WarpingConstant;
    }

    private SectonPropertiesResult GetSectionPropertiesResult()
    {
        return _sectionPropertiesService.WeldedAngle(Depth, Width, VerticalFlangeThickness, HoizontalFlangeThickness);
    }

    protected override double GetStrongAxisShearArea()
    {
        return SectonPropertiesResult.StrongAxisShearArea;
    }

    protected override double GetWeakAxisShearArea()
    {
        return SectonPropertiesResult.WeakAxisShearArea;
    }

    #endregion Methods
}

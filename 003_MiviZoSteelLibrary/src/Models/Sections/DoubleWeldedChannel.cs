/*
 * Models two identical welded channels placed back to back. They are mirrored about the Z axis
 * with a gap of Spacing between their webs. The constructor checks and stores the four dimensions,
 * then builds one WeldedChannel. That channel's shape and extremes drive both the geometry and the
 * stress points. GetShape shifts the base shape, mirrors it, merges both sets of sub-shapes into
 * one filled shape and centres it on its centroid; GetStressPoints then reads positions and
 * boundary lines from those merged sub-shapes. Shear areas and the torsional constant come from
 * one SectionPropertiesService result, computed on first use and then cached.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models;
using MiviZo.Steel.Library.Models.Geometry;
using Coordinate = MiviZo.Steel.Library.Models.Geometry.Coordinate;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using MiviZo.Steel.Library.Services;
using MiviZo.Steel.Library.Enums;
using static MiviZo.Steel.Library.Enums.LineType;

namespace MiviZo.Steel.Library.Models.Sections;

/// <summary>
/// Double welded U-section where the two U-sections are symmetrical with respect to the Z-axis. 
/// </summary>
public class DoubleWeldedChannel : DoubleSection
{ private SectonPropertiesResult? _sectonPropertiesResult;
    /// <summary>
    /// Backing fields for h, b, tw and tf in the units passed to the constructor. The generated
    /// name shows them multiplied by 1000, and GetSection divides by 1000 to reverse that.
    /// </summary>
    private double _h;
	private double _b;
	private double _tw;
	private double _tf;

	/// <summary>
	/// Single channel built from the same four dimensions but without spacing. GetShape copies its
	/// shape, and GetStressPoints uses its extremes and its first-moment calculator in the
	/// channel's own coordinates.
	/// </summary>
	private readonly WeldedChannel bk; // base

    /// <summary>
    /// One service instance per section, used only by GetSectionPropertiesResult.
    /// </summary>
    private readonly SectionPropertiesService _sectionPropertiesService = new SectionPropertiesService();

    /// <summary>
    /// Create double welded channel section
    /// </summary>
    public DoubleWeldedChannel(double h = 0.150, double b = 0.100, double tw = 0.008, double tf = 0.010, double spacing = 0.05, string name = "")
		: base(SectionType.Welded, name)
	{
		// These go through the private setters, so a zero, negative, NaN or infinite dimension
		// throws ArgumentOutOfRangeException before the base channel is created.
		this.h = h;
		this.b = b;
		this.tw = tw;
		this.tf = tf;
		Spacing = spacing;
		// A name is generated only when none is given. The defaults give "2x U 150/100/8/10/50",
		// the format GetSection parses. Rounding to 5 decimals removes floating-point noise left
		// by the multiplication.
		if (string.IsNullOrEmpty(name))
		{
            Name = $"2x U {Math.Round(h * 1000, 5)}/{Math.Round(b * 1000, 5)}/{Math.Round(tw * 1000, 5)}/{Math.Round(tf * 1000, 5)}/{Math.Round(spacing * 1000, 5)}";
		}

	    // Built last, so it only ever receives values that passed the setter checks.
	    bk = new WeldedChannel(h,b,tw,tf);
	}

	/// <summary>
	/// Create double welded channel section
	/// </summary>
	public DoubleWeldedChannel()
		: this(name: "")
    {
	}
    
	/// <summary>
	/// Create double W-channel section
	/// </summary>
	public DoubleWeldedChannel(WeldedChannel baseSection, double spacing= 0.05)
		: this(baseSection.h, baseSection.b, baseSection.tw, baseSection.tf, spacing, $"2x {baseSection.Name}/{spacing * 1000}")
    {
	}
    
    /// <summary>
    /// W-channel section used as a base for the double welded channel
    /// </summary>
    public override WeldedChannel BaseSection => bk;
    
    /// <summary>
    /// U-base section height
    /// </summary>
	public override double Depth => h;

    #region Dimentions
    
    /// <summary>
    /// U-base section height
    /// </summary>
    public double h
	{
		get => _h;
        private set
        {
            // value > 0 rejects zero, negatives, negative infinity and NaN; value <
            // PositiveInfinity rejects positive infinity. Only finite positive numbers are stored.
            // The same test guards b, tw and tf.
            if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity)
            {
                _h = value;
                return;
            }

            throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Flange width
    /// </summary>
    public double b
    {
        get => _b;
        private set
        {
            if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity)
            {
                _b = value;
                return;
            }

            throw new ArgumentOutOfRangeException();
        }
    }
    
    /// <summary>
    /// Web thickness
    /// </summary>
    public double tw
	{
		get => _tw;
        private set
        {
            if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity)
            {
                _tw = value;
                return;
            }

            throw new ArgumentOutOfRangeException();
        }
        
    }    
    
    /// <summary>
    /// Flange thickness
    /// </summary>
    public double tf
	{
		get => _tf;
        private set
        {
            if (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity)
            {
                _tf = value;
                return;
            }

            throw new ArgumentOutOfRangeException();
        }
    }
    #endregion Dimentions
    
    /// <summary>
    /// Returns the product of inertia
    /// </summary>
    public override double Iyz => 0;

    /// <summary>
    /// Strong axis wagner coefficient
    /// </summary>
    public override double StrongAxisWagnerCoefficient => 0;

    /// <summary>
    /// Weak axis wagner coefficient
    /// </summary>
    public override double WeakAxisWagnerCoefficient => 0;

    /// <summary>
    /// Calls the service on first access only and keeps the result. Later reads return the cached
    /// object, so they reflect the dimensions and Spacing as they were at that first call.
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
    /// Parses names such as "2x U 150/100/8/10/50". Splitting on spaces must give exactly three
    /// parts, matched case-insensitively, so doubled spaces make it fail. The last part must hold
    /// five numbers separated by slashes. Any mismatch returns null. A value that parses but is
    /// zero or negative passes here and then makes the constructor throw.
    /// </summary>
    internal static DoubleWeldedChannel? GetSection(string name)
    {
        var mainParts = name.Split(' ');
	    if (mainParts.Length != 3 || mainParts[0].ToUpper() != "2X" || mainParts[1].ToUpper() != "U")
	    {
	        return null;
	    }

        var dimentions = mainParts[2].Split('/');
	    if (dimentions.Length != 5 ||
	        !double.TryParse(dimentions[0], out var h) ||
	        !double.TryParse(dimentions[1], out var b) ||
	        !double.TryParse(dimentions[2], out var tw) ||
	        !double.TryParse(dimentions[3], out var tf) ||
	        !double.TryParse(dimentions[4], out var spacing))
	    {
	        return null;
	    }

        // Each value is divided by 1000, giving 0.15, 0.1, 0.008, 0.01 and 0.05 for the example.
        // Passing an empty name makes the constructor regenerate it from the rounded values.
        return new DoubleWeldedChannel(h / 1000, b / 1000, tw / 1000, tf / 1000, spacing / 1000, name: "");

    }

    /// <inheritdoc/>
    protected override bool GeometryIsValid()
    {
	    // The height must leave a web between the two flanges; with the defaults, 0.150 - 2*0.010
	    // = 0.130 > 0. The width must exceed the web thickness so an outstand remains. Spacing may
	    // be zero, with the webs touching, but not negative.
	    if (h - (2 * tf)<= 0)
	    {
		    return false;
	    }

	    if (b -tw <= 0)
	    {
		    return false;
	    }
	    
	    if (Spacing< 0)
	    {
		    return false;
	    }

	    return true;
    }

    /// <inheritdoc/>
    protected override Shape GetShape()
    {
	    // Shifting by this amount moves the base channel's minimum Y to Spacing/2. The mirrored
	    // copy then sits with its own minimum at -Spacing/2, leaving a gap of Spacing.
	    var verticalOffset = Spacing / 2 - BaseSection.Shape.MinY();
	    
	    // The offset is negative only when the base shape's minimum Y exceeds Spacing/2; that case
	    // throws instead of building overlapping channels.
	    if (verticalOffset < 0)
	    {
		    throw new InvalidOperationException($"VerticalOffset of '{Spacing}' is not valid for the given BaseSection. It must be greater than or equal to {BaseSection.Shape.MinY()}");
	    }
	    
	    var profile1 = BaseSection.Shape.Copy(verticalOffset, 0) ;
	    
	    // Mirroring about the Z axis negates Y and produces the second channel on the opposite
	    // side.
	    var profile2 = profile1.MirrorShapeAroundZAxis();
	    var subshapeses = new List<Shape>();

	    subshapeses.AddRange(profile1.SubShapes);
	    subshapeses.AddRange(profile2.SubShapes);
	    // The outer shape has no lines of its own. Its sub-shapes are profile1's first, then
	    // profile2's, and GetStressPoints relies on that order when it indexes SubShapes.
	    var externalShape = new Shape(new List<Line>(), ShapeType.Filled,  subshapeses);
	    // Both halves mirror each other, so the centroid already lies on Y = 0. This move mainly
	    // recentres Z.
	    externalShape.MoveCenterToCentroid();
	    return externalShape;
    }

    /// <inheritdoc/>
    protected override Coordinate GetSharCenter()
    {
	    // The merged shape is centred on its centroid and mirrored about Z, with both flanges of
	    // thickness tf. The shear centre is therefore taken at the origin.
	    return new Coordinate(0, 0);
    }

    /// <inheritdoc/>
    protected override List<StressPoint> GetStressPoints()
    {
	    // Sw values come from the single channel in its own coordinates, hence the base minY, maxY
	    // and 0 in every GetSw call. StressPoint positions, by contrast, use the merged, centred
	    // shape.
	    var sCalculator = new SOmegaWeldedChannelCalculator(BaseSection);
	    var minY = BaseSection.Shape.MinY();
	    var maxY = BaseSection.Shape.MaxY();
	    var minZ = BaseSection.Shape.MinZ();
	    var maxZ = BaseSection.Shape.MaxZ();
	    
	    // Extremes of the combined shape: subMaxY is channel one's outer flange tip and subMinY is
	    // channel two's.
	    var subMinY = Shape.MinY();
	    var subMaxY = Shape.MaxY();
	    var subMinZ = Shape.MinZ();
	    var subMaxZ = Shape.MaxZ();
		// One shear-stress calculator built from this section is shared by every stress point.
		var tauCalculator = ITauMxTCalculator.Create(this);

		// Where the base channel's minimum Y lands after the shift. In each point below, z
		// receives the Y coordinate and n the Z coordinate; offsetY1 + tw is the far face of that
		// web, and offsetY1 - minY is where base Y = 0 lands.
		var offsetY1 = Spacing / 2;
	    //*********** channel 1
		// G1
        var shape1 = Shape.SubShapes[2];
	    // Flange tip point: no cut-off shape is passed, only zeros. Its Sw is read at the base's
	    // maxY and the flange mid-thickness n - tf/2.
	    var z = subMaxY; 
	    var n =  subMaxZ;
	    var swG1 = sCalculator.GetSw(maxY, n - tf/2);
	    var rSomethingG1 = new StressPoint(z,  n, tf, double.NaN, A, Iy, Iz, It, Iomega, 0, 0,  swG1, tauCalculator);
	    
	    // G4 
	    z = offsetY1 - minY;
	    n = subMaxZ;
	    var swG4 = sCalculator.GetSw(0, n - tf/2);
	    var v1 = new Coordinate(z, n);
	    var v2 = new Coordinate(z, n - tf);
	    // Closes the part of the top flange lying outward of the vertical cut at z, with the cut
	    // edge marked Internal. This relies on the line order of the sub-shape at index 2.
	    var externalShapeG4 = new Shape(new List<Line>
	    {
		    new StraightLine(v1, shape1.Lines[1].End, ExternalTop),
		    shape1.Lines[2],
		    new StraightLine(shape1.Lines[2].End, v2, ExternalRight),
		    new StraightLine(v2, v1, Internal)
	    },  ShapeType.Filled);
	    var rSomethingG4 = new StressPoint(z,  n, tf, double.NaN, A, Iy, Iz, It, Iomega, externalShapeG4, tauCalculator, swG4); 

	    // G2 
	    z = offsetY1 + tw;
	    n = subMaxZ;
	    // The inner web face of channel one, which is minY + tw in base coordinates.
	    var swG2 = sCalculator.GetSw(minY + tw, n - tf/2);
	    v1 = new Coordinate(z, n);
	    v2 = new Coordinate(z, n - tf);
	    var externalShapeG2 = new Shape(new List<Line>
	    {
		    new StraightLine(v1, shape1.Lines[1].End, ExternalTop),
		    shape1.Lines[2],
		    new StraightLine(shape1.Lines[2].End, v2, ExternalRight),
		    new StraightLine(v2, v1, Internal)
	    },  ShapeType.Filled);
	    var rSomethingG2 = new StressPoint(z,  n, tf, double.NaN, A, Iy, Iz, It, Iomega, externalShapeG2, tauCalculator, swG2); 

	    // G3
	    z = offsetY1;
	    n = subMaxZ;
	    // The web centreline, minY + tw/2, where the flange joins the web.
	    var swG3 = sCalculator.GetSw(minY + tw/2, n- tf/2);
	    var externalShapeG3 = new Shape(new List<Line>
	    {
		    shape1.Lines[1],
		    shape1.Lines[2],
		    shape1.Lines[3],
		    new StraightLine(shape1.Lines[3].End, shape1.Lines[1].Start, Internal)
	    },  ShapeType.Filled);
	    var rSomethingG3 = new StressPoint(z,  n, tf, double.NaN, A, Iy, Iz, It, Iomega, externalShapeG3, tauCalculator, swG3); 
	    
	    
	    //*********** channel 1, bottom flange
	    // G1
	    shape1 = Shape.SubShapes[0];
	    z = offsetY1;
	    n = subMinZ;
	    // For the bottom flange, mid-thickness is above the bottom edge, so tf/2 is added rather
	    // than subtracted.
	    var swG11 = sCalculator.GetSw(minY + tw/2, n + tf /2);
	    var externalShapeG11 = new Shape(new List<Line>
	    {
		    shape1.Lines[2],
		    shape1.Lines[3],
		    shape1.Lines[4],
		    new StraightLine(shape1.Lines[4].End, shape1.Lines[2].Start, Internal)
	    },  ShapeType.Filled);
	    var rSomethingG11 = new StressPoint(z,  n, tf, double.NaN, A, Iy, Iz, It, Iomega, externalShapeG11, tauCalculator, swG11); 

	    // G2
	    z = offsetY1 + tw;
	    n = subMinZ;
	    var swG2e = sCalculator.GetSw(minY + tw, n + tf/2);
	    v1 = new Coordinate(z, n);
	    v2 = new Coordinate(z, n + tf);
	    var externalShapeG2e = new Shape(new List<Line>
	    {
		    new StraightLine(v2, shape1.Lines[2].End, ExternalRight),
		    shape1.Lines[3],
		    new StraightLine(shape1.Lines[3].End, v1, ExternalBottom),
		    new StraightLine(v1, v2, ExternalLeft)
	    },  ShapeType.Filled);
	    var rSomethingG2e = new StressPoint(z,  n, tf, double.NaN, A, Iy, Iz, It, Iomega, externalShapeG2e, tauCalculator, swG2e); 
	    
	    // G4
	    z = offsetY1 - minY;
	    n = subMinZ;
	    var swG4e = sCalculator.GetSw(0, n + tf/2);
	    v1 = new Coordinate(z, n);
	    v2 = new Coordinate(z, n + tf);
	    var externalShapeG4e = new Shape(new List<Line>
	    {
		    new StraightLine(v2, shape1.Lines[2].End, ExternalRight),
		    shape1.Lines[3],
		    new StraightLine(shape1.Lines[3].End, v1, ExternalBottom),
		    new StraightLine(v1, v2, ExternalLeft)
	    },  ShapeType.Filled);
	    var rSomethingG4e = new StressPoint(z,  n, tf, double.NaN, A, Iy, Iz, It, Iomega, externalShapeG4e, tauCalculator, swG4e); 
	    
		// G5 
		z = subMaxY;
	    n = subMinZ;
	    var swG5 = sCalculator.GetSw(maxY, n+ tf/2);
		var rSomethingG5 = new StressPoint(z,  n, tf, double.NaN, A, Iy, Iz, It, Iomega, 0, 0,  swG5, tauCalculator); 

	    //*********** channel 1, web
	    // top of the web
	    z = offsetY1;
	    // The web-flange junction. The thickness passed becomes tw, and the whole top sub-shape is
	    // the part cut off.
	    n = subMaxZ - tf;
	    var swWebTop = sCalculator.GetSw(minY + tw/2, n);
	    var rSomethingG7 = new StressPoint(z,  n, tw, double.NaN, A, Iy, Iz, It, Iomega, Shape.SubShapes[2], tauCalculator, swWebTop); 

	    // bottom of the web
	    z = offsetY1;
	    n = subMinZ + tf;
	    var swWebBottom = sCalculator.GetSw(minY + tw/2, n);
	    var rSomethingG8 = new StressPoint(z,  n, tw, double.NaN, A, Iy, Iz, It, Iomega, Shape.SubShapes[0], tauCalculator, swWebBottom); 

		// G6
		z = offsetY1;
	    // Mid-height of the web. The cut-off part is the whole top sub-shape plus the web strip
	    // between it and the horizontal cut from v1 to v2.
	    n = (subMaxZ + subMinZ) / 2;
	    var swG6 = sCalculator.GetSw(minY + tw/2, n);
	    v1 = new Coordinate(z, n);
	    v2 = new Coordinate(z + tw, n);
	    var externalShapeG6 = new Shape(new List<Line>
	    {
		    new StraightLine(v1, Shape.SubShapes[2].Lines[0].Start, ExternalLeft),
		    Shape.SubShapes[2].Lines[0],
		    Shape.SubShapes[2].Lines[1],
		    Shape.SubShapes[2].Lines[2],
		    Shape.SubShapes[2].Lines[3],
		    new StraightLine(Shape.SubShapes[2].Lines[3].End, v2, ExternalRight),
		    new StraightLine(v2, v1, Internal),
	    },  ShapeType.Filled);
	    var rSomethingG6 = new StressPoint(z,  n, tw, double.NaN, A, Iy, Iz, It, Iomega, externalShapeG6, tauCalculator, swG6); 
	    
	    //*********** channel 2
	    shape1 = Shape.SubShapes[5];
	    
	    // G1
	    z = subMinY; 
	    // Channel two mirrors channel one, so its points reuse the Sw values computed above at the
	    // mirrored positions.
	    n =  subMaxZ;
	    var rSomethingG12 = new StressPoint(z,  n, tf, double.NaN, A, Iy, Iz, It, Iomega, 0, 0,  swG1, tauCalculator);

		// G4
	    z = -offsetY1 + minY;
	    n = subMaxZ;
	    v1 = new Coordinate(z, n);
	    v2 = new Coordinate(z, n - tf);
		// Mirroring changes which lines of the sub-shape lie where, so these shapes pick lines
		// counted from the end of the mirrored sub-shapes.
		var externalShapeG4c = new Shape(new List<Line>
		{
			new StraightLine(v1, v2, Internal),
			new StraightLine(v2, shape1.Lines[^3].Start, ExternalRight),
			shape1.Lines[^3],
			new StraightLine(shape1.Lines[^2].Start, v1, ExternalTop)
		}, ShapeType.Filled);
	    var rSomethingG4c = new StressPoint(z,  n, tf, double.NaN, A, Iy, Iz, It, Iomega, externalShapeG4c, tauCalculator, swG4); 

	    // G2
	    z = -offsetY1 - tw;
	    n = subMaxZ;
	    v1 = new Coordinate(z, n);
	    v2 = new Coordinate(z, n - tf);
		var externalShapeG2c = new Shape(new List<Line>
		{
			new StraightLine(v1, v2, Internal),
			new StraightLine(v2, shape1.Lines[^3].Start, ExternalRight),
			shape1.Lines[^3],
			new StraightLine(shape1.Lines[^2].Start, v1, ExternalTop)
		}, ShapeType.Filled);
	    var rSomethingG2c = new StressPoint(z,  n, tf, double.NaN, A, Iy, Iz, It, Iomega, externalShapeG2c, tauCalculator, swG2); 

	    // G3
	    z = -offsetY1;
	    n = subMaxZ;
	    var externalShapeG3c = new Shape(new List<Line>
	    {
		    new StraightLine(shape1.Lines[^2].End, shape1.Lines[^4].Start, Internal),
		    shape1.Lines[^4],
		    shape1.Lines[^3],
		    shape1.Lines[^2]
	    }, ShapeType.Filled);
	    var rSomethingG3c = new StressPoint(z,  n, tf, double.NaN, A, Iy, Iz, It, Iomega, externalShapeG3c, tauCalculator, swG3); 
	    
	    //*********** channel 2, bottom flange
	    shape1 = Shape.SubShapes[3];
	    // G1
	    z = -offsetY1;
	    n = subMinZ;
	    var externalShapeG13 = new Shape(new List<Line>
	    {
		    new StraightLine(shape1.Lines[^3].End, shape1.Lines[^5].Start, Internal),
		    shape1.Lines[^5],
		    shape1.Lines[^4],
		    shape1.Lines[^3]
	    }, ShapeType.Filled);
	    var rSomethingG13 = new StressPoint(z,  n, tf, double.NaN, A, Iy, Iz, It, Iomega, externalShapeG13, tauCalculator, swG11); 

		// G2
	    z = -offsetY1 - tw;
	    n = subMinZ;
	    v1 = new Coordinate(z, n);
	    v2 = new Coordinate(z, n + tf);
		var externalShapeG2d = new Shape(new List<Line>
		{
			new StraightLine(v2, v1, ExternalLeft),
			new StraightLine(v1, shape1.Lines[^4].Start, ExternalBottom),
			shape1.Lines[^4],
			new StraightLine(shape1.Lines[^3].Start, v2, ExternalRight)
		}, ShapeType.Filled);
	    var rSomethingG2d = new StressPoint(z,  n, tf, double.NaN, A, Iy, Iz, It, Iomega, externalShapeG2d, tauCalculator, swG2e); 

	    // G4
	    z = -offsetY1 + minY;
	    n = subMinZ;
	    v1 = new Coordinate(z, n);
	    v2 = new Coordinate(z, n + tf);
		var externalShapeG4d = new Shape(new List<Line>
		{
			new StraightLine(v2, v1, ExternalRight),
			new StraightLine(v1, shape1.Lines[1].Start, ExternalTop),
			shape1.Lines[1],
			new StraightLine(shape1.Lines[1].End, v2, ExternalBottom)
		}, ShapeType.Filled);
	    var rSomethingG4d = new StressPoint(z,  n, tf, double.NaN, A, Iy, Iz, It, Iomega, externalShapeG4d, tauCalculator, swG4e); 

	    // G5
	    z = subMinY;
	    n = subMinZ;
	    var rSomethingG5d = new StressPoint(z,  n, tf, double.NaN, A, Iy, Iz, It, Iomega, 0, 0,  swG5, tauCalculator);

	    //*********** channel 2, web
	    // top of the web
	    z = -offsetY1;
	    n = subMaxZ - tf;
	    var rSomethingG7d = new StressPoint(z,  n, tw, double.NaN, A, Iy, Iz, It, Iomega, Shape.SubShapes[5], tauCalculator, swWebTop); 

	    // bottom of the web
	    z = -offsetY1;
	    n = subMinZ + tf;
	    var rSomethingG8d = new StressPoint(z,  n, tw, double.NaN, A, Iy, Iz, It, Iomega, Shape.SubShapes[3], tauCalculator, swWebBottom); 

	    // G6
	    z = -offsetY1;
	    n = (subMaxZ + subMinZ) / 2;
	    v1 = new Coordinate(z, n);
	    v2 = new Coordinate(z - tw, n);
	    var externalShapeG6d = new Shape(new List<Line>
	    {
		    new StraightLine(v1, v2, Internal),
		    new StraightLine(v2, Shape.SubShapes[5].Lines[1].Start, ExternalRight),
		    Shape.SubShapes[5].Lines[1],
		    Shape.SubShapes[5].Lines[2],
		    Shape.SubShapes[5].Lines[3],
		    Shape.SubShapes[5].Lines[4],
		    new StraightLine(Shape.SubShapes[5].Lines[4].End, v1, ExternalLeft)
	    }, ShapeType.Filled);
	    var rSomethingG6d = new StressPoint(z,  n, tw, double.NaN, A, Iy, Iz, It, Iomega, externalShapeG6d, tauCalculator, swG6); 
	    
		// Eleven points for channel one, then the same eleven kinds for channel two in the same
		// order, 22 in all.
		List<StressPoint> stressPointses =
		[
            rSomethingG1,
			rSomethingG4,
			rSomethingG2,
			rSomethingG3,
			rSomethingG11,
			rSomethingG2e,
			rSomethingG4e,
			rSomethingG5,
			rSomethingG7,
			rSomethingG8,
			rSomethingG6,
			
			rSomethingG12,
			rSomethingG4c,
			rSomethingG2c,
			rSomethingG3c,
			rSomethingG13,
			rSomethingG2d,
			rSomethingG4d,
			rSomethingG5d,
			rSomethingG7d,
			rSomethingG8d,
			rSomethingG6d
		];

		return stressPointses;
	}

    /// <inheritdoc/>
    protected override double GetStrongAxisShearArea() => SectonPropertiesResult.StrongAxisShearArea;

    /// <inheritdoc/>
    protected override double GetWeakAxisShearArea() => SectonPropertiesResult.WeakAxisShearArea;

    /// <inheritdoc/>
    protected override List<ISubPanel> GetSubPanels()
    {
	    // Per channel, one web as an internal part of clear height h - 2*tf and two outstand
	    // flanges of width b - tw. With the defaults that is 0.130 by 0.008 and 0.092 by 0.010,
	    // repeated for both channels.
	    return new List<ISubPanel>()
	    {
		    new InternalPart(h - 2*tf, tw), //one inside web
		    new OutstandFlange(b - tw, tf ), //one flange
		    new OutstandFlange(b - tw, tf ), //one flange
		    new InternalPart(h - 2*tf, tw), //one inside web
		    new OutstandFlange(b - tw, tf ), //one flange
		    new OutstandFlange(b - tw, tf ) //one flange
	    };
    }

    /// <inheritdoc/>
    protected override double GetTorsionalConstant() => SectonPropertiesResult.TorsionalConstant;
    
    /// <summary>
    /// Returns the calculated section properties
    /// </summary>
    private SectonPropertiesResult GetSectionPropertiesResult()
    {
        // Passes the stored dimensions and Spacing; the SectonPropertiesResult property caches
        // what this returns.
        return _sectionPropertiesService.DoubleWeldedChannel(_h, _b, _tw, _tf, Spacing);
    }
}

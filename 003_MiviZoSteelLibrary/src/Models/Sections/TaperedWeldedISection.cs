/*
 * Models a welded doubly symmetric I-section whose depth varies linearly from h0 at the start to
 * h1 at the end, while flange width and plate thicknesses stay constant. Area, inertias, plastic
 * moduli and plastic neutral axes at a relative location come from rebuilding a three-rectangle
 * polygon at the interpolated depth and querying it. Stress points and the start, end and
 * intermediate sections come from a uniform WeldedISection of that depth. Torsion, warping and
 * tapering terms use closed-form flange and web formulas built from the interpolated depth, the
 * flange slope angles and a shear-centre slope angle. Those angles depend on the member length and
 * on which line is held straight. The section is named by, and can be parsed from, a millimetre
 * string such as "I 500-250/200/10/14".
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Extensions;

namespace MiviZo.Steel.Library.Models.Sections;

public class TaperedWeldedISection : TaperedDoubleSymmetricSection
{
    #region Private fields

    /// <summary>
    /// Dimensions are held in metres; the generated name and the string parser work in millimetres
    /// and convert by a factor of 1e3.
    /// </summary>
    private double _h0;
    private double _h1;
    private double _b;
    private double _tw;
    private double _tf;

    #endregion Private fields

    #region Constructor

    /// <summary>
    /// The base class receives the name before the dimensions are set, so a generated name is
    /// assigned afterwards through Name.
    /// </summary>
    public TaperedWeldedISection(double h0 = 500e-3, double h1 = 250e-3, double b = 200e-3, double tw = 10e-3, double tf = 14e-3, string name = "") :base(SectionType.Welded, name)
    {
        this.h0 = h0;
        this.h1 = h1;
        this.b = b;
        this.tw = tw;
        this.tf = tf;
        if (string.IsNullOrEmpty(name))
        {
            // Each dimension is converted to millimetres and rounded to five decimals, so the
            // defaults give "I 500-250/200/10/14". GetSection(string) can read this format back.
            Name = $"I {Math.Round(h0 * 1e3, 5)}-{Math.Round(h1 * 1e3, 5)}/{Math.Round(b * 1e3, 5)}/{Math.Round(tw * 1e3, 5)}/{Math.Round(tf * 1e3, 5)}";
        }
    }
    public TaperedWeldedISection() : this(500e-3, 250e-3, 200e-3, 10e-3, 14e-3, ""){}
    #endregion Constructor

    #region Properties

    public override double StartDepth => h0;

    public override double EndDepth => h1;

    /// <summary>
    /// Every dimension setter throws ArgumentOutOfRangeException for zero, negative, NaN or
    /// infinite input. The setters are private, so the dimensions are fixed once the constructor
    /// finishes.
    /// </summary>
    public double h0 { get => _h0; private set => _h0 = (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity) ? value : throw new ArgumentOutOfRangeException(); }

    public double h1 { get => _h1; private set => _h1 = (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity) ? value : throw new ArgumentOutOfRangeException(); }

    public double b { get => _b; private set => _b = (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity) ? value : throw new ArgumentOutOfRangeException(); }

    public double tw { get => _tw; private set => _tw = (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity) ? value : throw new ArgumentOutOfRangeException(); }

    public double tf { get => _tf; private set => _tf = (value > 0 && !double.IsNaN(value) && value < double.PositiveInfinity) ? value : throw new ArgumentOutOfRangeException(); }

    #endregion Properties

    #region Internal methods

    internal static TaperedWeldedISection? GetSection(string name)
    {
        string[] split = name.Split(' ');
        if (split.Length == 2)
        {
            if (split[0].ToUpper() == "I")
            {
                split = split[1].Split('/');
                string[] depthInStr = split[0].Split('-');
                if (split.Length == 4 && depthInStr.Length == 2 && double.TryParse(depthInStr[0], out double h0) &&
                                            double.TryParse(depthInStr[1], out double h1) &&
                                            double.TryParse(split[1], out double b) && double.TryParse(split[2], out double tw) &&
                                            double.TryParse(split[3], out double tf))
                {
                    // No name is passed, so the constructor regenerates a normalised name from the
                    // parsed values.
                    return new TaperedWeldedISection(h0 / 1e3, h1 / 1e3, b / 1e3, tw / 1e3, tf / 1e3);
                }
            }
        }
        return null;
    }

    #endregion Internal methods

    #region Private protected methods

    /// <summary>
    /// Each access builds a new uniform WeldedISection at the end depth.
    /// </summary>
    public override ISection StartSection => new WeldedISection(h0, b, tw, tf);

    public override ISection EndSection => new WeldedISection(h1, b, tw, tf);


    /// <summary>
    /// Uses the interpolated depth with the constant flange and web sizes.
    /// </summary>
    public override ISection GetSection(double relativeLocation)
    {
        return new WeldedISection(Depth(relativeLocation), b, tw, tf);
    }

    /// <summary>
    /// Requires both end depths to hold two flange thicknesses and the flange width to be at least
    /// the web thickness. For example, h1 = 20 mm with tf = 14 mm fails because 20 − 28 &lt; 0.
    /// </summary>
    private protected override bool GeometryIsValid()
    {
        if (h0 - (2 * tf) < 0 || h1 - (2 * tf) < 0)
        {
            return false;
        }

        if (b - tw < 0)
        {
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// Builds three filled rectangles: the bottom flange (z 0..tf), the web (z tf..depth−tf,
    /// centred in y) and the top flange. The y range runs over 0..b and z over 0..depth before
    /// recentring.
    /// </summary>
    private protected override Shape GetShape(double relativeLocaiton)
    {
        double depth = GetDepth(relativeLocaiton);

        List<double> yNodes = new()
        {
            0,
            (b - tw) / 2,
            (b + tw) / 2,
            b
        };


        // These z nodes assume depth ≥ 2·tf, which is the rule GeometryIsValid checks at both
        // ends.
        List<double> z_Nodes = new()
        {
            0,
            tf,
            depth - tf,
            depth
        };

        List<Coordinate> nodes = new ()
        {
            new Coordinate(yNodes[0], z_Nodes[0]), //0
            new Coordinate(yNodes[0], z_Nodes[1]), //1
            new Coordinate(yNodes[1], z_Nodes[1]), //2
            new Coordinate(yNodes[1], z_Nodes[2]), //3
            new Coordinate(yNodes[0], z_Nodes[2]), //4
            new Coordinate(yNodes[0], z_Nodes[3]), //5
            new Coordinate(yNodes[3], z_Nodes[3]), //6
            new Coordinate(yNodes[3], z_Nodes[2]), //7
            new Coordinate(yNodes[2], z_Nodes[2]), //8
            new Coordinate(yNodes[2], z_Nodes[1]), //9
            new Coordinate(yNodes[3], z_Nodes[1]), //10
            new Coordinate(yNodes[3], z_Nodes[0])  //11
        };

        List<List<Line>> contourLinesList = new()
        {
            new ()
            {
                // Edges shared between flange and web are marked Internal. The flange edges
                // meeting the web are split at the web corners (nodes 2, 9, 3, 8) so each shared
                // segment matches the web exactly.
                new StraightLine(nodes[0], nodes[1], LineType.ExternalLeft),
                new StraightLine(nodes[1], nodes[2], LineType.ExternalLeft),
                new StraightLine(nodes[2], nodes[9], LineType.Internal),
                new StraightLine(nodes[9], nodes[10], LineType.ExternalRight),
                new StraightLine(nodes[10], nodes[11], LineType.ExternalRight),
                new StraightLine(nodes[11], nodes[0],LineType.ExternalBottom)
            },
            new ()
            {
                new StraightLine(nodes[2], nodes[3], LineType.ExternalLeft),
                new StraightLine(nodes[3], nodes[8], LineType.Internal),
                new StraightLine(nodes[8], nodes[9], LineType.ExternalRight),
                new StraightLine(nodes[9], nodes[2], LineType.Internal)
            },

            new ()
            {
                new StraightLine(nodes[3], nodes[4], LineType.ExternalLeft),
                new StraightLine(nodes[4], nodes[5], LineType.ExternalLeft),
                new StraightLine(nodes[5], nodes[6], LineType.ExternalTop),
                new StraightLine(nodes[6], nodes[7], LineType.ExternalRight),
                new StraightLine(nodes[7], nodes[8], LineType.ExternalRight),
                new StraightLine(nodes[8], nodes[3],LineType.Internal)
            },
        };

        // The outer shape has no contour of its own and only groups the three sub-shapes.
        Shape I_Shape = new (new List<Line>(),ShapeType.Filled, new List<Shape>()
        { 
            new (contourLinesList[0], ShapeType.Filled),
            new (contourLinesList[1], ShapeType.Filled),
            new (contourLinesList[2], ShapeType.Filled)
        });

        // Moves the coordinates so the origin sits at the centroid, which is the reference used by
        // the inertia and plastic-axis queries.
        I_Shape.MoveCenterToCentroid();

        return I_Shape;
    }

    /// <summary>
    /// Values of relativeLocation outside 0..1 are not clamped. With the defaults, relativeLocation
    /// 0.5 gives 0.5 + (0.25 − 0.5)·0.5 = 0.375 m.
    /// </summary>
    private protected override double GetDepth(double relativeLocation)
    {
        //h(x) = h0 + (h1 - h0) * (x / L) 
        return h0 + (h1 - h0) * relativeLocation;
    }

    /// <summary>
    /// GetA and the other shape-based getters rebuild the full polygon on every call.
    /// </summary>
    private protected override double GetA(double relativeLocation)
    {
        return GetShape(relativeLocation).A();
    }

    private protected override double GetStrongAxisShearArea(double relativeLocation)
    {
        // Clear web height times web thickness. With the defaults at the start, (0.5 − 0.028)·0.01
        // = 0.00472 m².
        return (Depth(relativeLocation) - (2 * tf)) * tw;
    }

    private protected override double GetWeakAxisShearArea(double relativeLocation)
    {
        // Whatever area lies outside the strong-axis shear area, mostly the two flanges, is
        // counted as weak-axis shear area.
        return A(relativeLocation) - StrongAxisShearArea(relativeLocation);
    }

    private protected override double GetIy(double relativeLocation)
    {
        return GetShape(relativeLocation).Iy();
    }

    private protected override double GetIz(double relativeLocation)
    {
        return GetShape(relativeLocation).Iz();
    }

    private protected override double GetIyz(double relativeLocation)
    {
        return -GetShape(relativeLocation).Iyz();
    }

    private protected override double GetW_ply(double relativeLocation)
    {
        return GetShape(relativeLocation).W_ply();
    }

    private protected override double GetW_plz(double relativeLocation)
    { 
        return GetShape(relativeLocation).W_plz();
    }

    /// <summary>
    /// Sums b·t³/3 for each flange, with the thickness projected by the cosine of its slope, plus
    /// (depth − tf)·tw³/3 for the web. With the defaults at the start and zero angles, this gives
    /// (2·0.2·0.014³ + 0.486·0.01³)/3 ≈ 5.28e-7 m⁴.
    /// </summary>
    private protected override double GetIt(double relativeLocation, double length, TaperingReferenceLine taperingReferenceLine)
    {
        double depth = GetDepth(relativeLocation);

        double top_Flange_Tappering_Angle = GetTopFlangeTapperingAngle(length, taperingReferenceLine);

        double bottom_Flange_Tappering_Angle = GetBottomFlangeTapperingAngle(length, taperingReferenceLine);

        return 1.0 / 3 * (b * Math.Pow(tf * Math.Cos(top_Flange_Tappering_Angle), 3) +
                        b * Math.Pow(tf * Math.Cos(bottom_Flange_Tappering_Angle), 3) +
                        (depth - tf) * Math.Pow(tw, 3));
    }
    
    private protected override double GetIomega(double relativeLocation, double length, TaperingReferenceLine taperingReferenceLine)
    {
        // Here depth is the flange centreline distance h − tf rather than the overall depth.
        double depth = GetDepth(relativeLocation) - tf;

        double distance_to_Bottom_Flange = GetDistanceToBottomFlange(relativeLocation);

        double distance_to_Top_Flange = GetDistanceToTopFlange(relativeLocation);

        double top_Flange_Tappering_Angle = GetTopFlangeTapperingAngle(length, taperingReferenceLine);

        double bottom_Flange_Tappering_Angle = GetBottomFlangeTapperingAngle(length, taperingReferenceLine);

        // The top-flange distance is −(h − tf)/2, so the web term reduces to tw³·(h − tf)³/144.
        // With zero angles, the two flange terms together give tf·b³·(h − tf)²/24, plus two
        // b³tf³/144 terms.
        return (Math.Pow(tw, 3) / 36 * (Math.Pow(distance_to_Top_Flange + depth, 3) - Math.Pow(distance_to_Top_Flange, 3)) +
                1.0 / 12 * Math.Pow(distance_to_Top_Flange, 2) * Math.Pow(b, 3) * tf * Math.Pow(Math.Cos(top_Flange_Tappering_Angle), 3) +
                Math.Pow(b * tf, 3) * Math.Pow(Math.Cos(top_Flange_Tappering_Angle), 5) / 144 +
                1.0 / 12 * Math.Pow(distance_to_Bottom_Flange, 2) * Math.Pow(b, 3) * tf * Math.Pow(Math.Cos(bottom_Flange_Tappering_Angle), 3) +
                Math.Pow(b * tf, 3) * Math.Pow(Math.Cos(bottom_Flange_Tappering_Angle), 5) / 144);
    }
    
    private protected override double GetTaperingInducedWarpingInertia(double relativeLocation, double length, TaperingReferenceLine taperingReferenceLine)
    {
        // I_F is the weak-axis inertia of one flange about the web line, b³·tf/12, and is shared
        // by the next three methods.
        double I_F = 1.0 / 12 * Math.Pow(b, 3) * tf;

        double distance_to_Bottom_Flange = GetDistanceToBottomFlange(relativeLocation);

        double distance_to_Top_Flange = GetDistanceToTopFlange(relativeLocation);

        double top_Flange_Tappering_Angle = GetTopFlangeTapperingAngle(length, taperingReferenceLine);

        double bottom_Flange_Tappering_Angle = GetBottomFlangeTapperingAngle(length, taperingReferenceLine);

        double shear_Center_Angle = GetShearCenterAngle(length, taperingReferenceLine);

        // With a web-centreline reference, the shear-centre angle is zero and both flange angles
        // are equal. The distances are ±(h − tf)/2, so this reduces to 2·I_F·(h − tf)·cos³α·tanα.
        return 2 * (-I_F * distance_to_Top_Flange * Math.Pow(Math.Cos(top_Flange_Tappering_Angle), 3) * Math.Tan(top_Flange_Tappering_Angle + shear_Center_Angle) +
               I_F * distance_to_Bottom_Flange * Math.Pow(Math.Cos(bottom_Flange_Tappering_Angle), 3) * Math.Tan(bottom_Flange_Tappering_Angle - shear_Center_Angle));
    }
    
    private protected override double GetTaperingInertia(double relativeLocation, double length, TaperingReferenceLine taperingReferenceLine)
    {
        double I_F = 1.0 / 12 * Math.Pow(b, 3) * tf;

        double top_Flange_Tappering_Angle = GetTopFlangeTapperingAngle(length, taperingReferenceLine);

        double bottom_Flange_Tappering_Angle = GetBottomFlangeTapperingAngle(length, taperingReferenceLine);

        double shear_Center_Angle = GetShearCenterAngle(length, taperingReferenceLine);

        // Both flange terms are squared, so each contributes positively whatever the sign of its
        // angle.
        return 4 * (I_F * Math.Pow(Math.Cos(top_Flange_Tappering_Angle), 3) * Math.Pow(Math.Tan(top_Flange_Tappering_Angle + shear_Center_Angle), 2) +
                    I_F * Math.Pow(Math.Cos(bottom_Flange_Tappering_Angle), 3) * Math.Pow(Math.Tan(bottom_Flange_Tappering_Angle - shear_Center_Angle), 2));
    }
    
    private protected override double GetTaperingInducedBendingInertia(double relativeLocation, double length, TaperingReferenceLine taperingReferenceLine)
    {
        double I_F = 1.0 / 12 * Math.Pow(b, 3) * tf;

        double top_Flange_Tappering_Angle = GetTopFlangeTapperingAngle(length, taperingReferenceLine);

        double bottom_Flange_Tappering_Angle = GetBottomFlangeTapperingAngle(length, taperingReferenceLine);

        double shear_Center_Angle = GetShearCenterAngle(length, taperingReferenceLine);

        // For a web-centreline reference, the flange angles are equal and the shear-centre angle
        // is zero, so the two terms cancel to zero.
        return 2 * (I_F * Math.Pow(Math.Cos(top_Flange_Tappering_Angle), 3) * Math.Tan(top_Flange_Tappering_Angle + shear_Center_Angle) -
               I_F * Math.Pow(Math.Cos(bottom_Flange_Tappering_Angle), 3) * Math.Tan(bottom_Flange_Tappering_Angle - shear_Center_Angle));
    }
    
    private protected override double GetWarpingInducedBendingInertia(double relativeLocation, double length, TaperingReferenceLine taperingReferenceLine)
    {
        double I_F = 1.0 / 12 * Math.Pow(b, 3) * tf;

        double top_Flange_Tappering_Angle = GetTopFlangeTapperingAngle(length, taperingReferenceLine);

        double bottom_Flange_Tappering_Angle = GetBottomFlangeTapperingAngle(length, taperingReferenceLine);

        double distance_to_Bottom_Flange = GetDistanceToBottomFlange(relativeLocation);

        double distance_to_Top_Flange = GetDistanceToTopFlange(relativeLocation);

        // The flange distances have opposite signs, so this sums to zero when both flange angles
        // are equal, as with a web-centreline reference.
        return (-I_F * distance_to_Top_Flange * Math.Pow(Math.Cos(top_Flange_Tappering_Angle), 3) -
                I_F * distance_to_Bottom_Flange * Math.Pow(Math.Cos(bottom_Flange_Tappering_Angle), 3));
    }
    
    private protected override double GetZpl(double relativeLocation)
    {
        return GetShape(relativeLocation).GetPlasticNeaturalAxisZ();
    }
    
    private protected override double GetYpl(double relativeLocation)
    {
        return GetShape(relativeLocation).GetPlasticNeaturalAxisY();
    }

    /// <summary>
    /// Delegates to the uniform WeldedISection at that location, so indices match its stress point
    /// order.
    /// </summary>
    private protected override List<StressPoint> GetStressPoints(double relativeLocation)
    {
        return GetSection(relativeLocation).StressPoints;
    }
    
    /// <summary>
    /// Pairs stress points into four outstand flange panels of thickness tf and one internal web
    /// panel of thickness tw. The web panel is returned last.
    /// </summary>
    private protected override List<Models.Sections.SubPanels.ISubPanel> GetSubPanels(double relativeLocation)
    {
        List<StressPoint> stress_Points = StressPoints(relativeLocation);

        Models.Sections.SubPanels.ISubPanel subPanel1 = new Models.Sections.SubPanels.OutstandFlange(tf, stress_Points[1], stress_Points[0]);
        Models.Sections.SubPanels.ISubPanel subPanel2 = new Models.Sections.SubPanels.OutstandFlange(tf, stress_Points[3], stress_Points[4]);
        Models.Sections.SubPanels.ISubPanel subPanel3 = new Models.Sections.SubPanels.InternalPart(tw, stress_Points[11], stress_Points[10]);
        Models.Sections.SubPanels.ISubPanel subPanel4 = new Models.Sections.SubPanels.OutstandFlange(tf, stress_Points[6], stress_Points[5]);
        Models.Sections.SubPanels.ISubPanel subPanel5 = new Models.Sections.SubPanels.OutstandFlange(tf, stress_Points[8], stress_Points[9]);

        return new List<Models.Sections.SubPanels.ISubPanel>() { subPanel1, subPanel2, subPanel4, subPanel5, subPanel3 };
    }

    /// <summary>
    /// The flange centrelines lie half the centreline distance from the mid-depth, with the top
    /// flange on the negative side.
    /// </summary>
    private protected override double GetDistanceToTopFlange(double relativeLocation)
    {
        return -(Depth(relativeLocation) - tf) / 2;
    }

    private protected override double GetDistanceToBottomFlange(double relativeLocation)
    {
        return (Depth(relativeLocation) - tf) / 2;
    }

    /// <summary>
    /// Returns the slope of the bottom flange centreline over the member length. With h0 = 0.5, h1
    /// = 0.25 and tf = 0.014, a web-centreline reference gives heights 0.243 and 0.118, and over 5
    /// m the slope is atan(0.025). With a top-flange reference, the full 0.25 m depth change goes
    /// to this flange. With a bottom-flange reference, both heights are equal and the angle is
    /// zero.
    /// </summary>
    private protected override double GetBottomFlangeTapperingAngle(double length, TaperingReferenceLine taperingReferenceLine)
    {
        double height_1 = 0;
        double height_2 = 0;

        switch (taperingReferenceLine)
        {
            case TaperingReferenceLine.TopFlange:
                height_1 = h0 - (Math.Min(h0, h1) / 2) - (tf / 2);
                height_2 = h1 - (Math.Min(h0, h1) / 2) - (tf / 2);
                break;
            case TaperingReferenceLine.BottomFlange:
                height_1 = (Math.Min(h0, h1) / 2) - (tf / 2);
                height_2 = (Math.Min(h0, h1) / 2) - (tf / 2);
                break;
            case TaperingReferenceLine.WebCenterline:
            default:
                height_1 = (h0 - tf) / 2;
                height_2 = (h1 - tf) / 2;
                break;
        }
        return Math.Atan((height_1 - height_2) / length);
    }
    
    /// <summary>
    /// Mirrors the bottom-flange calculation with negative heights, and subtracts in the opposite
    /// order so a shrinking depth gives the same sign. A top-flange reference gives equal heights
    /// and a zero angle.
    /// </summary>
    private protected override double GetTopFlangeTapperingAngle(double length, TaperingReferenceLine taperingReferenceLine)
    {
        double height_1 = 0;
        double height_2 = 0;

        switch (taperingReferenceLine)
        {
            case TaperingReferenceLine.TopFlange:
                height_1 = -(Math.Min(h0, h1) / 2) + (tf / 2);
                height_2 = -(Math.Min(h0, h1) / 2) + (tf / 2);
                break;
            case TaperingReferenceLine.BottomFlange:
                height_1 = -h0 + (tf / 2) + (Math.Min(h0, h1) / 2);
                height_2 = -h1 + (tf / 2) + (Math.Min(h0, h1) / 2);
                break;
            case TaperingReferenceLine.WebCenterline:
            default: 
                height_1 = -(h0 - tf) / 2;
                height_2 = -(h1 - tf) / 2;
                break;
        }

        return Math.Atan((height_2 - height_1) / length);
    }
    
    /// <summary>
    /// Slope of the shear centre relative to the held flange, from the distance between that
    /// flange's outer fibre and the shear centre at the start (0) and end (1). A web-centreline
    /// reference gives zero.
    /// </summary>
    private protected override double GetShearCenterAngle(double length, TaperingReferenceLine taperingReferenceLine)
    {
        switch (taperingReferenceLine)
        {
            case TaperingReferenceLine.TopFlange:
                double a1 = Shape(1).MaxZ() - ShearCenter(1).z;
                double a2 = Shape(0).MaxZ() - ShearCenter(0).z;
                return -Math.Atan((a1 - a2) / length);
            case TaperingReferenceLine.BottomFlange:
                double b1 = -Shape(1).MinZ() + ShearCenter(1).z;
                double b2 = -Shape(0).MinZ() + ShearCenter(0).z;
                return Math.Atan((b1 - b2) / length);
            case TaperingReferenceLine.WebCenterline:
            default:
                return 0;
        }
    }

    #endregion Private protected methods
}

/*
 * Builds a rectangular reinforced-concrete section from height, width, material, bars, stirrups
 * and cover, and answers the geometric and reinforcement questions the design checks ask of it.
 * The factory methods turn a single stirrup into one closed two-legged stirrup and delegate to the
 * main constructor. That constructor normalises the stirrup list, settles the stirrup spacing,
 * places the four edge lines, and only then builds the calculator service and flags which bars may
 * take compression, since that last step reads the spacing. Outline and bar shapes, validity,
 * areas, inertias, shear legs and the fire point T are all derived from the same centred
 * coordinates.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.EN1992_1_1.Section9_DetailingOfMember;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.Drawings;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.Models.ConcreteSections;

/// <summary>
/// Rectangular reinforced-concrete section centred on the origin, with y horizontal (Width) and z
/// vertical (Height). Columns, beams and walls (per unit width) use it.
/// </summary>
public class RectangularConcreteSection : IConcreteSection
{
    public static RectangularConcreteSection Create(double height, double width,
        ConcreteMaterial concreteMaterial, List<LongitudinalReinforcement> longitudinalReinforcements,
        ShearReinforcement? shearReinforcement, double concreteCover, double? spacingOfStirrups = null)
    {
        return Create(height, width, concreteMaterial, longitudinalReinforcements, shearReinforcement, new ConcreteCoverModel(concreteCover), spacingOfStirrups);
    }

    /// <summary>
    /// A given stirrup becomes one closed two-legged stirrup inside the cover.
    /// </summary>
    public static RectangularConcreteSection Create(double height, double width,
        ConcreteMaterial concreteMaterial, List<LongitudinalReinforcement> longitudinalReinforcements,
        ShearReinforcement? shearReinforcement, ConcreteCoverModel concreteCover, double? spacingOfStirrups = null)
    {
        // With no stirrup given the list stays empty, so the section is built without shear
        // reinforcement.
        var shearReinforcements = new List<RectangularShearReinforcement>();
        if (shearReinforcement != null)
        {
            // The layup service returns the bottom-left and top-right corners of the stirrup,
            // computed from the outer size and the cover.
            var (bottomLeft, topRight) = new ShearReinforcementLayupService().Get2LeggedShearReinforcementLayupRectangularConcreteSection(height, width, concreteCover);
            shearReinforcements.Add(new RectangularShearReinforcement(shearReinforcement, bottomLeft, topRight));
        }
        return new RectangularConcreteSection(height, width, concreteMaterial, longitudinalReinforcements, shearReinforcements, concreteCover, spacingOfStirrups);
    }

    /// <summary>
    /// A wall strip of the given thickness (Height) and a width of 1.
    /// </summary>
    public static RectangularConcreteSection CreateUnitWidth(double thickness,
        ConcreteMaterial concreteMaterial, List<LongitudinalReinforcement> longitudinalReinforcements,
        ShearReinforcement? shearReinforcement, ConcreteCoverModel concreteCover, double? spacingOfStirrups = null)
    {
        // With a width of 1, Ac equals the thickness, so a 0.2 thick wall gives Ac = 0.2 per unit
        // width.
        return Create(thickness, 1, concreteMaterial, longitudinalReinforcements, shearReinforcement, concreteCover, spacingOfStirrups);
    }

    public RectangularConcreteSection(double height, double width,
        ConcreteMaterial concreteMaterial, List<LongitudinalReinforcement> longitudinalReinforcements,
        List<RectangularShearReinforcement>? shearReinforcements, double concreteCover, double? spacingOfStirrups = null)
        : this(height, width, concreteMaterial, longitudinalReinforcements, shearReinforcements, new ConcreteCoverModel(concreteCover), spacingOfStirrups)
    {
    }

    public RectangularConcreteSection(double height, double width,
        ConcreteMaterial concreteMaterial, List<LongitudinalReinforcement> longitudinalReinforcements,
        List<RectangularShearReinforcement>? shearReinforcements, ConcreteCoverModel concreteCover, double? spacingOfStirrups = null)
    {
        Height = height;
        Width = width;
        Material = concreteMaterial;
        LongitudinalReinforcements = longitudinalReinforcements;
        // The list passed in is stored itself rather than copied, so removing null entries on the
        // next line also changes the caller's list.
        ShearReinforcements = shearReinforcements ?? new List<RectangularShearReinforcement>();
        ShearReinforcements.RemoveAll(item => item == null);
        ConcreteCover = concreteCover;
        // When stirrups are present but have different spacings, GetS throws while deriving the
        // spacing, so construction fails.
        SpacingOfStirrups = spacingOfStirrups;
        // With stirrups and no spacing given, the stirrups' own spacing is used.
        if (SpacingOfStirrups == null && ShearReinforcements.Any()) { SpacingOfStirrups = GetS(); }
        // The edge lines must have coordinates before anything reads them, such as Shapes,
        // GetAslInTension or the calculator service.
        SetOuterGeometryLines();
        ConcreteSectionCalculatorService = new ConcreteSectionCalculatorService(this);
        // Runs last because it is given SpacingOfStirrups, which may have only just been derived
        // from the stirrups.
        CompressionLongitudinalReinforcement.SetCompressionAllowedInLongitudinalReinforcement(this, SpacingOfStirrups);
    }

    public double Height { get; }
    public double Width { get; }
    public ConcreteMaterial Material { get; }
    /// <summary>
    /// Stored as passed, not copied; the geometry methods below read the list live.
    /// </summary>
    public List<LongitudinalReinforcement> LongitudinalReinforcements { get; private set; }
    public List<RectangularShearReinforcement> ShearReinforcements { get; }
    public ConcreteCoverModel ConcreteCover { get; }
    public double MinimumConcreteCover => ConcreteCover.GetMinConcreteCover();
    public double? SpacingOfStirrups { get; }

    /// <summary>
    /// Carried over to the reduced fire section and its clones.
    /// </summary>
    public bool EdgeSet { get; set; }

    /// <summary>
    /// Gross area and perimeter, bars not subtracted: 0.5 high by 0.3 wide gives Ac = 0.15 and u =
    /// 1.6.
    /// </summary>
    public double Ac => Height * Width;
    public double u => 2 * (Height + Width);

    /// <summary>
    /// Created empty and filled by SetOuterGeometryLines; the instances never change, so they can
    /// be compared by reference.
    /// </summary>
    public StraightLine ConcreteLeftLine { get; } = new StraightLine(null, null);
    public StraightLine ConcreteTopLine { get; } = new StraightLine(null, null);
    public StraightLine ConcreteRightLine { get; } = new StraightLine(null, null);
    public StraightLine ConcreteBottomLine { get; } = new StraightLine(null, null);

    public ConcreteSectionCalculatorService ConcreteSectionCalculatorService { get; }

    private List<Shape>? _shapes;
    /// <summary>
    /// Built on first read and then reused, so bars or stirrups changed afterwards do not appear in
    /// the cached shapes.
    /// </summary>
    public List<Shape> Shapes => _shapes ??= GetShapes();

    private string _invalidGeometryMessage = "";
    /// <summary>
    /// Each read reruns every check, so the result follows the current state of the section.
    /// </summary>
    public bool IsGeometryValid => isGeometryValid();
    public string InvalidGeometryMessage
    {
        get
        {
            // The checks are rerun so the message matches the current state, not an earlier call.
            isGeometryValid();
            return _invalidGeometryMessage;
        }
    }

    /// <summary>
    /// The edges run clockwise from the bottom-left corner: left, top, right, bottom.
    /// </summary>
    private void SetOuterGeometryLines()
    {
        // For a width of 0.3 and height of 0.5 the corners are (±0.15, ±0.25), with bottom-left at
        // (-0.15, -0.25).
        var bottomLeft = new Coordinate(-Width / 2, -Height / 2);
        var topLeft = new Coordinate(-Width / 2, Height / 2);
        var topRight = new Coordinate(Width / 2, Height / 2);
        var bottomRight = new Coordinate(Width / 2, -Height / 2);
        ConcreteLeftLine.SetCoordinates(bottomLeft, topLeft);
        ConcreteTopLine.SetCoordinates(topLeft, topRight);
        ConcreteRightLine.SetCoordinates(topRight, bottomRight);
        ConcreteBottomLine.SetCoordinates(bottomRight, bottomLeft);
    }

    /// <summary>
    /// The outline reuses the section's own edge lines, so effective widths can be matched to an
    /// edge by identity.
    /// </summary>
    public List<Shape> GetOuterGeometryShapes()
    {
        // A new list is made on each call, but it holds the same line instances.
        return new List<Shape> { new Shape(ShapeType.Concrete, new List<Line> { ConcreteLeftLine, ConcreteTopLine, ConcreteRightLine, ConcreteBottomLine }) };
    }

    private List<Shape> GetShapes()
    {
        var shapes = new List<Shape>();
        shapes.AddRange(GetOuterGeometryShapes());
        foreach (var shearReinforcement in ShearReinforcements)
        {
            shapes.AddRange(shearReinforcement.GetShapes());
        }
        foreach (var reinforcement in LongitudinalReinforcements)
        {
            // Each bar is drawn as a circle of nominal diameter, built from two half-circle arcs
            // between its leftmost and rightmost points at bar height.
            double diameter = reinforcement.Rebar.NominelDiameter;
            double z = reinforcement.zPosition;
            // A bar at y = 0.1 with diameter 0.02 gives y1 = 0.09 and y2 = 0.11.
            double y1 = reinforcement.yPosition - diameter / 2;
            double y2 = reinforcement.yPosition + diameter / 2;
            shapes.Add(new Shape(ShapeType.LongitudinalReinforcement, new List<Line>
            {
                new CurvedLine(diameter / 2, new Coordinate(y1, z), new Coordinate(y2, z)),
                new CurvedLine(diameter / 2, new Coordinate(y2, z), new Coordinate(y1, z)),
            }));
        }
        return shapes;
    }

    /// <summary>
    /// The checks run in order and stop at the first failure; on success the message is cleared.
    /// </summary>
    private bool isGeometryValid()
    {
        // NaN needs its own test because NaN <= 0 is false.
        if (Height <= 0 || double.IsNaN(Height)) { _invalidGeometryMessage = $"Height is invalid - '{Height}'"; return false; }
        if (Width <= 0 || double.IsNaN(Width)) { _invalidGeometryMessage = $"Width is invalid - '{Width}'"; return false; }
        // Null is tested first so the later cover checks can read its properties.
        if (ConcreteCover == null || ConcreteCover.GetMinConcreteCover() < 0 || double.IsNaN(ConcreteCover.GetMinConcreteCover())) { _invalidGeometryMessage = $"Concrete Cover is invalid - '{ConcreteCover}'"; return false; }
        // Opposite covers must leave concrete between them: height 0.3 with top and bottom covers
        // of 0.15 each fails.
        if (ConcreteCover.Top + ConcreteCover.Bottom >= Height || 2 * ConcreteCover.Sides >= Width) { _invalidGeometryMessage = $"Concrete Cover is too large compared to Height/Width - '{ConcreteCover}'"; return false; }

        foreach (var reinforcement in LongitudinalReinforcements ?? new List<LongitudinalReinforcement>())
        {
            // The outside test uses the actual diameter, not the nominal one: in a width of 0.3, a
            // bar at y = 0.14 with radius 0.012 reaches 0.152 > 0.15 and fails.
            if (reinforcement.Rebar.NominelDiameter <= 0) { _invalidGeometryMessage = $"Rebar size must be a positive value - Size = '{reinforcement.Rebar.NominelDiameter}'"; return false; }
            // The whole bar, not only its centre, must lie within the concrete.
            double radius = reinforcement.Rebar.GetActualDiameter() / 2;
            if (Math.Abs(reinforcement.yPosition) + radius > Width / 2 || Math.Abs(reinforcement.zPosition) + radius > Height / 2)
            {
                _invalidGeometryMessage = $"Rebar is outside concrete section - y = '{reinforcement.yPosition}' z = {reinforcement.zPosition}";
                return false;
            }
        }
        // A null list passes the loop above through the empty fallback and is rejected here.
        if (LongitudinalReinforcements == null || LongitudinalReinforcements.Count == 0) { _invalidGeometryMessage = "No longitudinal reinforcement"; return false; }
        foreach (var item in ShearReinforcements)
        {
            if (item.Rebar.NominelDiameter <= 0) { _invalidGeometryMessage = $"Rebar size must be a positive value - Size = '{item.Rebar.NominelDiameter}'"; return false; }
            // Fails when the stirrup cannot be bent around the minimum mandrel diameter.
            if (!item.IsValidForMandrel) { _invalidGeometryMessage = "Shear reinforcement can not satisfy minimum mandrel diameter"; return false; }
        }
        _invalidGeometryMessage = "";
        return true;
    }

    public double GetdRebarFromTop(LongitudinalReinforcement longitudinalReinforcement)
    {
        // Depth from the top face: height 0.5 and bar z = -0.2 give 0.45.
        return Height / 2 - longitudinalReinforcement.zPosition;
    }

    public double GetdRebarFromRight(LongitudinalReinforcement longitudinalReinforcement)
    {
        // Same measure horizontally, from the right face: width 0.3 and bar y = -0.1 give 0.25.
        return Width / 2 - longitudinalReinforcement.yPosition;
    }

    /// <summary>
    /// Shear about z is carried by the width, shear about y by the height.
    /// </summary>
    public double GetBwShearZ() => Width;

    /// <summary>
    /// Height is used as the web width for shear acting along y.
    /// </summary>
    public double GetBwShearY() => Height;

    public double GetAslInTension(MomentValueType momentValueType, double neutralAxisDepth)
    {
        // Passes the top-left corner (start of the top line), the bottom-left corner (end of the
        // bottom line) and the height to the shared interface routine.
        return ((IConcreteSection)this).GetAslInTension(momentValueType, neutralAxisDepth, ConcreteTopLine.Start, ConcreteBottomLine.End, Height);
    }

    public List<LongitudinalReinforcement> GetLongitudinalReinforcementInTension(MomentValueType momentValueType, double neutralAxisDepth)
    {
        return ((IConcreteSection)this).GetLongitudinalReinforcementInTension(momentValueType, neutralAxisDepth, ConcreteTopLine.Start, ConcreteBottomLine.End, Height);
    }

    public double GetfykShear()
    {
        // The stirrups are cast to their base type so the shared interface routine can read their
        // fyk.
        return ((IConcreteSection)this).GetfykShear(ShearReinforcements.Cast<ShearReinforcement>().ToList());
    }

    /// <summary>
    /// A section allows only one stirrup spacing; mixed spacings throw, and no stirrups gives NaN.
    /// </summary>
    public double GetS()
    {
        if (ShearReinforcements.Any())
        {
            // Spacings are compared exactly, so 0.2 and 0.2 pass and 0.2 and 0.15 throw.
            if (ShearReinforcements.TrueForAll(item => item.Spacing == ShearReinforcements.First().Spacing)) return ShearReinforcements.First().Spacing;
            throw new Exception("Spacing of stirrups must be same for alle stirrups on section");
        }
        return double.NaN;
    }

    public double GetShearReinforcementRebarArea()
    {
        return ShearReinforcements.GetShearReinforcementRebarArea();
    }

    public double GetMaxDistanceBetweenShearReinforcementLegs()
    {
        if (ShearReinforcements.Any())
        {
            // Collects the distinct y values of all stirrup corner centres in ascending order and
            // hands them to FindLargestDifference.
            var yValues = ShearReinforcements.SelectMany(item => item.CenterCornerCoordinates).Select(item => item.y).Distinct().OrderBy(item => item).ToList();
            return ((IConcreteSection)this).FindLargestDifference(yValues);
        }
        // Without stirrups there are no legs to measure, so this throws instead of returning a
        // value.
        throw new Exception("Max distance between shear legs cannot be found when no shear reinforcement is present");
    }

    /// <summary>
    /// Vertical legs: every stirrup spanning the full inner height adds two legs.
    /// </summary>
    public double GetAswZShear()
    {
        // A single stirrup counts as full height whatever its corners are.
        if (ShearReinforcements.Count == 1) return ShearReinforcements[0].Rebar.As * 2;
        // Rounding both sides to 8 decimals keeps small floating errors from dropping a
        // full-height stirrup; height 0.5 with covers of 0.03 requires an outer stirrup height of
        // at least 0.44.
        return ShearReinforcements.Where(item => Math.Round(item.OuterCornerCoordinateTopLeft.z - item.OuterCornerCoordinateBottomLeft.z, 8) >= Math.Round(Height - ConcreteCover.Top - ConcreteCover.Bottom, 8))
            .Sum(item => item.Rebar.As * 2);
    }

    /// <summary>
    /// Horizontal legs: every stirrup spanning the full inner width adds two legs.
    /// </summary>
    public double GetAswYShear()
    {
        if (ShearReinforcements.Count == 1) return ShearReinforcements[0].Rebar.As * 2;
        // Same rule across the width, against the width minus twice the side cover.
        return ShearReinforcements.Where(item => Math.Round(item.OuterCornerCoordinateTopRight.y - item.OuterCornerCoordinateTopLeft.y, 8) >= Math.Round(Width - 2 * ConcreteCover.Sides, 8))
            .Sum(item => item.Rebar.As * 2);
    }

    /// <summary>
    /// Torsion uses one leg of the outer (perimeter) stirrup.
    /// </summary>
    public double GetAswTorsion()
    {
        if (!ShearReinforcements.Any()) return 0;
        if (ShearReinforcements.Count == 1) return ShearReinforcements[0].Rebar.As;
        // The outer corner with the smallest z, then the smallest y, is the bottom-left corner;
        // the stirrup that owns it is taken as the perimeter stirrup.
        var lowerCoordinate = ShearReinforcements.SelectMany(item => item.OuterCornerCoordinates).OrderBy(item => item.z).ThenBy(item => item.y).First();
        return ShearReinforcements.Find(item => item.OuterCornerCoordinates.Contains(lowerCoordinate)).Rebar.As;
    }

    /// <summary>
    /// Bars whose centre lies within the wall thickness tef of the nearest edge.
    /// </summary>
    public List<LongitudinalReinforcement> GetPerimeterReinforcement(List<EffectiveWidth> effectiveWidths)
    {
        var result = new List<LongitudinalReinforcement>();
        if (effectiveWidths == null || !effectiveWidths.Any()) return result;
        // The smallest tef of all effective widths is used for every edge.
        var tef = effectiveWidths.Min(item => item.tef);
        foreach (var reinforcement in LongitudinalReinforcements)
        {
            // Distance from the bar centre to the nearest face: width 0.4 and y = 0.15 give 0.05,
            // which is within a tef of 0.08, so the bar is included.
            double distanceToEdge = Math.Min(Width / 2 - Math.Abs(reinforcement.yPosition), Height / 2 - Math.Abs(reinforcement.zPosition));
            if (distanceToEdge <= tef) result.Add(reinforcement);
        }
        return result;
    }

    public List<LongitudinalReinforcement> GetCornerConfinedLongitudinalReinforcement()
    {
        return ShearReinforcements.GetCornerConfinedLongitudinalReinforcement(LongitudinalReinforcements);
    }

    public bool IsLongitudinalReinforcementCornerConfined(LongitudinalReinforcement longitudinalReinforcement)
    {
        return ShearReinforcements.IsLongitudinalReinforcementCornerConfined(longitudinalReinforcement);
    }

    public bool IsLongitudinalReinforcementOnShearReinforcement(LongitudinalReinforcement longitudinalReinforcement)
    {
        return ShearReinforcements.IsLongitudinalReinforcementOnShearReinforcement(longitudinalReinforcement);
    }

    /// <summary>
    /// Only the bar centre is tested; a centre on an edge counts as outside.
    /// </summary>
    public bool IsRebarOutsideConcreteSection(LongitudinalReinforcement longitudinalReinforcement)
    {
        // Because the test uses >=, a bar centred exactly on an edge counts as outside.
        return Math.Abs(longitudinalReinforcement.yPosition) >= Width / 2 || Math.Abs(longitudinalReinforcement.zPosition) >= Height / 2;
    }

    public bool IsShearReinforced()
    {
        return ShearReinforcements.IsShearReinforced();
    }

    /// <summary>
    /// Gross second moments of area of the concrete about the centre.
    /// </summary>
    public double GetIcY() => Width * Math.Pow(Height, 3) / 12;

    /// <summary>
    /// Bending about z uses the width cubed: h = 0.5, b = 0.3 give 0.5·0.027/12 = 0.001125.
    /// </summary>
    public double GetIcZ() => Height * Math.Pow(Width, 3) / 12;

    /// <summary>
    /// Second moments of area of the bars about the centre; bar self-inertia is left out.
    /// </summary>
    public double GetIsY() => LongitudinalReinforcements.Sum(item => item.Rebar.As * Math.Pow(item.zPosition, 2));

    /// <summary>
    /// A bar of As 314e-6 at y = 0.2 adds 314e-6·0.04 = 1.256e-5.
    /// </summary>
    public double GetIsZ() => LongitudinalReinforcements.Sum(item => item.Rebar.As * Math.Pow(item.yPosition, 2));

    /// <summary>
    /// Clear distances from the faces of each bar to each straight edge of the outline.
    /// </summary>
    public List<double> GetMinDistanceFromLongitudinalReinforcementToEdge()
    {
        var distances = new List<double>();
        foreach (var item in LongitudinalReinforcements)
        {
            // Each bar adds two entries, one to the nearer side face and one to the nearer top or
            // bottom face, measured with the actual radius; height 0.5, z = -0.2 and radius 0.01
            // give 0.04.
            double radius = item.Rebar.GetActualRadius();
            distances.Add(Width / 2 - Math.Abs(item.yPosition) - radius);
            distances.Add(Height / 2 - Math.Abs(item.zPosition) - radius);
        }
        return distances;
    }

    /// <summary>
    /// The point dTmax = min(0.125·min(b, h), 0.05) inside the face that the load angle points
    /// to; an angle of 0 gives (0, -(h/2 - dTmax)).
    /// </summary>
    public Services.GeometryService.Coordinate GetPointTAccEN1992_1_2_2023(double loadAngle)
    {
        // For a section 0.3 by 0.5, dTmax = min(0.0375, 0.05) = 0.0375.
        var dTmax = Math.Min(0.125 * Math.Min(Width, Height), 0.05);
        // Turning the load angle by -π/2 makes an angle of 0 point straight down: direction (0,
        // -1).
        var directionY = Math.Cos(loadAngle - Math.PI / 2);
        var directionZ = Math.Sin(loadAngle - Math.PI / 2);
        // The ray from the centre hits the first face it reaches.
        var scale = Math.Min(Math.Abs(directionY) > 1e-12 ? (Width / 2 - dTmax) / Math.Abs(directionY) : double.MaxValue,
                             Math.Abs(directionZ) > 1e-12 ? (Height / 2 - dTmax) / Math.Abs(directionZ) : double.MaxValue);
        // For the 0.3 by 0.5 section at angle 0, the y component is about 6e-17, below 1e-12, so
        // only the z limit counts, giving scale 0.25 - 0.0375 = 0.2125 and the point (0, -0.2125).
        return new Services.GeometryService.Coordinate(scale * directionY, scale * directionZ);
    }

    public virtual IConcreteSection Clone()
    {
        // Bars, material, stirrups and cover are all cloned, so changing the copy leaves this
        // section untouched; the cached shapes are not copied.
        var clonedLongitudinalReinforcements = LongitudinalReinforcements.Select(item => item.Clone()).ToList();
        // The spacing is passed on explicitly, and the constructor sets the compression flags
        // again on the clone.
        var clone = new RectangularConcreteSection(Height, Width, Material.Clone(), clonedLongitudinalReinforcements, ShearReinforcements.Clone(), ConcreteCover.Clone(), SpacingOfStirrups);
        // The constructor does not set EdgeSet, so it is copied here.
        clone.EdgeSet = EdgeSet;
        return clone;
    }
}

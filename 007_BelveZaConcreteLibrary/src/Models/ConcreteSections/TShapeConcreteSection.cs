/*
 * Models a T-shaped concrete cross-section: a flange of width WidthFlange and thickness
 * ThicknessFlange sitting on a web of width WidthWeb, with total height Height. Coordinates lie in
 * a y–z plane centred at mid-height and mid-web, with y horizontal and z vertical, so the flange
 * top is at z = Height/2 and the web bottom at z = -Height/2. Create turns an optional single
 * stirrup into a rectangular stirrup set inside the web, and the constructor stores the inputs,
 * derives stirrup spacing, fixes the top and bottom edge lines, and only then hands the finished
 * object to the calculator service and the compression setting. Geometry checks, drawable shapes,
 * effective depths and shear and torsion areas all read those same edge lines and reinforcement
 * lists. The web and flange can also be split off as rectangular sections for torsion and
 * temperature work.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl;
using BelveZa.Concrete.Library.EN1992_1_1.Section9_DetailingOfMember;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.Drawings;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Reinforcement;
using System;
using System.Collections.Generic;
using System.Linq;
using BelveZa.Concrete.Library.Services;

namespace BelveZa.Concrete.Library.Models.ConcreteSections;

public class TShapeConcreteSection : IConcreteSection
{
    /// <summary>
    /// Builds the section from at most one stirrup description. A null shearReinforcement gives an
    /// empty stirrup list, so the section is treated as having no shear reinforcement.
    /// </summary>
    public static TShapeConcreteSection Create(double widthFlange, double thicknessFlange, double widthWeb, double height,
        ConcreteMaterial concreteMaterial, List<LongitudinalReinforcement> longitudinalReinforcements,
        ShearReinforcement? shearReinforcement, double concreteCover, double? spacingOfStirrups = null)
    {
        List<RectangularShearReinforcement> rectShearReinforcements = GetRectangularShearReinforcements(widthFlange, thicknessFlange, widthWeb, height, shearReinforcement, concreteCover);
        rectShearReinforcements.Remove(null);
        return new TShapeConcreteSection(widthFlange, thicknessFlange, widthWeb, height, concreteMaterial, longitudinalReinforcements, rectShearReinforcements, concreteCover, spacingOfStirrups);
    }

    /// <summary>
    /// Places the stirrup in the web only, inset by the cover on every side. With WidthWeb 300,
    /// Height 600 and cover 30, the corners are (-120, -270) and (120, 270), so the stirrup spans
    /// the full height but never reaches into the flange overhangs.
    /// </summary>
    private static List<RectangularShearReinforcement> GetRectangularShearReinforcements(double widthFlange, double thicknessFlange, double widthWeb, double height, ShearReinforcement? shearReinforcement, double concreteCover)
    {
        List<RectangularShearReinforcement> rectShearReinforcements = new List<RectangularShearReinforcement>();

        if (shearReinforcement != null)
        {
            RectangularShearReinforcement rectangularShearReinforcement = new RectangularShearReinforcement(shearReinforcement, new Coordinate((-widthWeb / 2) + concreteCover, (-height / 2) + concreteCover), new Coordinate((widthWeb / 2) - concreteCover, (height / 2) - concreteCover));
            rectShearReinforcements.Add(rectangularShearReinforcement);
        }

        return rectShearReinforcements;
    }
    /// <summary>
    /// The order matters here: spacing is derived and the edge lines are given coordinates before
    /// this object is passed to ConcreteSectionCalculatorService and
    /// SetCompressionAllowedInLongitudinalReinforcement.
    /// </summary>
    public TShapeConcreteSection(double widthFlange, double thicknessFlange, double widthWeb, double height,
        ConcreteMaterial concreteMaterial, List<LongitudinalReinforcement> longitudinalReinforcements,
        List<RectangularShearReinforcement> shearReinforcements, double concreteCover, double? spacingOfStirrups = null) 
    {
        WidthFlange = widthFlange;
        ThicknessFlange = thicknessFlange;
        WidthWeb = widthWeb;
        Height = height;
        Material = concreteMaterial;
        LongitudinalReinforcements = longitudinalReinforcements;
        ShearReinforcements = shearReinforcements;
        // The list is cleaned in place, so null entries also disappear from the caller's list
        // object.
        ShearReinforcements?.RemoveAll(item => item == null);
        if (ShearReinforcements != null && ShearReinforcements.Contains(null)) { throw new Exception("Objects in shear reinforcement cannot be null"); }
        ConcreteCover = concreteCover;
        SpacingOfStirrups = spacingOfStirrups;
        // An explicit spacing wins. Otherwise GetS takes the common stirrup spacing, and it throws
        // from the constructor if the stirrups have different spacings.
        if (SpacingOfStirrups == null && ShearReinforcements != null && ShearReinforcements.Any()) { SpacingOfStirrups = GetS(); }
        // ConcreteTopLine and ConcreteBottomLine start with null coordinates and only become
        // usable after this call.
        SetOuterGeometryLines();
        ConcreteSectionCalculatorService = new ConcreteSectionCalculatorService(this);
        CompressionLongitudinalReinforcement.SetCompressionAllowedInLongitudinalReinforcement(this, SpacingOfStirrups);
    }
    public ConcreteMaterial Material { get; }
    /// <summary>
    /// Flange area plus the web below the flange. With 1000 x 200 flange, web 300 and height 600:
    /// 200000 + 300 * 400 = 320000.
    /// </summary>
    public double Ac { get { return WidthFlange * ThicknessFlange + WidthWeb * (Height - ThicknessFlange); } }
    public double ConcreteCover { get; }
    public double MinimumConcreteCover {  get => ConcreteCover; }
    public StraightLine ConcreteTopLine { get; } = new StraightLine(null, null);
    public StraightLine ConcreteBottomLine { get; } = new StraightLine(null, null);
    private List<Shape>? _shapes { get; set; }
    public double WidthFlange { get; }
    public double ThicknessFlange { get; }
    public double WidthWeb { get; }
    public double Height { get; }

    public List<LongitudinalReinforcement> LongitudinalReinforcements { get; private set; }

    
    public List<RectangularShearReinforcement> ShearReinforcements {  get; }

    /// <summary>
    /// Equals the true T outline perimeter. The sides sum to bf + 2tf + (bf - bw) + 2(h - tf) + bw
    /// = 2(bf + h), so 1000 wide and 600 high gives 3200.
    /// </summary>
    public double u { get {
            return 2*(WidthFlange + Height);
        } }

    /// <summary>
    /// Re-runs the full check on every read, so it reflects the current reinforcement lists.
    /// </summary>
    public bool IsGeometryValid { get { return isGeometryValid(); } }
    private string _invalidGeometryMessage { get; set; } = "";
    public string InvalidGeometryMessage { get {
            // Calling the check first refreshes the message, so it never describes an earlier
            // state.
            isGeometryValid();
            return _invalidGeometryMessage;
    } }

    /// <summary>
    /// The shapes are built on first access and cached. Later changes to the reinforcement are not
    /// reflected in them.
    /// </summary>
    public List<Shape> Shapes {
        get {
            if (_shapes == null)
            {
                _shapes = GetShapes();
            }
            return _shapes;
        }
    }
    public double? SpacingOfStirrups { get;  }
    /// <summary>
    /// Depth is measured from the highest z of any shape, which for bars inside the outline is the
    /// flange top at Height/2. With height 600 and a bar at z = -250, d = 300 + 250 = 550.
    /// </summary>
    public double GetdRebarFromTop(LongitudinalReinforcement longitudinalReinforcement)
    {
        double heightWhereHighestZValueExist = Shapes.Max(item => item.GetMaxZ());
        double dFromTop = heightWhereHighestZValueExist - longitudinalReinforcement.zPosition;
        return dFromTop;
    }

    /// <summary>
    /// Mirror of GetdRebarFromTop along y: the distance from the rightmost extent of any shape to
    /// the bar centre.
    /// </summary>
    public double GetdRebarFromRight(LongitudinalReinforcement longitudinalReinforcement)
    {
        double widthWhereHighestYValueExist = Shapes.Max(item => item.GetMaxY());
        double dFromTop = widthWhereHighestYValueExist - longitudinalReinforcement.yPosition;
        return dFromTop;
    }

    public ConcreteSectionCalculatorService ConcreteSectionCalculatorService { get; }

    /// <summary>
    /// Traces a closed eight-segment outline counter-clockwise and judged by the coordinates rather
    /// than the variable names. It starts at the web bottom-left (-bw/2, -h/2), runs up the web
    /// side to the flange underside, out to the flange edge, and up to the top-left. It then
    /// crosses the top, comes down the right flange edge, goes in to the web, down the right web
    /// side, and back along the bottom. Each segment starts where the previous one ends.
    /// </summary>
    public List<Shape> GetOuterGeometryShapes()
    {
        List<Shape> shapes = new List<Shape>();
        Coordinate coorTopLeftWeb = new Coordinate(-WidthWeb / 2, -Height / 2);
        Coordinate coorTopRightWeb = new Coordinate(-WidthWeb / 2, Height / 2 - ThicknessFlange);
        Coordinate coorTopLeftFlange = new Coordinate(-WidthFlange / 2, Height / 2 - ThicknessFlange);
        Coordinate coorTopLeft = new Coordinate(-WidthFlange / 2, Height / 2);
        Coordinate coorTopRight = new Coordinate(WidthFlange / 2, Height / 2);
        Coordinate coorTopRightFlange = new Coordinate(WidthFlange / 2, Height / 2 - ThicknessFlange);
        Coordinate coorTopLeftWeb1 = new Coordinate(WidthWeb / 2, Height / 2 - ThicknessFlange);
        Coordinate coorTopRightWeb1 = new Coordinate(WidthWeb / 2, -Height / 2);
        List<Line> lines = new List<Line>
        {
            new StraightLine(coorTopLeftWeb,coorTopRightWeb),
            new StraightLine(coorTopRightWeb,coorTopLeftFlange),
            new StraightLine(coorTopLeftFlange,coorTopLeft),
            new StraightLine(coorTopLeft,coorTopRight),
            new StraightLine(coorTopRight,coorTopRightFlange),
            new StraightLine(coorTopRightFlange,coorTopLeftWeb1),
            new StraightLine(coorTopLeftWeb1,coorTopRightWeb1),
            new StraightLine(coorTopRightWeb1,coorTopLeftWeb)
        };

        shapes.Add(new Shape(ShapeType.Concrete, lines));

        return shapes;


    }
    /// <summary>
    /// The shapes are listed in order: concrete outline first, then stirrups, then longitudinal
    /// bars.
    /// </summary>
    private List<Shape>  GetShapes()
    {
        List<Shape> shapes = new List<Shape>();
        shapes.AddRange(GetOuterGeometryShapes());
        shapes.AddRange(GetShearReinforcementShapes());
        shapes.AddRange(GetLongitudinalReinforcementShapes());
        return shapes;
    }

    private List<Shape> GetShearReinforcementShapes() 
    {
        List<Shape> shearReinforcementShapes = new List<Shape>();
        if (ShearReinforcements != null && ShearReinforcements.Any())
        {
            foreach (var runningShearReinforcement in ShearReinforcements)
            {
                shearReinforcementShapes.AddRange(runningShearReinforcement.GetShapes());

            }
        }

        return shearReinforcementShapes;
    }

    /// <summary>
    /// Each bar is drawn as a full circle made of two half-arcs of radius NominelDiameter / 2. The
    /// arcs join at the points left and right of the bar centre.
    /// </summary>
    private List<Shape> GetLongitudinalReinforcementShapes()
    {
        List<Shape> rebarShapes = new List<Shape>();
        
        foreach (var runningReinforcemnt in LongitudinalReinforcements)
        {
            double diameter = runningReinforcemnt.Rebar.NominelDiameter;
            double zPosition = runningReinforcemnt.zPosition;
            double yPosition1 = runningReinforcemnt.yPosition - diameter / 2;
            double yPosition2 = runningReinforcemnt.yPosition + diameter / 2;

            List<Line> lines = new List<Line>
            {
                new CurvedLine(diameter/2,new Coordinate(yPosition1,zPosition), new Coordinate(yPosition2,zPosition)),
                new CurvedLine(diameter/2,new Coordinate(yPosition2,zPosition), new Coordinate(yPosition1,zPosition)),
            };

            rebarShapes.Add(new Shape(ShapeType.LongitudinalReinforcement, lines));
        }

        return rebarShapes;
    }
    /// <summary>
    /// The checks run in order and stop at the first failure, so only one message is kept. The
    /// cover must leave room in every dimension: with cover 30, each of Height, WidthFlange,
    /// WidthWeb and ThicknessFlange must exceed 60.
    /// </summary>
    private bool isGeometryValid()
    {
        if (Height <= 0 || Double.IsNaN(Height)) { _invalidGeometryMessage = $"Height is invalid - '{Height}'"; return false; }
        if (WidthFlange <= 0 || Double.IsNaN(WidthFlange)) { _invalidGeometryMessage = $"Width Flange is invalid - '{WidthFlange}'"; return false; }
        if (ThicknessFlange <= 0|| Double.IsNaN(ThicknessFlange)) { _invalidGeometryMessage = $"Thickness Flange is invalid - '{ThicknessFlange}'"; return false; }
        if (ConcreteCover<0|| Double.IsNaN(ConcreteCover)) {_invalidGeometryMessage = $"Concrete Cover is invalid - '{ConcreteCover}'"; return false; }
        if(2 * ConcreteCover >= Height || 2 * ConcreteCover >= WidthFlange || 2 * ConcreteCover >= WidthWeb || 2 * ConcreteCover >= ThicknessFlange) { _invalidGeometryMessage = $"Concrete Cover is too large compared to Height/Width - '{ConcreteCover}'"; return false; }
        if (ThicknessFlange >= Height) { _invalidGeometryMessage = $"Flange thickness should be smaller than height - '{ThicknessFlange}', '{Height}'"; return false; }
        if (WidthFlange <= WidthWeb) { _invalidGeometryMessage = $"Flange width should be larger than web width - '{WidthFlange}', '{WidthWeb}'"; return false; }

        // Two boxes are built from the edge lines. The flange box spans y ±WidthFlange/2 and z
        // from Height/2 - ThicknessFlange up to Height/2. The web box spans y ±WidthWeb/2 and z
        // from -Height/2 up to the flange underside.
        double maxYConcreteValue = Math.Max(ConcreteTopLine.Start.y, ConcreteTopLine.End.y);
        double minYConcreteValue = Math.Min(ConcreteTopLine.Start.y, ConcreteTopLine.End.y);
        double maxZConcreteValue = Math.Max(ConcreteTopLine.Start.z, ConcreteTopLine.End.z);
        double minZConcreteValue = maxZConcreteValue - ThicknessFlange;
        double maxYConcreteWebValue = Math.Max(ConcreteBottomLine.Start.y, ConcreteBottomLine.End.y);
        double minYConcreteWebValue = Math.Min(ConcreteBottomLine.Start.y, ConcreteBottomLine.End.y);
        double maxZConcreteWebValue = minZConcreteValue;
        double minZConcreteWebValue = Math.Min(ConcreteBottomLine.Start.z, ConcreteBottomLine.End.z);


        // A null list is treated as empty here, so the loop is skipped and the count check below
        // reports the missing bars instead.
        foreach (var runningReinforcemnt in LongitudinalReinforcements ?? new List<LongitudinalReinforcement>()) 
        {
            if (runningReinforcemnt.Rebar.NominelDiameter <= 0) { _invalidGeometryMessage = $"Rebar size must be a positive value - Size = '{runningReinforcemnt.Rebar.NominelDiameter}'"; return false; }
            // The top, bottom, left and right extremes of each bar, based on its actual diameter,
            // must each fall inside one of the two boxes. Bounds are inclusive, so a bar touching
            // an edge passes. With height 600, flange 1000 x 200 and web 300, a bar at (400, 200)
            // lies in the flange box. A bar at (400, 50) lies in neither box, since z is below 100
            // and |y| exceeds 150.
            List<Coordinate> coorsOfRebarEdges = new List<Coordinate>
            {
                new Coordinate(runningReinforcemnt.yPosition, runningReinforcemnt.zPosition+runningReinforcemnt.Rebar.GetActualDiameter()/2),
                new Coordinate(runningReinforcemnt.yPosition, runningReinforcemnt.zPosition-runningReinforcemnt.Rebar.GetActualDiameter()/2),
                new Coordinate(runningReinforcemnt.yPosition-runningReinforcemnt.Rebar.GetActualDiameter()/2, runningReinforcemnt.zPosition),
                new Coordinate(runningReinforcemnt.yPosition+runningReinforcemnt.Rebar.GetActualDiameter()/2, runningReinforcemnt.zPosition)
            };
            foreach (var runningCoordinate in coorsOfRebarEdges) {
                bool isWithinConcrete = false;
                if (runningCoordinate.y >= minYConcreteValue && runningCoordinate.y <= maxYConcreteValue &&
                runningCoordinate.z >= minZConcreteValue && runningCoordinate.z <= maxZConcreteValue)
                {
                    isWithinConcrete = true;
                } 
                else if (runningCoordinate.y >= minYConcreteWebValue && runningCoordinate.y <= maxYConcreteWebValue &&
                runningCoordinate.z >= minZConcreteWebValue && runningCoordinate.z <= maxZConcreteWebValue) 
                {
                    isWithinConcrete=true;
                }
                if (!isWithinConcrete)
                {
                    _invalidGeometryMessage = $"Rebar is outside concrete section - y = '{runningReinforcemnt.yPosition}' z = {runningReinforcemnt.zPosition}";
                    return false;
                }
            }


            
        }
        if(LongitudinalReinforcements == null || LongitudinalReinforcements.Count == 0) { _invalidGeometryMessage = "No longitudinal reinforcement"; return false; }
        if (ShearReinforcements != null && ShearReinforcements.Any())
        {
            foreach (var item in ShearReinforcements)
            {
                if (item.Rebar.NominelDiameter <= 0) { _invalidGeometryMessage = $"Rebar size must be a positive value - Size = '{item.Rebar.NominelDiameter}'"; return false; }
                if (!item.IsValidForMandrel) { _invalidGeometryMessage = "Shear reinforcement can not satisfy minimum mandrel diameter"; return false; }
            }
        }
        // Cleared on success so a stale message from an earlier failed check does not remain.
        _invalidGeometryMessage = "";
        return true;
    }

    public double GetBwShearY()
    {
        throw new NotSupportedException("Shear width in y-direction is not supported for T-shaped sections");
    }

    /// <summary>
    /// Shear in z is carried by the web, so its width is the shear width.
    /// </summary>
    public double GetBwShearZ()
    {
        return WidthWeb;
    }

    /// <summary>
    /// Passes the top-left corner (-WidthFlange/2, Height/2), the bottom-right web corner
    /// (WidthWeb/2, -Height/2) and Height to the interface's shared routine.
    /// </summary>
    public double GetAslInTension(MomentValueType momentValueType, double neutralAxisDepth)
    {
        return ((IConcreteSection)this).GetAslInTension(momentValueType, neutralAxisDepth, ConcreteTopLine.Start, ConcreteBottomLine.Start, Height);

    }

    public List<LongitudinalReinforcement> GetLongitudinalReinforcementInTension(MomentValueType momentValueType, double neutralAxisDepth)
    {
        return ((IConcreteSection)this).GetLongitudinalReinforcementInTension(momentValueType, neutralAxisDepth, ConcreteTopLine.Start, ConcreteBottomLine.Start, Height);
    }

    public double GetfykShear()
    {
        return ((IConcreteSection)this).GetfykShear(ShearReinforcements.Cast<ShearReinforcement>().ToList());
    }

    /// <summary>
    /// Every stirrup must share exactly the same spacing, compared with ==, or this throws. With no
    /// stirrups it returns NaN instead of throwing.
    /// </summary>
    public double GetS()
    {
        if (ShearReinforcements != null && ShearReinforcements.Any())
        {
            bool check = ShearReinforcements.TrueForAll(item => item.Spacing == ShearReinforcements.First().Spacing);
            if (check) return ShearReinforcements.First().Spacing;
            throw new Exception("Spacing of stirrups must be same for alle stirrups on section");
        }
        return double.NaN;
    }

    public double GetShearReinforcementRebarArea()
    {
        return ShearReinforcements.GetShearReinforcementRebarArea();
    }

    /// <summary>
    /// The top line runs left to right across the flange top. The bottom line runs right to left
    /// across the web bottom, so its Start is (WidthWeb/2, -Height/2), which other members read for
    /// the bottom z.
    /// </summary>
    private void SetOuterGeometryLines()
    {
        ConcreteTopLine.SetCoordinates(new Coordinate(-WidthFlange / 2, Height / 2), new Coordinate(WidthFlange / 2, Height / 2));
        ConcreteBottomLine.SetCoordinates(new Coordinate(WidthWeb / 2, -Height / 2), new Coordinate(-WidthWeb / 2, -Height / 2));
    }

    /// <summary>
    /// Collects the y values of all stirrup centreline corners, with duplicates removed and sorted
    /// ascending, for the interface's FindLargestDifference. One stirrup with corners at y = ±100
    /// gives [-100, 100].
    /// </summary>
    public double GetMaxDistanceBetweenShearReinforcementLegs()
    {
        if (ShearReinforcements != null && ShearReinforcements.Any())
        {
            List<Coordinate> coordinates = ShearReinforcements.SelectMany(item => item.CenterCornerCoordinates).ToList();
            var YValues = coordinates.Select(item => item.y).ToList();
            YValues = YValues.Distinct().OrderBy(item => item).ToList();
            return ((IConcreteSection)this).FindLargestDifference(YValues);
        }
        throw new Exception("Max distance between shear legs cannot be found when no shear reinforcement is present");
    }

    /// <summary>
    /// A single stirrup counts as two vertical legs, giving 2 * As. Otherwise, only stirrups whose
    /// outer height reaches Height - 2 * cover count, each adding two legs; both sides are rounded
    /// to 8 decimals so floating noise does not drop a full-height stirrup. With height 600 and
    /// cover 30, a stirrup must be at least 540 tall. No stirrups gives 0.
    /// </summary>
    public double GetAswZShear()
    {
        double aswZ = 0;
        if (ShearReinforcements.IsShearReinforced() && ShearReinforcements.Count == 1) return ShearReinforcements[0].Rebar.As * 2;
        var correctLengthOfShearLegs = ShearReinforcements.Where(item => Math.Round(item.OuterCornerCoordinateTopLeft.z - item.OuterCornerCoordinateBottomLeft.z, 8) >= Math.Round(Height - 2 * ConcreteCover, 8)).ToList();
        foreach (var item in correctLengthOfShearLegs)
        {
            if (item?.Rebar != null) aswZ += item.Rebar.As * 2;
            else throw new Exception("Shear reinforcement area was not found");
        }
        return aswZ;
    }

    public double GetAswYShear()
    {
        throw new NotSupportedException("Shear reinforcement area in y-direction is not supported for T-shaped sections");
    }

    /// <summary>
    /// Returns the area of one leg. With several stirrups, it takes the stirrup that owns the
    /// lowest outer corner by z, and if corners tie the first one in the ordering wins. Without
    /// stirrups it returns 0.
    /// </summary>
    public double GetAswTorsion()
    {
        if(ShearReinforcements != null && ShearReinforcements.Any())
        {
            if (ShearReinforcements.Count == 1) return ShearReinforcements[0].Rebar.As;
            List<Coordinate> outerCoordinates = ShearReinforcements.SelectMany(item => item.OuterCornerCoordinates).ToList();
            var lowerCoordinate = outerCoordinates.OrderBy(item => item.z).First();
            RectangularShearReinforcement resultReinforcement = ShearReinforcements.Find(item => item.OuterCornerCoordinates.Contains(lowerCoordinate));
            return resultReinforcement.Rebar.As;
        }
        return 0;
    }

    public List<LongitudinalReinforcement> GetPerimeterReinforcement(List<EffectiveWidth> effectiveWidths)
    {
        throw new NotSupportedException("Perimeter reinforcement is not supported for T-shaped sections");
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
    /// Rebuilds the section through the constructor from cloned bars, material and stirrups. The
    /// current SpacingOfStirrups is passed through, so GetS is not consulted again unless the
    /// spacing is null.
    /// </summary>
    public virtual IConcreteSection Clone()
    {
        List<LongitudinalReinforcement> clonedLongitudinalReinforcements = new List<LongitudinalReinforcement>();
        foreach (var runningLongitudinalReinforcement in LongitudinalReinforcements)
        {
            clonedLongitudinalReinforcements.Add(runningLongitudinalReinforcement.Clone());
        }
        TShapeConcreteSection clonedSection = new TShapeConcreteSection(WidthFlange, ThicknessFlange, WidthWeb, Height,Material.Clone(), clonedLongitudinalReinforcements, ShearReinforcements.Clone(), ConcreteCover, SpacingOfStirrups);
        return clonedSection;
    }

    /// <summary>
    /// Works from the web bottom. The flange centroid is at h - tf/2 and the web centroid at (h -
    /// tf)/2, weighted by area over Ac. For 1000 x 200 flange, web 300 and height 600: (200000 *
    /// 500 + 120000 * 200) / 320000 = 387.5, and adding the bottom z of -300 gives z = 87.5. The y
    /// value is 0 because the shape is symmetric about the vertical axis.
    /// </summary>
    internal Coordinate GetCentroid()
    {

        double flangeArea = WidthFlange * ThicknessFlange;
        double strandArea = WidthWeb * (Height - ThicknessFlange);
        double flangeCentroid = Height - ThicknessFlange / 2;
        double strandCentroid = (Height - ThicknessFlange) / 2;
        double centroid = (flangeArea * flangeCentroid + strandArea * strandCentroid) / Ac;

        return new Coordinate(0, ConcreteBottomLine.Start.z + centroid);
    }

    public double GetIcY()
    {
        throw new NotSupportedException("Concrete moment of inertia about y is not supported for T-shaped sections");
    }

    public double GetIcZ()
    {
        throw new NotSupportedException("Concrete moment of inertia about z is not supported for T-shaped sections");
    }

    public double GetIsY()
    {
        throw new NotSupportedException("Reinforcement moment of inertia about y is not supported for T-shaped sections");
    }

    public double GetIsZ()
    {
        throw new NotSupportedException("Reinforcement moment of inertia about z is not supported for T-shaped sections");
    }

    public bool IsShearReinforced()
    {
        return ShearReinforcements.IsShearReinforced();
    }

    /// <summary>
    /// Each bar contributes four edge points from its actual radius, and the distance of every
    /// point to every straight outline segment is appended. The result holds all those distances
    /// grouped by segment, not only the smallest.
    /// </summary>
    public List<double> GetMinDistanceFromLongitudinalReinforcementToEdge()
    {
        List<double> distances = new List<double>();
        List<Coordinate> coordinates = new List<Coordinate>();
        foreach (var item in LongitudinalReinforcements)
        {
            double radius = item.Rebar.GetActualRadius();
            coordinates.Add(new Coordinate(item.yPosition - radius, item.zPosition));
            coordinates.Add(new Coordinate(item.yPosition + radius, item.zPosition));
            coordinates.Add(new Coordinate(item.yPosition, item.zPosition - radius));
            coordinates.Add(new Coordinate(item.yPosition, item.zPosition + radius));
        }
        var concreteShapes = Shapes.Where(item => item.ShapeType == ShapeType.Concrete);
        var straightLines = concreteShapes.SelectMany(item => item.Lines).OfType<StraightLine>().Cast<StraightLine>();
        foreach (var item in straightLines)
        {
            distances.AddRange(item.GetShortestDistanceFromCoordinateToLine(coordinates));
        }
        return distances;
    }

    public BelveZa.Concrete.Library.Services.GeometryService.Coordinate GetPointTAccEN1992_1_2_2023(double loadAngle)
    {
        throw new NotSupportedException("Point T according to EN1992-1-2:2023 is not supported for T-shaped sections");
    }

    /// <summary>
    /// Tests only the bar centre and uses strict bounds, so a centre exactly on a flange edge
    /// counts as outside, unlike the diameter-based check in isGeometryValid.
    /// </summary>
    internal bool IsRebarInFlange(LongitudinalReinforcement longitudinalReinforcement)
    {
        double minZValue = ConcreteTopLine.Start.z - ThicknessFlange;
        List<double> YCoorValues = new List<double>() { ConcreteTopLine.Start.y, ConcreteTopLine.End.y };
        if (longitudinalReinforcement.zPosition > minZValue && longitudinalReinforcement.zPosition < ConcreteTopLine.Start.z && 
            longitudinalReinforcement.yPosition > YCoorValues.Min() && longitudinalReinforcement.yPosition < YCoorValues.Max()) 
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The web band spans the web width over the full height, from the bottom line up to the flange
    /// top, so a centre in the flange directly above the web also counts. The bounds are strict.
    /// </summary>
    internal bool IsRebarInWeb(LongitudinalReinforcement longitudinalReinforcement)
    {
        List<double> YCoorValuesWeb = new List<double>() { ConcreteBottomLine.Start.y, ConcreteBottomLine.End.y };
        if (longitudinalReinforcement.yPosition > YCoorValuesWeb.Min() && longitudinalReinforcement.yPosition < YCoorValuesWeb.Max() && 
            longitudinalReinforcement.zPosition > ConcreteBottomLine.Start.z && longitudinalReinforcement.zPosition < ConcreteTopLine.Start.z)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A bar counts as outside only when its centre is in neither the web band nor the flange box.
    /// </summary>
    public bool IsRebarOutsideConcreteSection(LongitudinalReinforcement longitudinalReinforcement)
    {
        bool isInWeb = IsRebarInWeb(longitudinalReinforcement);
        bool isInFlange = IsRebarInFlange(longitudinalReinforcement);
        return !isInWeb && !isInFlange;
    }

    /// <summary>
    /// Takes a rectangle of Height by WidthWeb. It keeps bars whose Rebar is not RebarInNet and
    /// whose centre lies strictly within the web width, and stirrups whose outer corners all lie
    /// strictly within it. The current stirrup spacing is passed on.
    /// </summary>
    internal RectangularConcreteSection GetWebSectionForTorsion()
    {
        List<LongitudinalReinforcement> longitudinalReinforcements = LongitudinalReinforcements.Where(item => item.Rebar is not RebarInNet && item.yPosition > -WidthWeb/2 && item.yPosition < WidthWeb/2).ToList();
        List<RectangularShearReinforcement> shearReinforcements = ShearReinforcements.Where(item => item.OuterCornerCoordinates.Min(coor => coor.y) > -WidthWeb/2 && item.OuterCornerCoordinates.Max(coor => coor.y) < WidthWeb/2).ToList();
        return new RectangularConcreteSection(Height, WidthWeb, Material, longitudinalReinforcements, shearReinforcements, ConcreteCover, SpacingOfStirrups);
    }

    /// <summary>
    /// An unreinforced rectangle of ThicknessFlange by WidthFlange, with no bars and no stirrups,
    /// built through Create.
    /// </summary>
    internal RectangularConcreteSection GetRectangularFlangeForTemperature()
    {
        RectangularConcreteSection nonReinforceDSection = RectangularConcreteSection.Create(ThicknessFlange, WidthFlange, Material, new List<LongitudinalReinforcement>(), null, ConcreteCover);
        return nonReinforceDSection;
    }

    /// <summary>
    /// An unreinforced rectangle of the web below the flange, Height - ThicknessFlange by WidthWeb.
    /// With height 600 and flange 200, it is 400 tall.
    /// </summary>
    internal RectangularConcreteSection GetRectangularWebForTemperature()
    {
        return RectangularConcreteSection.Create(Height - ThicknessFlange, WidthWeb, Material, new List<LongitudinalReinforcement>(), null, ConcreteCover);
    }
}

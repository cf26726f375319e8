/*
 * Checks the torsion reinforcement detailing of a section. It takes perimeter bars from the
 * effective widths of a Section6_3_2 built on the section, compares the section's link spacing S
 * with a derived limit Smax, looks for four longitudinal bars inside the inner corners of the
 * links, and checks that neighbouring perimeter bars are no farther apart than MaximumDistance.
 * The constructor sets these values in order because the corner check fills CornerRebars, the
 * distance check reads it, and the final verdict combines the three flags. Circular sections count
 * as passing the corner check, T-shapes are checked through the section held by Section6_3_2, and
 * any other type throws.
 */
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Drawings;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_MinimumReinforcement;

public class Section9_2_3_TorsionReinforcement
{
    public double MaximumDistance { get; } = 0.35;
    
    internal Section9_2_3_TorsionReinforcement(IConcreteSection concreteSection)
    {
        ConcreteSection = concreteSection;
        Section6_3_2 = new(ConcreteSection);
        // The perimeter bars come from the section held by Section6_3_2, not directly from
        // ConcreteSection.
        PerimeterReinforcement = Section6_3_2.ConcreteSection.GetPerimeterReinforcement(Section6_3_2.EffectiveWidths);
        Smax = GetSMax();
        S = ConcreteSection.GetS();
        IsAboveMaximumShearSpacing = GetIsAboveMaximumShearSpacing();
        // This must run before IsAboveMaximumDistance, because it fills the CornerRebars list that
        // the distance check relies on.
        IsReinforcementInCorners = GetIsReinforcementInCorners();
        IsAboveMaximumDistance = GetIsAboveMaximumDistance();
        IsTorsionReinforcementOK = GetIsTorsionReinforcementOK();
    }

    public IConcreteSection ConcreteSection { get; }
    public double Smax { get; }
    public double S { get; }
    public List<LongitudinalReinforcement>? CornerRebars { get; private set; }
    public List<LongitudinalReinforcement>? PerimeterReinforcement { get; private set; }
    public Section6_3_2 Section6_3_2 { get; }
    public bool IsTorsionReinforcementOK { get;  }
    public bool IsReinforcementInCorners { get; }
    public bool IsAboveMaximumShearSpacing { get; }
    public bool IsAboveMaximumDistance { get; }

    private double GetSMax()
    {
        // Smax is the smaller of u/8 and GetBwShearZ(). For example, u = 1.6 gives 0.2, and if the
        // second value is 0.3, Smax is 0.2.
        double distance1 = ConcreteSection.u / 8;
        double distance2 = ConcreteSection.GetBwShearZ();
        if(!double.IsNaN(distance1) && distance1 > 0 && !double.IsNaN(distance2) && distance2 > 0)
        {
            return Math.Min(distance1, distance2);
        }
        // A NaN or non-positive input gives NaN, which later makes IsAboveMaximumShearSpacing
        // true.
        return double.NaN;
    }
    
    private bool GetIsAboveMaximumShearSpacing()
    {
        // S passes only when both values are positive, not NaN, and S <= Smax.
        if (!double.IsNaN(Smax) && Smax > 0 && !double.IsNaN(S) && S > 0 && S <= Smax)
        {
            return false;
        }

        return true;
    }

    private bool GetIsTorsionReinforcementOK()
    {
        // All three checks must pass; the first one that fails gives false.
        if (!IsReinforcementInCorners)
        {
            return false;
        }
        if (IsAboveMaximumShearSpacing)
        {
            return false;
        }
        if(IsAboveMaximumDistance)
        {
            return false;
        }

        return true;
    }

    private bool GetIsReinforcementInCorners()
    {
        switch (ConcreteSection)
        {
            case RectangularConcreteSection concreteSection:
                return GetIsReinforcementInCorners(concreteSection);
            case CircularConcreteSection:
                return true;
            case TShapeConcreteSection:
                // For a T-shape, the corner search runs on the section held by Section6_3_2, cast
                // to rectangular.
                return GetIsReinforcementInCorners(Section6_3_2.ConcreteSection as RectangularConcreteSection);
            default:
                throw new Exception($"'{ConcreteSection.GetType()}' is not implemented");
        }
    }

    private bool GetIsReinforcementInCorners(RectangularConcreteSection concreteSection)
    {
        if(concreteSection.IsShearReinforced())
        {
            var shearCenters = concreteSection.ShearReinforcements.SelectMany(item => item.InnerCornerCoordinates).ToList();
            // The four corners are picked from all inner link corners by sorting: smallest or
            // largest y first, then z to break ties.
            var bottomLeft = shearCenters.OrderBy(coor => coor.y).ThenByDescending(coor => coor.z).First();
            var bottomRight = shearCenters.OrderByDescending(coor => coor.y).ThenByDescending(coor => coor.z).First();
            var topLeft = shearCenters.OrderBy(coor => coor.y).ThenBy(coor => coor.z).First();
            var topRight = shearCenters.OrderByDescending(coor => coor.y).ThenBy(coor => coor.z).First();
            var maxDiameter = concreteSection.LongitudinalReinforcements.Max(item => item.Rebar.GetActualDiameter());
            var epsilon = 0.01;
            // For example, a largest bar diameter of 0.02 gives delta = 0.01 + 0.01 = 0.02. Each
            // corner is paired with a point offset by delta on both axes toward the inside of the
            // link outline, and the two points span a small search box.
            var delta = maxDiameter / 2 + epsilon;
            List<(Coordinate corner, Coordinate direction)> checkCoordinates = new()
            {
                (bottomLeft, new Coordinate(bottomLeft.y + delta, bottomLeft.z - delta)),
                (bottomRight, new Coordinate(bottomRight.y - delta, bottomRight.z - delta)),
                (topRight, new Coordinate(topRight.y - delta, topRight.z + delta)),
                (topLeft, new Coordinate(topLeft.y + delta, topLeft.z + delta)),
                
            };
            CornerRebars = new();
            foreach (var (corner, direction) in checkCoordinates)
            {
                var yMin = Math.Min(corner.y, direction.y);
                var yMax = Math.Max(corner.y, direction.y);
                var zMin = Math.Min(corner.z, direction.z);
                var zMax = Math.Max(corner.z, direction.z);
                // The box bounds are strict, so a bar lying exactly on an edge of the box is not
                // found. The first bar inside the box is taken.
                var rebar = concreteSection.LongitudinalReinforcements.Find(item => yMin < item.yPosition && yMax > item.yPosition && zMin < item.zPosition && zMax > item.zPosition);
                var rebars = concreteSection.LongitudinalReinforcements.FindAll(item => yMin < item.yPosition && yMax > item.yPosition && zMin < item.zPosition && zMax > item.zPosition);
                // Checking Contains keeps a bar found in two overlapping boxes from being counted
                // twice.
                if (rebar != null && !CornerRebars.Contains(rebar))
                {
                    CornerRebars.Add(rebar);
                }
            }

            // The check passes only when four distinct bars are found. A section without shear
            // reinforcement returns false.
            if (CornerRebars != null && CornerRebars.Distinct().Count() == 4) return true;
        }

        return false;
    }

    private bool GetIsAboveMaximumDistance()
    {
        // Each perimeter bar gets an angle about the origin, measured from the first corner bar
        // using the dot product. The sign of the cross product chooses between the angle θ and 360
        // - θ so that the angles cover a full turn.
        if(CornerRebars != null && CornerRebars.Count == 4)
        {
            List<(LongitudinalReinforcement longitudinalReinforcement, double angle)> reinforcement = new();
            reinforcement.Add((CornerRebars.First(), 0));

            double y1 = CornerRebars.First().yPosition;
            double z1 = CornerRebars.First().zPosition;
            List<LongitudinalReinforcement> x = new List<LongitudinalReinforcement>();
            x.AddRange(PerimeterReinforcement);
            x.Remove(CornerRebars.First());
            foreach (var item in x)
            {
                double y2 = item.yPosition;
                double z2 = item.zPosition;
                double cosine = (y1 * y2 + z1 * z2) / (Math.Sqrt(Math.Pow(y1, 2) + Math.Pow(z1, 2)) * Math.Sqrt(Math.Pow(y2, 2) + Math.Pow(z2, 2)));
                // Rounding the cosine to 8 decimals keeps small floating-point drift inside Acos's
                // range. A bar at the origin gives NaN here and throws.
                double inRes = Math.Acos(Math.Round(cosine, 8));
                if (double.IsNaN(inRes))
                {
                    throw new Exception($"Angle in radians is out of range - {inRes}");
                }
                double cross_z = y1 * z2 - y2 * z1;
                // For example, with the first bar at (1,0), a bar at (0,1) has cross = 1, which
                // gives 270°, and a bar at (0,-1) has cross = -1, which gives 90°.
                if (cross_z < 0)
                    reinforcement.Add((item, inRes * 180 / Math.PI));
                else if (cross_z >= 0)
                    reinforcement.Add((item, 360 - inRes * 180 / Math.PI));
            }
            reinforcement = reinforcement.OrderBy(item => item.angle).ToList();
            // Adding the first bar again after sorting makes the loop also measure the gap from
            // the last bar back to the first.
            reinforcement.Add(reinforcement.First());
            for(int i = 0; i < reinforcement.Count - 1; i++)
            {
                var currentReinforcement = reinforcement[i];
                var nextReinforcement = reinforcement[i + 1];
                var y = nextReinforcement.longitudinalReinforcement.yPosition - currentReinforcement.longitudinalReinforcement.yPosition;
                var z = nextReinforcement.longitudinalReinforcement.zPosition - currentReinforcement.longitudinalReinforcement.zPosition;
                double dis = Math.Sqrt(Math.Pow(y, 2) + Math.Pow(z, 2));
                // A NaN or negative distance or limit is treated as exceeding the limit.
                if (double.IsNaN(dis) || dis < 0 ||
                    double.IsNaN(MaximumDistance) || MaximumDistance < 0)
                {
                    return true;
                }
                if(dis > MaximumDistance)
                {
                    return true;
                }
            }

            return false;
        }
        else if(ConcreteSection is CircularConcreteSection && PerimeterReinforcement.Any())
        {
            
            // Bars are ordered by their Atan2 angle, and all of them must lie at the same radius
            // after rounding to 3 decimals, or the method throws.
            List<LongitudinalReinforcement> z = PerimeterReinforcement.OrderBy(item => Math.Atan2(item.zPosition, item.yPosition)).ToList();
            z.Add(z.First());
            List<double> diameters = z.Select(item => Math.Round(Math.Sqrt(Math.Pow(item.yPosition, 2) + Math.Pow(item.zPosition, 2)), 3)).ToList();
            double moveRadius;
            if(diameters.Distinct().Count() == 1)
            {
                moveRadius = diameters.First();
            }
            else
            {
                throw new Exception("Reinforcement is placed with different distances to center");
            }

            List<double> distances = new List<double>();
            for(int i = 1; i < z.Count(); i++)
            {
                double angle1 = Math.Atan2(z[i - 1].zPosition, z[i - 1].yPosition);
                double angle2 = Math.Atan2(z[i].zPosition, z[i].yPosition);
                double deltaAngle = angle2 - angle1;
                // The bars are sorted by angle, so the wrap-around pair from the last bar back to
                // the first closes the circle by adding 2π.
                if (i == z.Count() - 1) deltaAngle += 2 * Math.PI;
                // For example, four bars at radius 0.2 spaced 90° apart give arcs of 0.2 * π/2 ≈
                // 0.314, which is within 0.35, so the method returns false.
                double arc = moveRadius * deltaAngle;
                distances.Add(arc);
            }

            if(distances.Max() <= MaximumDistance)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        // Any section that has neither four corner bars nor a circular shape with perimeter bars
        // is treated as above the maximum.
        return true;
    }
    
}

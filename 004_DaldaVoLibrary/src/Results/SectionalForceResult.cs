/*
 * Stores the sectional forces and deflections at one location along a member, and looks them up at
 * any location within the stored range. A lookup returns the stored entries at exactly that
 * location. If there are none, it builds one entry by linear interpolation between the nearest
 * stored points below and above.
 */
namespace DaldaVo.Library.Results;

public class SectionalForceResult
{
    internal SectionalForceResult(double location)
    {
        Location = location;
    }

    public double Location { get; }
    public double NormalForce { get; init; }
    public double StrongAxisShearForce { get; init; }
    public double StrongAxisDesignShearForce {get; init;}
    public double WeakAxisShearForce { get; init; }
    public double WeakAxisDesignShearForce { get; init; }
    public double StrongAxisBendingMoment { get; init; }
    public double WeakAxisBendingMoment { get; init; }
    public double StrongAxisDeflection { get; init; }
    public double WeakAxisDeflection { get; init; }

    /// <summary>
    /// Combines the two axis deflections as the length of a vector; for example, 3 and 4 give 5.
    /// </summary>
    public double GetTotalDeflection()
    {
        double result = Math.Sqrt(Math.Pow(StrongAxisDeflection, 2) + Math.Pow(WeakAxisDeflection, 2));
        return result;
    }
}

public static class SectionalForcesExtension
{
    public static IEnumerable<SectionalForceResult> GetSectionalForceAtLocation(this IEnumerable<SectionalForceResult> sectionalForces, double location)
    {
        // A location outside the stored minimum and maximum throws; an empty sequence makes Max
        // throw before that.
        if (location > sectionalForces.Max(item => item.Location) || location < sectionalForces.Min(item => item.Location))
            throw new Exception($"The local '{location}' but be within the column ('{sectionalForces.Min(item => item.Location)}' - '{sectionalForces.Max(item => item.Location)}')");

        // All exact matches are returned, so two entries that share a location both come back.
        var sectionalForcesAtLocation = sectionalForces.Where(item => item.Location == location).ToList();

        if (!sectionalForcesAtLocation.Any())
        {
            // Both neighbours exist here: the location passed the range check and matches no
            // entry, so stored points lie strictly below and above it.
            var valueLower = sectionalForces.Where(item => item.Location < location).OrderByDescending(item => item.Location).First();
            var valueUpper = sectionalForces.Where(item => item.Location > location).OrderBy(item => item.Location).First();

            // The design shear forces are interpolated in the same way as the other values.
            var value = new SectionalForceResult(location)
            {
                NormalForce = LinearInterpolation(valueLower.NormalForce, valueLower.Location, valueUpper.NormalForce, valueUpper.Location, location),
                StrongAxisDeflection = LinearInterpolation(valueLower.StrongAxisDeflection, valueLower.Location, valueUpper.StrongAxisDeflection, valueUpper.Location, location),
                WeakAxisBendingMoment = LinearInterpolation(valueLower.WeakAxisBendingMoment, valueLower.Location, valueUpper.WeakAxisBendingMoment, valueUpper.Location, location),
                StrongAxisBendingMoment = LinearInterpolation(valueLower.StrongAxisBendingMoment, valueLower.Location, valueUpper.StrongAxisBendingMoment, valueUpper.Location, location),
                StrongAxisShearForce = LinearInterpolation(valueLower.StrongAxisShearForce, valueLower.Location, valueUpper.StrongAxisShearForce, valueUpper.Location, location),
                WeakAxisShearForce = LinearInterpolation(valueLower.WeakAxisShearForce, valueLower.Location, valueUpper.WeakAxisShearForce, valueUpper.Location, location),
                StrongAxisDesignShearForce = LinearInterpolation(valueLower.StrongAxisDesignShearForce, valueLower.Location, valueUpper.StrongAxisDesignShearForce, valueUpper.Location, location),
                WeakAxisDesignShearForce = LinearInterpolation(valueLower.WeakAxisDesignShearForce, valueLower.Location, valueUpper.WeakAxisDesignShearForce, valueUpper.Location, location),
                WeakAxisDeflection = LinearInterpolation(valueLower.WeakAxisDeflection, valueLower.Location, valueUpper.WeakAxisDeflection, valueUpper.Location, location)
            };
            // The returned list then holds just this one interpolated entry.
            sectionalForcesAtLocation.Add(value);
        }

        return sectionalForcesAtLocation;
    }

    /// <summary>
    /// Straight-line interpolation: with 10 at location 0 and 20 at location 2, location 0.5 gives
    /// 10 + 0.5 × 10 / 2 = 12.5. The caller's neighbours lie on either side of the location, so
    /// location2 − location1 is never zero there.
    /// </summary>
    private static double LinearInterpolation(double value1, double location1, double value2, double location2, double location)
    {
        var result = value1 + (location - location1) * (value2 - value1) / (location2 - location1);
        return result;
    }
}

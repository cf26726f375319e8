/*
 * Looks up sectional force results at a position along the column. It returns the stored entries
 * that sit exactly there or, when none do, one entry built by linear interpolation between its
 * neighbours.
 */
namespace DaldaVo.Library.Models.Results;

public static class SectionalForcesExtension
{
    public static IEnumerable<SectionalForceResult> GetSectionalForceAtLocation(this IEnumerable<SectionalForceResult> sectionalForces, double location)
    {
        // Positions outside the stored range throw. An empty sequence makes Max throw
        // InvalidOperationException before this check can run. The source is enumerated several
        // times, so it must yield the same items each time.
        if(location > sectionalForces.Max(item => item.Location) || location < sectionalForces.Min(item => item.Location))
            throw new Exception($"The local '{location}' but be within the column ('{sectionalForces.Min(item => item.Location)}' - '{sectionalForces.Max(item => item.Location)}')");

        // Uses exact double equality, so every entry at that position is returned, including
        // duplicates at one location.
        var sectionalForcesHere = sectionalForces.Where(item => item.Location == location).ToList();

        if (!sectionalForcesHere.Any()) 
        {
            // Both neighbours exist because the position lies inside the range and matches no
            // entry. Taking Last below and First above gives the nearest ones only when the
            // sequence is sorted by Location ascending.
            var valueBefore = sectionalForces.Where(item => item.Location < location).Last();
            var valueAfter = sectionalForces.Where(item => item.Location > location).First();

            var interpolatedSectionalForce = new SectionalForceResult(location)
            {
                NormalForce = LinearInterpolation(valueBefore.NormalForce, valueBefore.Location, valueAfter.NormalForce, valueAfter.Location, location),
                StrongAxisDeflection = LinearInterpolation(valueBefore.StrongAxisDeflection, valueBefore.Location, valueAfter.StrongAxisDeflection, valueAfter.Location, location),
                WeakAxisBendingMoment = LinearInterpolation(valueBefore.WeakAxisBendingMoment, valueBefore.Location, valueAfter.WeakAxisBendingMoment, valueAfter.Location, location),
                StrongAxisBendingMoment = LinearInterpolation(valueBefore.StrongAxisBendingMoment, valueBefore.Location, valueAfter.StrongAxisBendingMoment, valueAfter.Location, location),
                StrongAxisShearForce = LinearInterpolation(valueBefore.StrongAxisShearForce, valueBefore.Location, valueAfter.StrongAxisShearForce, valueAfter.Location, location),
                WeakAxisShearForce = LinearInterpolation(valueBefore.WeakAxisShearForce, valueBefore.Location, valueAfter.WeakAxisShearForce, valueAfter.Location, location),
                WeakAxisDeflection = LinearInterpolation(valueBefore.WeakAxisDeflection, valueBefore.Location, valueAfter.WeakAxisDeflection, valueAfter.Location, location),
                StrongAxisDeflectionFromShrinkage = LinearInterpolation(valueBefore.StrongAxisDeflectionFromShrinkage, valueBefore.Location, valueAfter.StrongAxisDeflectionFromShrinkage, valueAfter.Location, location),
                WeakAxisDeflectionFromShrinkage = LinearInterpolation(valueBefore.WeakAxisDeflectionFromShrinkage, valueBefore.Location, valueAfter.WeakAxisDeflectionFromShrinkage, valueAfter.Location, location),
                StrongAxisDesignShearForce = LinearInterpolation(valueBefore.StrongAxisDesignShearForce, valueBefore.Location, valueAfter.StrongAxisDesignShearForce, valueAfter.Location, location),
                WeakAxisDesignShearForce = LinearInterpolation(valueBefore.WeakAxisDesignShearForce, valueBefore.Location, valueAfter.WeakAxisDesignShearForce, valueAfter.Location, location),
            };

            // The interpolated entry is returned as a list of one, the same shape as an exact
            // match.
            sectionalForcesHere.Add(interpolatedSectionalForce);
        }

        return sectionalForcesHere;
    }

    private static double LinearInterpolation(double value1, double location1, double value2, double location2, double location)
    {
        // Straight-line interpolation. The two locations never coincide here because valueBefore
        // lies below the position and valueAfter above it. Example: 10 at 0 and 20 at 2 give 10 +
        // 0.5 × 10 / 2 = 12.5 at 0.5.
        return value1 + (location - location1) * (value2 - value1) / (location2 - location1);
    }
}

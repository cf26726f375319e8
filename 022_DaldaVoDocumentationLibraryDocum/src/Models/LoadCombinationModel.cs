/*
 * Describes a load combination by its name, its load cases with their factors, the sectional force
 * results along the member and optional imperfection text. SectionalForceResultModel is one result
 * point, filled through object initializers. GetSectionalForceAtLocation returns the stored points
 * at exactly the requested location if there are any. Otherwise it builds one point by linear
 * interpolation between the nearest stored points on either side.
 */
using System.Collections.Generic;

namespace DaldaVo.Documentation.Library.Documentation.Models
{
    public class LoadCombinationModel
    {
        public LoadCombinationModel(
            string loadCombinationName,
            List<LoadCaseAndFactorModel> loadCaseAndFactors,
            List<SectionalForceResultModel> sectionalForceResults,
            string? imperfectionText = null)
        {
            LoadCombinationName = loadCombinationName;
            LoadCaseAndFactors = loadCaseAndFactors;
            SectionalForceResults = sectionalForceResults;
            ImperfectionText = imperfectionText;
        }
        internal string LoadCombinationName { get; }
        internal List<LoadCaseAndFactorModel> LoadCaseAndFactors { get; }
        internal List<SectionalForceResultModel> SectionalForceResults { get; }
        internal string? ImperfectionText { get; }
    }

    /// <summary>
    /// Every value defaults to 0 and can be set only in an object initializer, as the interpolation
    /// below does.
    /// </summary>
    public class SectionalForceResultModel
    {
        public SectionalForceResultModel()
        {
        }
        public double Location { init; get; }
        public double NormalForce { init; get; }
        public double StrongAxisShearForce { init; get; }
        public double WeakAxisShearForce { init; get; }
        public double StrongAxisBendingMoment { init; get; }
        public double WeakAxisBendingMoment { init; get; }
        public double StrongAxisDeflection { init; get; }
        public double WeakAxisDeflection { init; get; }
    }

    public static class SectionalForcesExtension
    {
        public static IEnumerable<SectionalForceResultModel>
            GetSectionalForceAtLocation(
                this IEnumerable<SectionalForceResultModel> sectionalForces,
                double location)
        {
            // Locations outside the stored range throw. An empty sequence makes Max throw
            // InvalidOperationException first. The sequence is enumerated several times here and
            // below, so a lazy source is evaluated again each time.
            if (location > sectionalForces.Max(item => item.Location)
                || location < sectionalForces.Min(item => item.Location))
                throw new Exception($"The local '{location}' but be within the column ('{sectionalForces.Min(item => item.Location)}' - '{sectionalForces.Max(item => item.Location)}')");

            // Uses exact double equality: a stored 2.5000000001 does not match a request for 2.5
            // and goes to interpolation. If several stored points share the location, all of them
            // are returned.
            var locationSectionalForces = sectionalForces
                .Where(item => item.Location == location)
                .ToList();

            if (!locationSectionalForces.Any())
            {
                // The location lies inside the range and matches no stored point, so there is a
                // point strictly below it and one strictly above it; neither First call can then
                // run out of items.
                var firstPrevious = sectionalForces
                    .Where(item => item.Location < location)
                    .OrderByDescending(item => item.Location)
                    .First();

                var firstNext = sectionalForces
                    .Where(item => item.Location > location)
                    .OrderBy(item => item.Location)
                    .First();

                // Each of the seven values is interpolated on its own between the same two
                // bracketing points.
                var newSectionalForceResultModel = new SectionalForceResultModel
                {
                    Location = location,
                    NormalForce = LinearInterpolation(
                        firstPrevious.NormalForce, firstPrevious.Location,
                        firstNext.NormalForce, firstNext.Location, location),
                    StrongAxisDeflection = LinearInterpolation(
                        firstPrevious.StrongAxisDeflection, firstPrevious.Location,
                        firstNext.StrongAxisDeflection, firstNext.Location, location),
                    WeakAxisBendingMoment = LinearInterpolation(
                        firstPrevious.WeakAxisBendingMoment, firstPrevious.Location,
                        firstNext.WeakAxisBendingMoment, firstNext.Location, location),
                    StrongAxisBendingMoment = LinearInterpolation(
                        firstPrevious.StrongAxisBendingMoment, firstPrevious.Location,
                        firstNext.StrongAxisBendingMoment, firstNext.Location, location),
                    StrongAxisShearForce = LinearInterpolation(
                        firstPrevious.StrongAxisShearForce, firstPrevious.Location,
                        firstNext.StrongAxisShearForce, firstNext.Location, location),
                    WeakAxisShearForce = LinearInterpolation(
                        firstPrevious.WeakAxisShearForce, firstPrevious.Location,
                        firstNext.WeakAxisShearForce, firstNext.Location, location),
                    WeakAxisDeflection = LinearInterpolation(
                        firstPrevious.WeakAxisDeflection, firstPrevious.Location,
                        firstNext.WeakAxisDeflection, firstNext.Location, location)
                };

                // The interpolated point goes only into the returned list; the input sequence is
                // left unchanged.
                locationSectionalForces.Add(newSectionalForceResultModel);
            }

            return locationSectionalForces;
        }

        private static double LinearInterpolation(double value1, double location1,
            double value2, double location2, double location)
        {
            // Follows the straight line through (location1, value1) and (location2, value2). For
            // example, values of 10 at 2 and 30 at 4 give, at location 3, 10 + (1 × 20) / 2 = 20.
            // The caller always passes location1 < location2, so the divisor is not zero.
            var linearInterpolateResult = value1 + ((location - location1) * (value2 - value1)) / (location2 - location1);

            return linearInterpolateResult;
        }
    }
}

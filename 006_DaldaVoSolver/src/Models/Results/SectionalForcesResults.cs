/*
 * Helpers over sequences of SectionalForce: look up or linearly interpolate forces at a location,
 * find peak magnitudes, scale every value, and add two force lists point by point. Each helper
 * that creates values builds plain SectionalForce objects, so subtype-only data is dropped except
 * when an existing point is returned unchanged. SectionalForcesResults holds a force sequence
 * together with its reactions.
 */
using DaldaVo.Solver.Models.Results.Steel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.Solver.Models.Results
{
    internal static class IEnumerableSectionalForceExtensions
    {
        /// <summary>
        /// The sequence must be non-empty, because Min and Max throw on empty input. A location
        /// outside the span from the smallest to the largest location throws. An exact match
        /// returns the stored object itself. Otherwise the result is interpolated between the last
        /// point below and the first point above, and these are the neighbours only when the points
        /// are in ascending location order. Example: M=10 at 0 and M=30 at 2, asked at 0.5, gives
        /// 10 + 0.5·20/2 = 15.
        /// </summary>
        internal static SectionalForce GetSectionalForceAtLocation(this IEnumerable<SectionalForce> sectionalForces, double location)
        {
            if (location > sectionalForces.Max(item => item.Location) || 
                location < sectionalForces.Min(item => item.Location))          
                    throw new Exception($"The local '{location}' but be within the column " +
                        $"('{sectionalForces.Min(item => item.Location)}' - " +
                        $"'{sectionalForces.Max(item => item.Location)}')");


            // Matching uses exact floating equality, so 1.0000001 does not match a stored 1.0 and
            // is interpolated instead. If duplicate locations exist, the first one wins.
            var result = sectionalForces.Where(item => item.Location == location).FirstOrDefault();

            if (result == null)
            {
                // The range check above guarantees at least one point on each side, so Last and
                // First cannot fail here.
                var sectionalForceBefore = sectionalForces.Where(item => item.Location < location).Last();
                var sectionalForcefollowing = sectionalForces.Where(item => item.Location > location).First(); ;

                var normalForce = LinearInterpolation(sectionalForceBefore.NormalForce, sectionalForceBefore.Location, sectionalForcefollowing.NormalForce, sectionalForcefollowing.Location, location);
                var strongAxisShearForce = LinearInterpolation(sectionalForceBefore.StrongAxisShearForce, sectionalForceBefore.Location, sectionalForcefollowing.StrongAxisShearForce, sectionalForcefollowing.Location, location);
                var strongAxisBendingMoment = LinearInterpolation(sectionalForceBefore.StrongAxisBendingMoment, sectionalForceBefore.Location, sectionalForcefollowing.StrongAxisBendingMoment, sectionalForcefollowing.Location, location);
                var strongAxisRotation = LinearInterpolation(sectionalForceBefore.StrongAxisRotation, sectionalForceBefore.Location, sectionalForcefollowing.StrongAxisRotation, sectionalForcefollowing.Location, location);
                var strongAxisDeflection = LinearInterpolation(sectionalForceBefore.StrongAxisDeflection, sectionalForceBefore.Location, sectionalForcefollowing.StrongAxisDeflection, sectionalForcefollowing.Location, location);
                var weakAxisBendingMoment = LinearInterpolation(sectionalForceBefore.WeakAxisBendingMoment, sectionalForceBefore.Location, sectionalForcefollowing.WeakAxisBendingMoment, sectionalForcefollowing.Location, location);
                var weakAxisShearForce = LinearInterpolation(sectionalForceBefore.WeakAxisShearForce, sectionalForceBefore.Location, sectionalForcefollowing.WeakAxisShearForce, sectionalForcefollowing.Location, location);
                var weakAxisRotation = LinearInterpolation(sectionalForceBefore.WeakAxisRotation, sectionalForceBefore.Location, sectionalForcefollowing.WeakAxisRotation, sectionalForcefollowing.Location, location);
                var weakAxisDeflection = LinearInterpolation(sectionalForceBefore.WeakAxisDeflection, sectionalForceBefore.Location, sectionalForcefollowing.WeakAxisDeflection, sectionalForcefollowing.Location, location);

                // An interpolated point is a base SectionalForce even when the inputs are a
                // subtype.
                result = new SectionalForce(location, normalForce, strongAxisShearForce, strongAxisBendingMoment, strongAxisRotation, strongAxisDeflection, weakAxisShearForce, weakAxisBendingMoment, weakAxisRotation, weakAxisDeflection);
            }

            return result;
        }

        /// <summary>
        /// The result is the largest magnitude regardless of sign; an empty sequence throws.
        /// </summary>
        internal static double GetAbsoluteMaxStrongAxisBendingMoment(this IEnumerable<SectionalForce> sectionalForces)
        {
            var result = sectionalForces.Max(item => Math.Abs(item.StrongAxisBendingMoment));

            return result;
        }

        internal static double GetAbsoluteMaxWeakAxisBendingMoment(this IEnumerable<SectionalForce> sectionalForces)
        {
            var result = sectionalForces.Max(item => Math.Abs(item.WeakAxisBendingMoment));

            return result;
        }

        /// <summary>
        /// Each point's moment is combined as a vector, and the largest is taken. For example, weak
        /// 3 and strong 4 give 5. This can be smaller than combining the two separate axis peaks
        /// when they occur at different points.
        /// </summary>
        internal static double GetAbsoluteMaxTotalBendingMoment(this IEnumerable<SectionalForce> sectionalForces)
        {
            var result = sectionalForces.Max(item => Math.Sqrt(item.WeakAxisBendingMoment * item.WeakAxisBendingMoment + item.StrongAxisBendingMoment * item.StrongAxisBendingMoment));

            return result;
        }

        /// <summary>
        /// Compression is a negative normal force, so the most negative value is flipped to
        /// positive. A minimum of -120 gives 120.
        /// </summary>
        internal static double GetAbsoluteMaxCompression(this IEnumerable<SectionalForce> sectionalForces)
        {
            var result = -sectionalForces.Min(item => item.NormalForce);

            // With no compression anywhere, for example a minimum of 50, the negated value -50 is
            // clamped to 0.
            if (result <= 0)
                result = 0;

            return result;
        }

        /// <summary>
        /// Every value, including rotations and deflections, is multiplied, and only the location
        /// is kept. The result is a read-only wrapper over a new list.
        /// </summary>
        internal static IEnumerable<SectionalForce> MultiplyByFactor(this IEnumerable<SectionalForce> sectionalForces, double factor)
        {
            var result = new List<SectionalForce>();

            foreach (var item in sectionalForces)
            {
                result.Add(new SectionalForce(
                    item.Location,
                    item.NormalForce * factor,
                    item.StrongAxisShearForce * factor,
                    item.StrongAxisBendingMoment * factor,
                    item.StrongAxisRotation * factor,
                    item.StrongAxisDeflection * factor,
                    item.WeakAxisShearForce * factor,
                    item.WeakAxisBendingMoment * factor,
                    item.WeakAxisRotation * factor,
                    item.WeakAxisDeflection * factor));
            }

            return result.AsReadOnly();
        }

        /// <summary>
        /// If either side is empty, the other sequence is returned as the very same instance.
        /// Otherwise the points are paired by index and must match in count and in exact location.
        /// Both inputs are enumerated several times here, by Any, Count and ToList.
        /// </summary>
        internal static IEnumerable<SectionalForce> Add(this IEnumerable<SectionalForce> sectionalForces, IEnumerable<SectionalForce> addtionalSectionalForces)
        {
            if (!sectionalForces.Any())
                return addtionalSectionalForces;

            if (!addtionalSectionalForces.Any())
                return sectionalForces;


            // A count mismatch throws ArgumentException before any sums are made.
            if (sectionalForces.Count() != addtionalSectionalForces.Count())
                throw new ArgumentException("Sectional forces med me idential in length");


            var list1 = sectionalForces.ToList();
            var list2 = addtionalSectionalForces.ToList();

            var newList = new List<SectionalForce>();

            for (int i = 0; i < list1.Count; i++)
            {
                newList.Add(Add(list1[i], list2[i]));
            }

            return newList;
        }

        private static SectionalForce Add(this SectionalForce sectionalForce, SectionalForce addtionalSectionalForce)
        {
            // The locations must be exactly equal; paired points whose locations differ by any
            // amount throw.
            if (sectionalForce.Location != addtionalSectionalForce.Location)
                throw new Exception("Can not add sectional forces with diffrent locations");

            var result = new SectionalForce(
                sectionalForce.Location,
                sectionalForce.NormalForce + addtionalSectionalForce.NormalForce,
                sectionalForce.StrongAxisShearForce + addtionalSectionalForce.StrongAxisShearForce,
                sectionalForce.StrongAxisBendingMoment + addtionalSectionalForce.StrongAxisBendingMoment,
                sectionalForce.StrongAxisRotation + addtionalSectionalForce.StrongAxisRotation,
                sectionalForce.StrongAxisDeflection + addtionalSectionalForce.StrongAxisDeflection,
                sectionalForce.WeakAxisShearForce + addtionalSectionalForce.WeakAxisShearForce,
                sectionalForce.WeakAxisBendingMoment + addtionalSectionalForce.WeakAxisBendingMoment,
                sectionalForce.WeakAxisRotation + addtionalSectionalForce.WeakAxisRotation,
                sectionalForce.WeakAxisDeflection + addtionalSectionalForce.WeakAxisDeflection);

            return result;
        }

        /// <summary>
        /// This is the straight line through (location1, value1) and (location2, value2), evaluated
        /// at location. The lookup calls it only with location1 &lt; location &lt; location2, so
        /// the divisor is never zero there.
        /// </summary>
        private static double LinearInterpolation(double value1, double location1, double value2, double location2, double location)
        {
            var result = value1 + (location - location1) * (value2 - value1) / (location2 - location1);

            return result;
        }
    }

    /// <summary>
    /// Both the forces and the reactions must be non-null. The sequences are kept as given.
    /// </summary>
    public class SectionalForcesResults
    {
        internal SectionalForcesResults(IEnumerable<SectionalForce> sectionalForces, IEnumerable<Reaction> reactions)
        {
            SectionalForces = sectionalForces ?? throw new ArgumentNullException(nameof(sectionalForces));
            Reactions = reactions ?? throw new ArgumentNullException(nameof(reactions));
        }

        public IEnumerable<SectionalForce> SectionalForces { get; }
        public IEnumerable<Reaction> Reactions { get; }
    }
}

/*
 * Builds imperfection shapes for a concrete column as Imperfection objects, each made of four
 * location-dependent functions (strong and weak deflection and rotation) plus a scale factor. The
 * thermal path scales the load-case deflected shape so that its peak on each axis matches a
 * constant-curvature bow. The load-direction path scales the same shape to a 0.01 peak. The main
 * path creates a strong- or weak-axis critical normal force calculator and gets its critical load
 * result. It sets an eccentricity equal to the buckling length divided by the imperfection factor,
 * then scales the shape from that result so a sampled extreme equals the eccentricity, with a sign
 * that depends on the imperfection type. BuildModel stores the node count each critical calculator
 * is built with.
 */
using DaldaVo.Solver.Adapters;
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Imperfections;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace DaldaVo.Solver.Calculators.ConcreteCalculators
{
    /// <summary>
    /// An <see cref="ImperfectionCalculator"/> for <see cref="ConcreteColumn"/>s
    /// </summary>
    internal class ConcreteImperfectionCalculator
    {
        /// <summary>
        /// Constructs an <see cref="ImperfectionCalculator"/>
        /// </summary>
        /// <param name="column">The <see cref="ConcreteColumn"/> for which imperfection are calculated</param>
        /// <param name="feaAdapter">The <see cref="MelsaBexConcreteAdapter"/> used to generate <see cref="Imperfection"/></param>
        /// <exception cref="ArgumentNullException"></exception>
        internal ConcreteImperfectionCalculator(ConcreteColumn column, MelsaBexConcreteAdapter feaAdapter)
        {
            Column = column ?? throw new ArgumentNullException(nameof(column));
            _feaAdapter = feaAdapter ?? throw new ArgumentNullException(nameof(feaAdapter));
        }

        /// <summary>
        /// Handed to each strong- or weak-axis critical normal force calculator that GetCalculator
        /// creates; this class does not call it directly.
        /// </summary>
        private readonly MelsaBexConcreteAdapter _feaAdapter;
        /// <summary>
        /// The <see cref="Column"/> for which imperfection are calculated
        /// </summary>
        internal ConcreteColumn Column { get; }

        /// <summary>
        /// The minimum amount of nodes to be placed between restraints
        /// </summary>
        private int MinNodesBetweenSupports { get; set; }

        /// <summary>
        /// Scales each axis on its own so that the largest absolute load-case deflection equals
        /// that axis's thermal bow. The Imperfection's own factor is 1 because the scaling already
        /// sits inside the four functions. Without compression, an empty Imperfection is returned.
        /// </summary>
        internal Imperfection CalculateThermalImperfection(IEnumerable<SectionalForce> sectionalForces, double thermalCurvatureY, double thermalCurvatureZ, double bucklingLengthY, double bucklingLengthZ, CancellationToken cancellationToken)
        {
            if (sectionalForces.GetAbsoluteMaxCompression() <= 0)
                return new Imperfection();
            // This is the mid-length deflection of a member bent to constant curvature over the
            // buckling length, k·L²/8; for example, curvature 0.002 over length 4 gives 0.125 ×
            // 0.002 × 16 = 0.004.
            double rY = 0.125 * thermalCurvatureY * bucklingLengthY * bucklingLengthY;
            double maxDeflectionY = sectionalForces.Max(item => Math.Abs(item.StrongAxisDeflection));
            // With the 0.004 bow and a largest strong-axis deflection of 0.002, the factor is
            // |0.004 / 0.002| = 2, so the deflected shape is doubled.
            double amplificationY = GetAmplificationFactor(rY, maxDeflectionY);
            double rZ = 0.125 * thermalCurvatureZ * bucklingLengthZ * bucklingLengthZ;
            double maxDeflectionZ = sectionalForces.Max(item => Math.Abs(item.WeakAxisDeflection));
            double amplificationZ = GetAmplificationFactor(rZ, maxDeflectionZ);
            // The lambdas capture sectionalForces and look up the sectional force at a location
            // each time they are evaluated, rather than copying values now.
            Imperfection imperfection = new(x => amplificationY * sectionalForces.GetSectionalForceAtLocation(x).StrongAxisDeflection,
                x => amplificationY * sectionalForces.GetSectionalForceAtLocation(x).StrongAxisRotation,
                x => amplificationZ * sectionalForces.GetSectionalForceAtLocation(x).WeakAxisDeflection,
                x => amplificationZ * sectionalForces.GetSectionalForceAtLocation(x).WeakAxisRotation,
                1
                );
            return imperfection;
        }

        /// <summary>
        /// Calculates the <see cref="Imperfection"/> with the provided data
        /// </summary>
        /// <param name="imperfection">Describes which imperfections need to be generated</param>
        /// <param name="sectionalForces">The <see cref="SectionalForce"/>s used to calculate the <see cref="Imperfection"/></param>
        /// <param name="strongAxisBucklingLength">The strong elastic buckling length to use in case the provided <see cref="ImperfectionModel"/> requires an elastic buckling length</param>
        /// <param name="weakAxisBucklingLength">The weak elastic buckling length to use in case the provided <see cref="ImperfectionModel"/> requires an elastic buckling length</param>
        /// <returns></returns>
        internal Imperfection CalculateImperfection(ImperfectionModel imperfection, IEnumerable<SectionalForce> sectionalForces, double strongAxisBucklingLength, double weakAxisBucklingLength, CancellationToken cancellationToken)
        {
            // This check comes before the None test below, which would otherwise return an empty
            // result for the same input.
            if (imperfection.Type == ImperfectionType.None && SolverSettings.IncludeImperfectionInDirectionOfLoad)
                return CalculateImperfectionInDirectionOfLoad(imperfection.Type, sectionalForces, cancellationToken);

            if (imperfection.Type == ImperfectionType.None || sectionalForces.GetAbsoluteMaxCompression() <= 0)
                return new Imperfection();

            // GetCalculator passes MinNodesBetweenSupports to the new calculator, so without an
            // earlier BuildModel call the property's default of 0 is used.
            CriticalNormalForceCalculator criticalNormalForceCalculator = GetCalculator(imperfection.Type, sectionalForces);
            var criticalLoadResult = criticalNormalForceCalculator.CalculateCriticalLoadResult(sectionalForces, cancellationToken);
            // A null critical load result gives an empty Imperfection, whereas an infinite
            // amplification factor further down gives null.
            if (criticalLoadResult == null)
                return new Imperfection();

            // This switch uses the same axis grouping as GetCalculator, so the buckling length
            // belongs to the axis the critical calculation used.
            double bucklingLength = imperfection.Type switch
            {
                ImperfectionType.PositiveStrongAxis or ImperfectionType.NegativeStrongAxis or ImperfectionType.StrongAxis => strongAxisBucklingLength,
                ImperfectionType.PositiveWeakAxis or ImperfectionType.NegativeWeakAxis or ImperfectionType.WeakAxis => weakAxisBucklingLength,
                _ => throw new Exception("Invalid imperfectiontype")
            };
            // Eccentricity is the buckling length divided by the imperfection factor, or by 400
            // when the factor is null.
            var excentricity = GetExcentricity(bucklingLength, imperfection.Factor);
            var amplificationFactor = GetAmplificationFactor(criticalLoadResult.ElementResults, sectionalForces, excentricity, imperfection.Type);
            // The factor becomes infinite, for example, when every sampled deflection is zero and
            // the eccentricity is positive; null is then returned instead of an Imperfection.
            if (double.IsInfinity(amplificationFactor))
                return null;
            var perfection = GetImperfection(criticalNormalForceCalculator, criticalLoadResult, amplificationFactor);
            return perfection;
        }

        /// <summary>
        /// Calculates the <see cref="Imperfection"/> with the provided data
        /// </summary>
        /// <param name="imperfection">Describes which imperfections need to be generated</param>
        /// <param name="sectionalForces">The <see cref="SectionalForce"/>s used to calculate the <see cref="Imperfection"/></param>
        /// <returns></returns>
        internal Imperfection CalculateImperfection(ImperfectionModel imperfection, IEnumerable<SectionalForce> sectionalForces, CancellationToken cancellationToken)
        {
            // The flow matches the overload above, except that the buckling length comes from the
            // critical normal force calculator instead of the caller.
            if (imperfection.Type == ImperfectionType.None && SolverSettings.IncludeImperfectionInDirectionOfLoad)
                return CalculateImperfectionInDirectionOfLoad(imperfection.Type, sectionalForces, cancellationToken);

            if (imperfection.Type == ImperfectionType.None || sectionalForces.GetAbsoluteMaxCompression() <= 0)
                return new Imperfection();

            CriticalNormalForceCalculator criticalNormalForceCalculator = GetCalculator(imperfection.Type, sectionalForces);
            var criticalLoadResult = criticalNormalForceCalculator.CalculateCriticalLoadResult(sectionalForces, cancellationToken);
            if (criticalLoadResult == null)
                return new Imperfection();
            // The calculator derives the buckling length from its critical load result and the
            // sectional forces before it is divided by the factor.
            var excentricity = GetExcentricity(criticalNormalForceCalculator, criticalLoadResult, sectionalForces, imperfection.Factor);
            var amplificationFactor = GetAmplificationFactor(criticalLoadResult.ElementResults, sectionalForces, excentricity, imperfection.Type);
            if (double.IsInfinity(amplificationFactor))
                return null;
            var perfection = GetImperfection(criticalNormalForceCalculator, criticalLoadResult, amplificationFactor);
            return perfection;
        }

        /// <summary>
        /// Prepares the internal state of this <see cref="ConcreteImperfectionCalculator"/>
        /// </summary>
        /// <param name="minNodesBetweenSupports">See <see cref="MinNodesBetweenSupports"/></param>
        internal void BuildModel(int minNodesBetweenSupports)
        {
            // This only stores the value; GetCalculator reads it each time it builds a critical
            // calculator.
            MinNodesBetweenSupports = minNodesBetweenSupports;
        }

        /// <summary>
        /// Returns 0 when both displacements are zero to 12 decimals, and throws when a nonzero
        /// thermal displacement meets an exactly zero maximum. Otherwise the magnitude of the ratio
        /// is returned, so a negative curvature does not flip the shape.
        /// </summary>
        private double GetAmplificationFactor(double thermalDisplacement, double maxDisplacement)
        {
            if (Math.Round(maxDisplacement, 12) == 0 && Math.Round(thermalDisplacement, 12) == 0)
                return 0;
            if (maxDisplacement == 0)
                throw new Exception("Thermal displcement must be 0 when max displacement is 0");
            return Math.Abs(thermalDisplacement / maxDisplacement);
        }

        /// <summary>
        /// Scales the load-case deflected shape so the largest resultant of the two deflections is
        /// 0.01 in model length units. The type argument is not used. A zero maximum deflection
        /// gives an empty imperfection.
        /// </summary>
        private Imperfection CalculateImperfectionInDirectionOfLoad(ImperfectionType imperfectionType, IEnumerable<SectionalForce> sectionalForces, CancellationToken cancellationToken)
        {
            if (sectionalForces.GetAbsoluteMaxCompression() <= 0)
                return new Imperfection();
            // This is the largest resultant of the two deflection components over all sectional
            // forces; a point with components 0.03 and 0.04 gives 0.05.
            double maxDeflection = sectionalForces.Max(item => Math.Sqrt(item.WeakAxisDeflection * item.WeakAxisDeflection + item.StrongAxisDeflection * item.StrongAxisDeflection));
            double excentricity = 0.01;
            // With that 0.05 resultant the factor is 0.01 / 0.05 = 0.2. It is passed to the
            // Imperfection as its factor rather than folded into the functions.
            double amplificationFactor = excentricity / maxDeflection;
            if (double.IsInfinity(amplificationFactor))
                return new Imperfection();
            Imperfection imperfection = new(x => sectionalForces.GetSectionalForceAtLocation(x).StrongAxisDeflection,
                x => sectionalForces.GetSectionalForceAtLocation(x).StrongAxisRotation,
                x => sectionalForces.GetSectionalForceAtLocation(x).WeakAxisDeflection,
                x => sectionalForces.GetSectionalForceAtLocation(x).WeakAxisRotation,
                amplificationFactor
                );
            return imperfection;
        }

        private CriticalNormalForceCalculator GetCalculator(ImperfectionType imperfectionType, IEnumerable<SectionalForce> sectionalForces)
        {
            // Any type other than the six axis types throws; callers reach this only after
            // returning early for None.
            CriticalNormalForceCalculator calculator = imperfectionType switch
            {
                ImperfectionType.PositiveStrongAxis or ImperfectionType.NegativeStrongAxis or ImperfectionType.StrongAxis => new ConcreteStrongAxisBucklingLengthCalculator(_feaAdapter, Column, sectionalForces),
                ImperfectionType.PositiveWeakAxis or ImperfectionType.NegativeWeakAxis or ImperfectionType.WeakAxis => new ConcreteWeakAxisBucklingLengthCalculator(_feaAdapter, Column, sectionalForces),
                _ => throw new Exception("Invalid imperfectiontype")
            };
            calculator.BuildModel(MinNodesBetweenSupports);
            return calculator;
        }

        private double GetExcentricity(CriticalNormalForceCalculator calculator, MelsaBex.Library.Models.Results.CriticalLoadResult criticalLoadResult, IEnumerable<SectionalForce> sectionalForces, double? imperfectionFactor)
        {
            var bucklingLength = calculator.GetBucklingLength(criticalLoadResult, sectionalForces);
            return GetExcentricity(bucklingLength, imperfectionFactor);
        }

        private double GetExcentricity(double bucklingLength, double? imperfectionFactor)
        {
            // A null factor falls back to 400, so a buckling length of 5 gives 5 / 400 = 0.0125; a
            // factor of 0 gives an infinite eccentricity.
            var factor = imperfectionFactor ?? 400;
            return bucklingLength / factor;
        }

        private Imperfection GetImperfection(CriticalNormalForceCalculator calculator, MelsaBex.Library.Models.Results.CriticalLoadResult criticalLoadResult, double factor)
        {
            // The functions read the critical load result's element results at each location when
            // evaluated, and the factor scales all four of them through the Imperfection.
            Imperfection imperfection = new(
                x => GetStrongAxisDeflection(criticalLoadResult.ElementResults, x),
                x => GetStrongAxisRotation(criticalLoadResult.ElementResults, x),
                x => GetWeakAxisDeflection(criticalLoadResult.ElementResults, x),
                x => GetWeakAxisRotation(criticalLoadResult.ElementResults, x),
                factor
                );
            return imperfection;
        }

        private double GetAmplificationFactor(IEnumerable<MelsaBex.Library.Models.Results.ElementResult> elementResults, IEnumerable<SectionalForce> sectionalForces, double excentricity, ImperfectionType imperfectionType)
        {
            // The shape is sampled from the beam start to the beam end in steps of one hundredth
            // of that span, keeping the largest and smallest combined deflection.
            var imperfectionLocations = Column.GetBeamLocation();
            var start = imperfectionLocations.beamStartLocation;
            var end = imperfectionLocations.BeamEndLocation;
            //Calculate min & max imperfection
            double maxResult = double.NegativeInfinity;
            double minResult = double.PositiveInfinity;

            for (double i = start; i <= end; i += (end - start) / 100)
            {
                // GetDeflection adds the weak- and strong-axis deflections, so the extremes are
                // those of their sum.
                double result = GetDeflection(elementResults, i);
                maxResult = Math.Max(result, maxResult);
                minResult = Math.Min(result, minResult);
            }

            // Positive and Negative types fix the sign of the larger extreme. The unsigned
            // StrongAxis and WeakAxis types pick whichever sign gives the larger combined bending
            // moment.
            return imperfectionType switch
            {
                ImperfectionType.PositiveStrongAxis or ImperfectionType.PositiveWeakAxis => GetAmplificationFactorForPositive(maxResult, minResult, excentricity),
                ImperfectionType.NegativeStrongAxis or ImperfectionType.NegativeWeakAxis => GetAmplificationFactorForNegative(maxResult, minResult, excentricity),
                ImperfectionType.StrongAxis => GetAmplificationFactorForStrongAxis(maxResult, minResult, excentricity, elementResults,sectionalForces),
                ImperfectionType.WeakAxis => GetAmplificationFactorForWeakAxis(maxResult, minResult, excentricity, elementResults, sectionalForces),
                _ => throw new Exception("InvalidImperfectionType")
            };
        }

        /// <summary>
        /// First picks the earliest element in sequence order whose node X range holds the location
        /// rounded to 12 decimals, so at a shared node the earlier element wins. It throws when no
        /// element covers the location. The local coordinate is clamped to between 0 and the
        /// element length. The other three deflection and rotation helpers use the same lookup.
        /// </summary>
        private double GetStrongAxisDeflection(IEnumerable<MelsaBex.Library.Models.Results.ElementResult> elementResults, double location)
        {
            var elementResult = elementResults.First(item => item.Element.StartNode.X <= Math.Round(location, 12) && item.Element.EndNode.X >= Math.Round(location, 12));
            var endCoordinateOfBeam = Math.Max(0, location - elementResult.Element.StartNode.X);
            return elementResult.GetStrongAxisDeflection(Math.Min(endCoordinateOfBeam, elementResult.Element.Length));
        }

        private double GetStrongAxisRotation(IEnumerable<MelsaBex.Library.Models.Results.ElementResult> elementResults, double location)
        {
            var elementResult = elementResults.First(item => item.Element.StartNode.X <= Math.Round(location, 12) && item.Element.EndNode.X >= Math.Round(location, 12));
            var endCoordinateOfBeam = Math.Max(0, location - elementResult.Element.StartNode.X);
            return elementResult.GetStrongAxisRotation(Math.Min(endCoordinateOfBeam, elementResult.Element.Length));
        }

        private double GetWeakAxisDeflection(IEnumerable<MelsaBex.Library.Models.Results.ElementResult> elementResults, double location)
        {
            var elementResult = elementResults.First(item => item.Element.StartNode.X <= Math.Round(location, 12) && item.Element.EndNode.X >= Math.Round(location, 12));
            var endCoordinateOfBeam = Math.Max(0, location - elementResult.Element.StartNode.X);
            return elementResult.GetWeakAxisDeflection(Math.Min(endCoordinateOfBeam, elementResult.Element.Length));
        }

        private double GetWeakAxisRotation(IEnumerable<MelsaBex.Library.Models.Results.ElementResult> elementResults, double location)
        {
            var elementResult = elementResults.First(item => item.Element.StartNode.X <= Math.Round(location, 12) && item.Element.EndNode.X >= Math.Round(location, 12));
            var endCoordinateOfBeam = Math.Max(0, location - elementResult.Element.StartNode.X);
            return elementResult.GetWeakAxisRotation(Math.Min(endCoordinateOfBeam, elementResult.Element.Length));
        }

        private double GetDeflection(IEnumerable<MelsaBex.Library.Models.Results.ElementResult> elementResults, double location)
        {
            return GetWeakAxisDeflection(elementResults, location) + GetStrongAxisDeflection(elementResults, location);
        }

        private double GetStrongAxisBendingMoment(IEnumerable<MelsaBex.Library.Models.Results.ElementResult> elementResults, double location)
        {
            // This is the same lookup with the location rounded to 5 decimals instead of 12, so a
            // location a little past an element's end still matches that element.
            var elementResult = elementResults.First(item => item.Element.StartNode.X <= Math.Round(location, 5) && item.Element.EndNode.X >= Math.Round(location, 5));
            var endCoordinateOfBeam = Math.Max(0, location - elementResult.Element.StartNode.X);
            return elementResult.GetStrongAxisBendingMoment(Math.Min(endCoordinateOfBeam, elementResult.Element.Length));
        }

        private double GetWeakAxisBendingMoment(IEnumerable<MelsaBex.Library.Models.Results.ElementResult> elementResults, double location)
        {
            var elementResult = elementResults.First(item => item.Element.StartNode.X <= Math.Round(location, 5) && item.Element.EndNode.X >= Math.Round(location, 5));
            var endCoordinateOfBeam = Math.Max(0, location - elementResult.Element.StartNode.X);
            return elementResult.GetWeakAxisBendingMoment(Math.Min(endCoordinateOfBeam, elementResult.Element.Length));
        }

        /// <summary>
        /// Divides by the signed extreme of larger magnitude, so that point of the shape becomes
        /// +excentricity; ties use eMax. Example: eMax 0.3, eMin -0.8 and excentricity 0.01 give
        /// 0.01 / -0.8 = -0.0125, which turns -0.8 into +0.01.
        /// </summary>
        private double GetAmplificationFactorForPositive(double eMax, double eMin, double excentricity)
        {
            //Amplification factor for use eMax in the positive direction (i.e. E*amplification factor).
            if (Math.Abs(eMax) >= Math.Abs(eMin))
                return excentricity / eMax;
            return excentricity / eMin;
        }

        /// <summary>
        /// Mirrors the positive case: with the same numbers, -0.01 / -0.8 = 0.0125 makes that
        /// extreme -0.01.
        /// </summary>
        private double GetAmplificationFactorForNegative(double eMax, double eMin, double excentricity)
        {
            //Amplification factor for use eMax in the negative direction (i.e. E*amplification factor).
            if (Math.Abs(eMax) >= Math.Abs(eMin))
                return -excentricity / eMax;
            return -excentricity / eMin;
        }

        /// <summary>
        /// The magnitude makes the largest absolute sampled deflection equal the eccentricity. The
        /// sign comes from adding and subtracting the scaled mode moment to each strong-axis moment
        /// and keeping the sign whose largest absolute sum is greater. Ties and an empty force list
        /// give the negative sign.
        /// </summary>
        private double GetAmplificationFactorForStrongAxis(double eMax, double eMin, double excentricity, IEnumerable<MelsaBex.Library.Models.Results.ElementResult> elementResults, IEnumerable<SectionalForce> sectionalForces)
        {
            double calculatedAmplificationFactor = excentricity / Math.Max(Math.Abs(eMax), Math.Abs(eMin));
            double maxResult = double.NegativeInfinity;
            double minResult = double.NegativeInfinity;
            foreach (SectionalForce f in sectionalForces)
            {
                var imperfectionMoment = calculatedAmplificationFactor * GetStrongAxisBendingMoment(elementResults, f.Location);
                // Example: a load moment of 10 and an imperfection moment of 2 give 12 for the
                // added sign and 8 for the subtracted sign, so the positive factor is kept. Both
                // trackers hold maxima.
                maxResult = Math.Max(maxResult, Math.Abs(f.StrongAxisBendingMoment + imperfectionMoment));
                minResult = Math.Max(minResult, Math.Abs(f.StrongAxisBendingMoment - imperfectionMoment));
            }
            if (maxResult > minResult)
                return calculatedAmplificationFactor;
            return -calculatedAmplificationFactor;
        }

        /// <summary>
        /// Uses the same sign selection as the strong-axis version, applied to weak-axis bending
        /// moments.
        /// </summary>
        private double GetAmplificationFactorForWeakAxis(double eMax, double eMin, double excentricity, IEnumerable<MelsaBex.Library.Models.Results.ElementResult> elementResults, IEnumerable<SectionalForce> sectionalForces)
        {
            double calculatedAmplificationFactor = excentricity / Math.Max(Math.Abs(eMax), Math.Abs(eMin));
            double maxResult = double.NegativeInfinity;
            double minResult = double.NegativeInfinity;
            foreach (SectionalForce f in sectionalForces)
            {
                var imperfectionMoment = calculatedAmplificationFactor * GetWeakAxisBendingMoment(elementResults, f.Location);
                maxResult = Math.Max(maxResult, Math.Abs(f.WeakAxisBendingMoment + imperfectionMoment));
                minResult = Math.Max(minResult, Math.Abs(f.WeakAxisBendingMoment - imperfectionMoment));
            }
            if (maxResult > minResult)
                return calculatedAmplificationFactor;
            return -calculatedAmplificationFactor;
        }
    }
}

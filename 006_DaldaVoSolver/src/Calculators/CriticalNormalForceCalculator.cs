/*
 * Computes critical normal forces and buckling-mode imperfections from an eigenvalue analysis
 * driven only by axial force. CalculateCriticalLoadResult runs the base solve with no external
 * loads, and each element takes its normal force from the first-order sectional forces.
 * GetCriticalNormalForce pairs the acting maximum compression with the critical load factor.
 * GetImperfection wraps the mode shape as deflection and rotation functions, scaled so the peak
 * sampled deflection equals a given eccentricity.
 */
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.Loads;
using MelsaBex.Library.Models.Results;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Imperfections;
using DaldaVo.Solver.Models.Loads;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Settings;
using Load = DaldaVo.Solver.Models.Loads.Load;

namespace DaldaVo.Solver.Calculators
{
    internal abstract class CriticalNormalForceCalculator : CriticalLoadCalculator
    {
        internal CriticalNormalForceCalculator(Column column, BucklingSettings bucklingSettings) : base(column, bucklingSettings) { }

        /// <summary>
        /// Derived classes decide how a buckling length follows from the eigenvalue result and the
        /// sectional forces.
        /// </summary>
        internal abstract double GetBucklingLength(CriticalLoadResult criticalLoadResult, IEnumerable<SectionalForce> sectionalForces);


        internal virtual CriticalLoadResult? CalculateCriticalLoadResult(IEnumerable<SectionalForce> sectionalForces, CancellationToken cancellationToken)
        {
            double maxCompression = sectionalForces.GetAbsoluteMaxCompression();
            // With no compression there is nothing to buckle, so the solve is skipped and null is
            // returned. GetCriticalNormalForce turns that null into infinite values.
            if (maxCompression <= 0) return null;
            // An empty load list leaves the destabilizing load collection empty, so the result
            // depends only on the normal forces fed in through GetElementNonLinearSettings.
            return base.CalculateCriticalLoadResult(sectionalForces, new List<Load>(), cancellationToken);
        }

        internal CriticalNormalForceResult GetCriticalNormalForce(CriticalLoadResult? criticalLoadResult, IEnumerable<SectionalForce> sectionalForces)
        {
            if (criticalLoadResult == null) return new CriticalNormalForceResult(double.PositiveInfinity, double.PositiveInfinity);
            double actingNormalForce = sectionalForces.GetAbsoluteMaxCompression();
            // Infinity in both fields marks the no-compression case the same way as a null result.
            if (actingNormalForce <= 0) return new CriticalNormalForceResult(double.PositiveInfinity, double.PositiveInfinity);
            double criticalLoadFactor = GetCriticalLoadFactor(criticalLoadResult);
            double bucklingNormalForce = actingNormalForce * criticalLoadFactor;
            return new CriticalNormalForceResult(actingNormalForce, criticalLoadFactor);
        }

        protected Imperfection GetImperfection(CriticalLoadResult criticalLoadResult,double excentricity)
        {
            // A negative load factor yields a default Imperfection instead of a scaled mode shape.
            if (criticalLoadResult.CritialLoadFactor < 0) return new Imperfection();
            double imperfectionAmplicationFactor = GetImperfectionAmplicationFactor(criticalLoadResult.ElementResults, excentricity);
            // The lambdas capture the element results and evaluate the mode shape lazily, each
            // time a location is queried.
            Imperfection imperfection = new Imperfection(
                (x) => GetStrongAxisDeflection(criticalLoadResult.ElementResults, x),
                (x) => GetStrongAxisRotation(criticalLoadResult.ElementResults, x),
                (x) => GetWeakAxisDeflection(criticalLoadResult.ElementResults, x),
                (x) => GetWeakAxisRotation(criticalLoadResult.ElementResults, x),
                imperfectionAmplicationFactor);
            return imperfection;
        }

        protected override IEnumerable<ElementNonLinearSettings> GetElementNonLinearSettings(IEnumerable<SectionalForce> firstOrderSectionalForces, LoadCollection loads)
        {
            
            List<ElementNonLinearSettings> elementNonLinearSettings = [];
            foreach (var element in Model.Elements)
            {
                elementNonLinearSettings.Add(new ElementNonLinearSettings(element)
                {
                    NormalForce = (x) => firstOrderSectionalForces.GetSectionalForceAtLocation(x + element.StartNode.X).NormalForce
                });
            }
          return elementNonLinearSettings.AsReadOnly();
        }


        protected double GetStrongAxisDeflection(IEnumerable<ElementResult> elementResults, double location)
        {
            // At a node shared by two elements, the first element in the sequence wins. First
            // throws if the location lies outside every element.
            ElementResult elementResult = elementResults.First(item => item.Element.StartNode.X <= location && item.Element.EndNode.X >= location);
            double xElement = location - elementResult.Element.StartNode.X;
            double dyz = elementResult.GetStrongAxisDeflection(xElement);
            return dyz;
        }

        protected double GetStrongAxisRotation(IEnumerable<ElementResult> elementResults, double location)
        {
            ElementResult elementResult = elementResults.First(item => item.Element.StartNode.X <= location && item.Element.EndNode.X >= location);
            double xElement = location - elementResult.Element.StartNode.X;
            double dyzAngle = elementResult.GetStrongAxisRotation(xElement);
            return dyzAngle;
        }

        protected double GetWeakAxisDeflection(IEnumerable<ElementResult> elementResults, double location)
        {
            ElementResult elementResult = elementResults.First(item => item.Element.StartNode.X <= location && item.Element.EndNode.X >= location);
            double xElement = location - elementResult.Element.StartNode.X;
            double dxy = elementResult.GetWeakAxisDeflection(xElement);
            return dxy;
        }

        protected double GetWeakAxisRotation(IEnumerable<ElementResult> elementResults, double location)
        {
            ElementResult elementResult = elementResults.First(item => item.Element.StartNode.X <= location && item.Element.EndNode.X >= location);
            double xElement = location - elementResult.Element.StartNode.X;
            double dxyAngle = elementResult.GetWeakAxisRotation(xElement);
            return dxyAngle;
        }

        protected virtual double GetDeflection(IEnumerable<ElementResult> elementResults, double location)
        {
            double dxy = GetWeakAxisDeflection(elementResults, location);
            double dyz = GetStrongAxisDeflection(elementResults, location);
            // Returns the resultant of the weak-axis and strong-axis deflections. For example,
            // deflections of 3 and 4 give 5, so the value is never negative.
            double displacement = Math.Sqrt(Math.Pow(dxy, 2) + Math.Pow(dyz, 2));
            return displacement;
        }


        private double GetImperfectionAmplicationFactor(IEnumerable<ElementResult> elementResults, double excentricity)
        {
            (double startLocation, double endLocation) = Column.GetBeamLocation();
            double maxPositiveDeflection = double.NegativeInfinity;
            double maxNegativeDeflection = double.PositiveInfinity;
            // The beam is sampled in steps of one hundredth of its length, from start location to
            // end location.
            for (double i = startLocation; i <= endLocation; i += (endLocation - startLocation) / 100.0)
            {
                double deflection = GetDeflection(elementResults, i);
                maxPositiveDeflection = Math.Max(deflection, maxPositiveDeflection);
                maxNegativeDeflection = Math.Min(deflection, maxNegativeDeflection);
            }
            double imperfectionFactor;
            // The extreme with the larger magnitude sets the scale. For example, an eccentricity
            // of 0.01 and a peak of 0.5 give a factor of 0.02. With the base GetDeflection every
            // sample is non-negative, so the first branch is taken.
            if (Math.Abs(maxPositiveDeflection) >= Math.Abs(maxNegativeDeflection))
            {
                imperfectionFactor = excentricity / maxPositiveDeflection;
            }
            else
            {
                imperfectionFactor = excentricity / maxNegativeDeflection;
            }

            return imperfectionFactor;
        }

    }
}

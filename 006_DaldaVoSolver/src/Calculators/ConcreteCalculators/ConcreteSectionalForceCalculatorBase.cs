/*
 * Turns the first-iteration sectional forces of a concrete column into equivalent nodal moment
 * loads for creep, shrinkage and thermal expansion, and solves a first-order model under the
 * thermal loads to get an imperfection. For each element, the force at its midpoint goes to the
 * adapter, which returns curvatures. GetEquivalentLoads converts those curvatures to moments
 * through E·I. Each moment then becomes an equal and opposite pair of point moments at the
 * element's two nodes. The methods read Elements and Model from the base calculator, which derived
 * calculators build with their own section and material.
 */
using DaldaVo.Solver.Extensions;
namespace DaldaVo.Solver.Calculators.ConcreteCalculators
{
    using Enums;
    using global::DaldaVo.Solver.Adapters;
    using Models;
    using Models.Imperfections;
    using Models.Loads;
    using Models.Results;
    using MelsaBex.Library.Models;
    using MelsaBex.Library.Models.Results;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    internal abstract class ConcreteSectionalForceCalculatorBase : SectionalForceCalculator
    {
        /// <summary>
        /// Adapter kept by this class; it supplies the curvatures and the extra x coordinates at
        /// moment crossings.
        /// </summary>
        private readonly MelsaBexConcreteAdapter _feaAdaptor;

        /// <summary>
        /// All three references must be non-null and longTermRatio must lie in 0..1 inclusive. NaN
        /// is rejected explicitly, because every comparison with NaN is false and the range test
        /// alone would let it through.
        /// </summary>
        protected ConcreteSectionalForceCalculatorBase(MelsaBexConcreteAdapter feaAdapter, ConcreteColumn column, double longTermRatio, IEnumerable<SectionalForce> sectionalForces)
            : base(column)
        {
            this._feaAdaptor = feaAdapter ?? throw new ArgumentNullException(nameof(feaAdapter));
            this.Column = column ?? throw new ArgumentNullException(nameof(column));
            this.FirstIterationSectionalForces = sectionalForces ?? throw new ArgumentNullException(nameof(sectionalForces));
            if (double.IsNaN(longTermRatio) || longTermRatio < 0 || longTermRatio > 1) throw new ArgumentException($"'{longTermRatio}' is not a valid input", nameof(longTermRatio));
            this.LongTermRatio = longTermRatio;
        }

        internal ConcreteColumn Column { get; }

        internal double LongTermRatio { get; }

        internal IEnumerable<SectionalForce> FirstIterationSectionalForces { get; }

        /// <summary>
        /// Solves the model first-order under the thermal-expansion loads and wraps the deflections
        /// and rotations of both axes as an imperfection. The lambdas capture the results, so each
        /// value is looked up at the requested x whenever the imperfection is evaluated.
        /// </summary>
        internal Imperfection CalculateImperfectionFromThermalExpansion(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var loads = GetLoadsFromThermalExpansion();
            var result = this.Model.SolveFirstOrder(this.GetMelsaBexLoads(loads), cancellationToken);
            var results = ConvertResult(result);

            var imperfection = new Imperfection(
                    x => results.SectionalForces.GetSectionalForceAtLocation(x).StrongAxisDeflection,
                    x => results.SectionalForces.GetSectionalForceAtLocation(x).StrongAxisRotation,
                    x => results.SectionalForces.GetSectionalForceAtLocation(x).WeakAxisDeflection,
                    x => results.SectionalForces.GetSectionalForceAtLocation(x).WeakAxisRotation,
                    1);

            return imperfection;
        }

        protected IEnumerable<Load> GetLoadsFromCreepAndShrinkage()
        {
            var loads = new List<Load>();
            foreach (var element in this.Elements)
            {
                // Each element is represented by the force at its midpoint; for example, nodes at
                // x = 2 and x = 4 sample x = 3.
                var loc = (element.StartNode.X + element.EndNode.X) / 2;
                var sectionalForce = this.FirstIterationSectionalForces.GetSectionalForceAtLocation(loc);
                double curvatureY = 0;
                double curvatureZ = 0;

                // Curvature is requested only when some bending moment acts. With both moments
                // zero, the curvatures stay 0 and the element adds no loads.
                if (sectionalForce.StrongAxisBendingMoment != 0 || sectionalForce.WeakAxisBendingMoment != 0)
                {
                    (curvatureY, curvatureZ) = this._feaAdaptor.GetCurvatureFromShrinkage(sectionalForce.NormalForce, sectionalForce.StrongAxisBendingMoment, sectionalForce.WeakAxisBendingMoment, this.LongTermRatio);
                }

                // Curvatures are negated here, so creep and shrinkage moments have the opposite
                // sign of what GetEquivalentLoads gives for the same curvature.
                var (momentYStart, momentZStart) = this.GetEquivalentLoads(element, -curvatureY, -curvatureZ);

                // Moments that round to zero at three decimals are dropped; for example, 0.0004
                // adds no load while 0.06 does. The start and end moments are equal and opposite,
                // so each pair has no net moment.
                if (Math.Round(momentYStart, 3) != 0)
                {
                    loads.Add(new PointMoment(element.StartNode.X, momentYStart, MomentDirection.LocalYAxis));
                    loads.Add(new PointMoment(element.EndNode.X, -momentYStart, MomentDirection.LocalYAxis));
                }

                if (Math.Round(momentZStart, 3) != 0)
                {
                    loads.Add(new PointMoment(element.StartNode.X, momentZStart, MomentDirection.LocalZAxis));
                    loads.Add(new PointMoment(element.EndNode.X, -momentZStart, MomentDirection.LocalZAxis));
                }
            }

            return loads;
        }

        protected override IEnumerable<double> GetXCoordinates()
        {
            var xCoordinates = new List<double>();

            // Moment-crossing coordinates from the adapter are merged with the base coordinates.
            // Distinct removes exact duplicates only, so {0, 2.5, 5, 2.5} becomes {0, 2.5, 5},
            // while values differing in the last digit both stay.
            xCoordinates.AddRange(this._feaAdaptor.GetXCoordinatesAtMomentCrossings(this.FirstIterationSectionalForces));
            xCoordinates.AddRange(base.GetXCoordinates());

            xCoordinates = xCoordinates.Distinct().OrderBy(item => item).ToList();
            xCoordinates.Sort();

            return xCoordinates;
        }

        private IEnumerable<Load> GetLoadsFromThermalExpansion()
        {
            var loads = new List<Load>();
            foreach (var element in this.Elements)
            {
                var loc = (element.StartNode.X + element.EndNode.X) / 2;
                var sectionalForce = this.FirstIterationSectionalForces.GetSectionalForceAtLocation(loc);
                // Thermal curvature depends only on the two bending moments, not on the normal
                // force or long-term ratio, and is used with its sign unchanged.
                var (curvatureY, curvatureZ) = this._feaAdaptor.GetCurvatureFromThermalExpansion(sectionalForce.StrongAxisBendingMoment, sectionalForce.WeakAxisBendingMoment);
                var (momentY, momentZ) = this.GetEquivalentLoads(element, curvatureY, curvatureZ);

                if (Math.Round(momentY, 3) != 0)
                {
                    loads.Add(new PointMoment(element.StartNode.X, momentY, MomentDirection.LocalYAxis));
                    loads.Add(new PointMoment(element.EndNode.X, -momentY, MomentDirection.LocalYAxis));
                }

                if (Math.Round(momentZ, 3) != 0)
                {
                    loads.Add(new PointMoment(element.StartNode.X, momentZ, MomentDirection.LocalZAxis));
                    loads.Add(new PointMoment(element.EndNode.X, -momentZ, MomentDirection.LocalZAxis));
                }
            }

            return loads;
        }

        /// <summary>
        /// Moment per axis is E·I·κ minus the coupling term E·Iyz·κ of the other axis. Each term is
        /// computed only when that axis's own curvature is nonzero. For example, κy = 0.001, κz =
        /// 0, Iy = 0.002 and E = 30000 give (0.06, 0). The second tuple value is the weak-axis
        /// moment.
        /// </summary>
        private (double IYLoad, double IZLoad) GetEquivalentLoads(Element element, double curvatureY, double curvatureZ)
        {
            double momentLoadY = 0;
            double momentLoadEndY = 0;
            if (curvatureY != 0)
            {
                var thermalMomentYStart = curvatureY * element.CrossSection.StrongAxisMomentOfInertia * element.Material.YoungsModulus - curvatureZ * element.CrossSection.CentrifugalMomentOfInertia * element.Material.YoungsModulus;
                momentLoadY = thermalMomentYStart;
            }

            if (curvatureZ != 0)
            {
                var thermalMomentZStart = curvatureZ * element.CrossSection.WeakAxisMomentOfInertia * element.Material.YoungsModulus - curvatureY * element.CrossSection.CentrifugalMomentOfInertia * element.Material.YoungsModulus;
                momentLoadEndY = thermalMomentZStart;
            }

            return (momentLoadY, momentLoadEndY);
        }
    }
}

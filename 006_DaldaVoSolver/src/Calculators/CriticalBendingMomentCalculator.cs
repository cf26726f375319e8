/*
 * Finds the strong-axis bending moment and the load factor at which a column buckles laterally and
 * torsionally, using a finite-element model whose elements keep only weak-axis bending and
 * torsion. CalculateCriticalBendingMoment takes the largest first-order strong-axis moment and,
 * unless no buckling mode is possible, passes the first-order sectional forces and loads to the
 * base class's CalculateCriticalLoadResult. The two overrides give the CriticalLoadCalculator base
 * class the elements and the force state it works with: GetElement removes degrees of freedom
 * according to BucklingSettings, and GetElementNonLinearSettings exposes the first-order forces to
 * each element as functions of position.
 */
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Extensions;
using DaldaVo.Solver.Models.Loads;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Settings;
using MelsaBex.Library.Enums;
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.CrossSections;
using MelsaBex.Library.Models.Loads;
using MelsaBex.Library.Models.Results;
using System.Threading;
using Load = DaldaVo.Solver.Models.Loads.Load;

namespace DaldaVo.Solver.Calculators
{
    internal abstract class CriticalBendingMomentCalculator : CriticalLoadCalculator
    {
        internal CriticalBendingMomentCalculator(Models.Column column, BucklingSettings bucklingSettings) : base(column, bucklingSettings) { }

        internal CriticalBendingMomentResult CalculateCriticalBendingMoment(IEnumerable<SectionalForce> firstOrderSectionalForces, IEnumerable<Load> loads, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // The absolute maximum over all sections is used, so a moment of -30 and one of 20
            // give 30, whatever the sign.
            var firstOrderMoment = firstOrderSectionalForces.GetAbsoluteMaxStrongAxisBendingMoment();

            // Both infinities are returned for zero moment, or when twist and weak-axis bending
            // are both restrained. GetElement would then remove torsion and weak-axis bending,
            // leaving no free degree of freedom to buckle in.
            if (firstOrderMoment <= 0 || (BucklingSettings.TwistRestrained && BucklingSettings.WeakAxisRestrained == Enums.WeakAxisRestraint.Restraint)) return new CriticalBendingMomentResult(double.PositiveInfinity, double.PositiveInfinity);

            var criticalLoadResult = CalculateCriticalLoadResult(firstOrderSectionalForces, loads, cancellationToken);

            var criticalLoadFactor = GetCriticalLoadFactor(criticalLoadResult);

            cancellationToken.ThrowIfCancellationRequested();

            // The result stores the first-order moment and the load factor separately rather than
            // their product.
            var output = new CriticalBendingMomentResult(firstOrderMoment, criticalLoadFactor);

            return output;
        }

        /// <summary>
        /// Each element ignores elongation, shear deformation and strong-axis bending, so only
        /// weak-axis bending and torsion remain free. The restraint settings below can remove these
        /// as well.
        /// </summary>
        protected override Element GetElement(Func<IElementBuilderStep1> newBuilder, Node startNode, Node endNode)
        {
            var crossSection = GetSectionForMelsaBex();
            var materialForMelsaBex = GetMaterialForMelsaBex();
            var step2 = newBuilder()
                .WithStartNode(startNode)
                .WithEndNode(endNode)
                .WithMaterial(materialForMelsaBex)
                .WithCrossSection(crossSection)
                .IgnoreElongation()
                .IgnoreShearDeformation()
                .IgnoreStrongAxisBending()
                .WithEccentricity(Eccentricity);

            if (BucklingSettings.WeakAxisRestrained == WeakAxisRestraint.Restraint) step2.IgnoreWeakAxisBending();
            if (BucklingSettings.TwistRestrained) step2.IgnoreTorsion();

            var output = step2.Build();

            return output;
        }

        /// <summary>
        /// Builds one settings entry per model element, so the output has the same count and order
        /// as Model.Elements.
        /// </summary>
        protected override IEnumerable<ElementNonLinearSettings> GetElementNonLinearSettings(IEnumerable<SectionalForce> firstOrderSectionalForces, LoadCollection loads)
        {
            var output = new List<ElementNonLinearSettings>();

            foreach (var element in Model.Elements)
            {
                var item = new ElementNonLinearSettings(element)
                {
                    StrongAxisBendingMoment = x => firstOrderSectionalForces.GetSectionalForceAtLocation(x + element.StartNode.X).StrongAxisBendingMoment,
                    StrongAxisShearForce = x => firstOrderSectionalForces.GetSectionalForceAtLocation(x + element.StartNode.X).StrongAxisShearForce,
                    WeakAxisBendingMoment = x => firstOrderSectionalForces.GetSectionalForceAtLocation(x + element.StartNode.X).WeakAxisBendingMoment,
                    WeakAxisShearForce = x => firstOrderSectionalForces.GetSectionalForceAtLocation(x + element.StartNode.X).WeakAxisShearForce,
                    DestabilizingElementLoads = loads.DestabilizingLoads.OfType<DistributedDestabilizingElementLoad>().Where(item => item.Element == element),
                };

                output.Add(item);
            }

            return output;
        }
    }
}

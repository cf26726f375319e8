/*
 * Finds weak-axis buckling of a column and converts its critical compression into an Euler
 * buckling length. The base CriticalNormalForceCalculator drives the analysis through GetElement
 * and GetDeflection. Subclasses supply the material and section. Restraint settings decide whether
 * the analysis runs at all and whether torsion joins the mode.
 */
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Settings;
using MelsaBex.Library.Enums;
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.CrossSections;
using MelsaBex.Library.Models.Results;
using System;
using System.Collections.Generic;

namespace DaldaVo.Solver.Calculators
{
    internal abstract class WeakAxisBucklingLengthCalculator : CriticalNormalForceCalculator
    {
        internal WeakAxisBucklingLengthCalculator(Column column, BucklingSettings bucklingSettings) : base(column, bucklingSettings)
        {
        }

        internal override CriticalLoadResult? CalculateCriticalLoadResult(IEnumerable<SectionalForce> sectionalForces, CancellationToken cancellationToken)
        {
            // Returns null when the weak axis is fully restrained, or when twist is restrained and
            // the weak axis is held only at top or bottom. Free always runs, and so does
            // TopRestraint when twist is not restrained.
            if (BucklingSettings.WeakAxisRestrained == WeakAxisRestraint.Restraint || (BucklingSettings.TwistRestrained && (BucklingSettings.WeakAxisRestrained == WeakAxisRestraint.TopRestraint || BucklingSettings.WeakAxisRestrained == WeakAxisRestraint.BottomRestraint))) return null;

            return base.CalculateCriticalLoadResult(sectionalForces, cancellationToken);
        }

        internal override double GetBucklingLength(CriticalLoadResult criticalLoadResult, IEnumerable<SectionalForce> sectionalForces)
        {
            // Same Euler inversion as the strong-axis variant, L = sqrt(pi² E I / N), but with the
            // weak-axis moment of inertia.
            double normalForce = GetCriticalNormalForce(criticalLoadResult, sectionalForces).CriticalCompression;

            double E = GetMaterialForMelsaBex().YoungsModulus;
            double MoI = GetSectionForMelsaBex().WeakAxisMomentOfInertia;

            // Example: E = 10000, I = 1e7, N = 1e5 gives sqrt(9.8696 × 1e11 / 1e5) ≈ 3142. A zero
            // N yields infinity and a negative N yields NaN.
            double buckingLength = Math.Sqrt(Math.Pow(Math.PI, 2) * E * MoI / normalForce);

            return buckingLength;
        }

        protected override Element GetElement(Func<IElementBuilderStep1> newBuilder, Node startNode, Node endNode)
        {
            var section = GetSectionForMelsaBex();

            Material material = GetMaterialForMelsaBex();

            // Elongation, strong-axis bending and shear are removed, and the column's eccentricity
            // is applied so a top or bottom restraint acts off the centroid.
            var builder = newBuilder()
                .WithStartNode(startNode)
                .WithEndNode(endNode)
                .WithMaterial(material)
                .WithCrossSection(section)
                .IgnoreElongation()
                .IgnoreStrongAxisBending()
                .IgnoreShearDeformation()
                .WithEccentricity(Eccentricity);

            // Torsion is kept only for TopRestraint and BottomRestraint, where the partly braced
            // weak axis can buckle together with twist. For every other setting it is ignored.
            if (BucklingSettings.WeakAxisRestrained != WeakAxisRestraint.TopRestraint && BucklingSettings.WeakAxisRestrained != WeakAxisRestraint.BottomRestraint)
                builder.IgnoreTorsion();

            Element element = builder.Build();

            return element;
        }

        /// <summary>
        /// The base analysis reads deflections through this hook, so mode shapes are measured in
        /// the weak-axis direction.
        /// </summary>
        protected override double GetDeflection(IEnumerable<ElementResult> elementResults, double location)
        {
            return GetWeakAxisDeflection(elementResults, location);
        }
    }
}

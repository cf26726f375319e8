/*
 * Finds strong-axis flexural buckling of a column and turns its critical compression into an Euler
 * buckling length. The base CriticalNormalForceCalculator runs the analysis and calls GetElement
 * and GetDeflection. GetBucklingLength then combines the critical force with the material and
 * section supplied by the subclass. Subclasses decide which material and section apply.
 */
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
    internal abstract class StrongAxisBucklingLengthCalculator : CriticalNormalForceCalculator
    {
        internal StrongAxisBucklingLengthCalculator(Column column, BucklingSettings bucklingSettings) : base(column, bucklingSettings)
        {
        }

        internal override CriticalLoadResult? CalculateCriticalLoadResult(IEnumerable<SectionalForce> sectionalForces, CancellationToken cancellationToken)
        {
            // With the strong axis restrained there is no strong-axis mode to find, so null is
            // returned and no analysis runs.
            if (BucklingSettings.StrongAxisRestrained) return null;

            return base.CalculateCriticalLoadResult(sectionalForces, cancellationToken);
        }

        internal override double GetBucklingLength(CriticalLoadResult criticalLoadResult, IEnumerable<SectionalForce> sectionalForces)
        {
            // Inverts Euler's formula, L = sqrt(pi² E I / N), using the strong-axis moment of
            // inertia.
            double normalForce = GetCriticalNormalForce(criticalLoadResult, sectionalForces).CriticalCompression;

            double E = GetMaterialForMelsaBex().YoungsModulus;
            double MoI = GetSectionForMelsaBex().StrongAxisMomentOfInertia;

            // Example: E = 210000, I = 1e8, N = 1e6 gives sqrt(9.8696 × 2.1e13 / 1e6) ≈ 14397. A
            // zero N gives an infinite length and a negative N gives NaN.
            double buckingLength = Math.Sqrt(Math.Pow(Math.PI, 2) * E * MoI / normalForce);

            return buckingLength;
        }

        protected override Element GetElement(Func<IElementBuilderStep1> newBuilder, Node startNode, Node endNode)
        {
            var section = GetSectionForMelsaBex();

            Material material = GetMaterialForMelsaBex();

            // Only strong-axis bending stays active: elongation, torsion, weak-axis bending and
            // shear deformation are all ignored, and no eccentricity is set.
            return newBuilder()
                .WithStartNode(startNode)
                .WithEndNode(endNode)
                .WithMaterial(material)
                .WithCrossSection(section)
                .IgnoreElongation()
                .IgnoreTorsion()
                .IgnoreWeakAxisBending()
                .IgnoreShearDeformation()
                .Build();
        }

        /// <summary>
        /// The base analysis reads deflections through this hook, so mode shapes are measured in
        /// the strong-axis direction.
        /// </summary>
        protected override double GetDeflection(IEnumerable<ElementResult> elementResults, double location)
        {
            return GetStrongAxisDeflection(elementResults, location);
        }
    }
}

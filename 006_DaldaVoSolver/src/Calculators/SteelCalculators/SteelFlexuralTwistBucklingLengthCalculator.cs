/*
 * Computes a critical normal-force result for flexural-torsional buckling of a steel column. It
 * builds an FEA element whose active deformations follow the buckling settings. Material, section
 * and top/bottom extents are read from a MelsaBexSteelAdapter. The base
 * CriticalNormalForceCalculator drives the analysis and calls back GetElement and the material and
 * section getters. This class only decides whether the analysis runs and which degrees of freedom
 * stay active.
 */
using DaldaVo.Solver.Adapters;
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

namespace DaldaVo.Solver.Calculators.SteelCalculators
{
    internal class SteelFlexuralTwistBucklingLengthCalculator : CriticalNormalForceCalculator
    {

        /// <summary>
        /// Nullable so GetCrossSectionTopAndBottom can build it on demand if called before the
        /// constructor body has run.
        /// </summary>
        private MelsaBexSteelAdapter? _feaAdaptor;

        internal SteelFlexuralTwistBucklingLengthCalculator(SteelColumn column, BucklingSettings bucklingSettings) : base(column, bucklingSettings)
        {
            _feaAdaptor = new MelsaBexSteelAdapter(column);
        }

        internal SteelColumn Column
        {
            get
            {
                if (base.Column is not SteelColumn column) throw new Exception("Invalid colum type");

                return column;
            }
        }

        internal override CriticalLoadResult? CalculateCriticalLoadResult(IEnumerable<SectionalForce> sectionalForces, CancellationToken cancellationToken)
        {
            // Returns null, skipping the analysis, only when twist and strong axis are both
            // restrained and the weak axis has any setting other than Free. For example, twist and
            // strong restrained with TopRestraint gives null, while the same settings with Free
            // run the base analysis.
            if (BucklingSettings.TwistRestrained && BucklingSettings.StrongAxisRestrained && BucklingSettings.WeakAxisRestrained != WeakAxisRestraint.Free) return null;

            return base.CalculateCriticalLoadResult(sectionalForces, cancellationToken);
        }

        protected override (double top, double bottom) GetCrossSectionTopAndBottom()
        {
            // Covers a call made during base construction, when the field is still unassigned.
            if (_feaAdaptor == null) _feaAdaptor = new MelsaBexSteelAdapter(Column);

            return _feaAdaptor.GetCrossSectionTopAndBottom();
        }

        protected override Element GetElement(Func<IElementBuilderStep1> newBuilder, Node startNode, Node endNode)
        {
            var section = GetSectionForMelsaBex();

            Material material = GetMaterialForMelsaBex();


            // Elongation and shear deformation are always switched off and the column's
            // eccentricity is applied. Only bending and torsion can take part in the mode, and the
            // restrained ones are removed below.
            var builder = newBuilder()
                .WithStartNode(startNode)
                .WithEndNode(endNode)
                .WithMaterial(material)
                .WithCrossSection(section)
                .WithEccentricity(Eccentricity)
                .IgnoreElongation()
                .IgnoreShearDeformation();

            // Each restraint flag removes its own degree of freedom, so with all three
            // unrestrained the element keeps both bending axes and torsion.
            if (BucklingSettings.StrongAxisRestrained ) builder.IgnoreStrongAxisBending();
            if (BucklingSettings.TwistRestrained ) builder.IgnoreTorsion();
            // Only full Restraint removes weak-axis bending; TopRestraint and BottomRestraint
            // leave it active alongside torsion.
            if (BucklingSettings.WeakAxisRestrained == WeakAxisRestraint.Restraint ) builder.IgnoreWeakAxisBending();

            Element element = builder.Build();

            return element;
        }

        /// <summary>
        /// Twist modes are used through their critical normal force only; they have no Euler buckling length.
        /// </summary>
        internal override double GetBucklingLength(CriticalLoadResult criticalLoadResult, IEnumerable<SectionalForce> sectionalForces)
            => throw new NotSupportedException("Twist buckling has no Euler buckling length");

        protected override Material GetMaterialForMelsaBex()
        {
            return _feaAdaptor.GetMaterial();
        }

        protected override CrossSection GetSectionForMelsaBex()
        {
            return _feaAdaptor.GetCrossSection();
        }
    }

}

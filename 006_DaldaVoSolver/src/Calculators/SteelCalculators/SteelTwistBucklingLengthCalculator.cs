using DaldaVo.Solver.Adapters;
using DaldaVo.Solver.Calculators;
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Settings;
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.CrossSections;
using MelsaBex.Library.Models.Results;
using System;
using System.Collections.Generic;
using System.Threading;

namespace DaldaVo.Solver.Calculators.SteelCalculators
{
    /// <summary>
    /// Twist-buckling critical load calculator for steel columns. It is skipped entirely when the
    /// settings restrain twist.
    /// </summary>
    internal class SteelTwistBucklingLengthCalculator : CriticalNormalForceCalculator
    {
        private MelsaBexSteelAdapter _feaAdaptor;
        internal SteelTwistBucklingLengthCalculator(SteelColumn column, BucklingSettings bucklingSettings) : base(column, bucklingSettings) 
        {
            _feaAdaptor = new MelsaBexSteelAdapter(column);
        }
        internal SteelColumn Column => base.Column as SteelColumn ?? throw new Exception("Invalid colum type"); 

        /// <summary>
        /// Returns null rather than a result when twist is restrained, so callers must treat null
        /// as "no twist buckling to check".
        /// </summary>
        internal override CriticalLoadResult CalculateCriticalLoadResult(IEnumerable<SectionalForce> sectionalForces, CancellationToken cancellationToken)
        {
            if (BucklingSettings.TwistRestrained) return null;
            return base.CalculateCriticalLoadResult(sectionalForces, cancellationToken);
        }
        /// <summary>
        /// The base constructor runs before this class's constructor body. If it calls this
        /// override, the adapter is still unset, so it is created here on demand.
        /// </summary>
        protected override (double top, double bottom) GetCrossSectionTopAndBottom()
        {
            if (_feaAdaptor is null) _feaAdaptor = new MelsaBexSteelAdapter(Column);
            return _feaAdaptor.GetCrossSectionTopAndBottom();
        }

        /// <summary>
        /// Builds an element that carries only the twist and, in some cases, weak-axis bending.
        /// Elongation, strong-axis bending and shear deformation are always switched off.
        /// </summary>
        protected override Element GetElement(Func<IElementBuilderStep1> newBuilder, Node startNode, Node endNode) 
        {
            var section = GetSectionForMelsaBex();
            var material = GetMaterialForMelsaBex();
            var builder = newBuilder()
                .WithStartNode(startNode)
                .WithEndNode(endNode)
                .WithMaterial(material)
                .WithCrossSection(section)
                .IgnoreElongation()
                .IgnoreStrongAxisBending()
                .IgnoreShearDeformation()
                .WithEccentricity(Eccentricity);

            //Single element is not possible to restrain both top and bottom and have a Z-shaped result
            //If restrain at top (unter tiefliegender bogen)
            //we can allow bending at the bottom
            //If restrain at bottom (obere tiefliegende bogen)
            //we can allow bending at the top
            if (BucklingSettings.WeakAxisRestrained != WeakAxisRestraint.TopRestraint
                && BucklingSettings.WeakAxisRestrained != WeakAxisRestraint.BottomRestraint)
                builder.IgnoreWeakAxisBending();

            // Weak-axis bending stays active only for a top or bottom restraint. For every other
            // restraint option it is ignored.
            var element = builder.Build();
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

/*
 * Runs the timber sectional-force calculation for a fire case by replacing the cross-section with
 * the adapter's fire cross-section. The material stays the normal one. An overload fixes psi2 at
 * zero before long-term deflections are added.
 */
using DaldaVo.Solver.Adapters;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Loads;
using DaldaVo.Solver.Models.Results.Timber;
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.CrossSections;
using System.Collections.Generic;

namespace DaldaVo.Solver.Calculators.TimberCalculators
{
    internal class TimberFireCalculator : TimberSectionalForceCalculator
    {
        /// <summary>
        /// A second adapter, separate from the base class's own, built from the same column.
        /// </summary>
        private readonly MelsaBexTimberAdapter _feaAdaptor;

        internal TimberFireCalculator(TimberColumn column) : base(column)
        {
            _feaAdaptor = new MelsaBexTimberAdapter(column);
        }

        internal TimberSectionalForcesResults CalculateSectionalFirstOrderForces(IEnumerable<Load> loads, CancellationToken cancellationToken)
        {
            // Forwards with psi2 = 0 to the base method, which runs first-order analysis and then
            // adds long-term deflections with that factor.
            return CalculateSectionalFirstOrderForces(loads, 0, cancellationToken);
        }

        protected override Material GetMaterialForMelsaBex()
        {
            return _feaAdaptor.GetMaterial();
        }

        protected override CrossSection GetSectionForMelsaBex()
        {
            return _feaAdaptor.GetFireCrossSection();
        }
    }
}

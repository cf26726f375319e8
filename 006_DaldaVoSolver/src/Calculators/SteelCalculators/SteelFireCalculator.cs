/*
 * Reuses the steel sectional-force calculation but swaps in the adapter's fire material while
 * keeping the normal cross-section.
 */
using DaldaVo.Solver.Adapters;
using DaldaVo.Solver.Models;
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.CrossSections;
using System;

namespace DaldaVo.Solver.Calculators.SteelCalculators
{
    internal class SteelFireCalculator : SteelSectionalForceCalculator
    {
        /// <summary>
        /// A second adapter, separate from the one held by the base class, built from the same
        /// column.
        /// </summary>
        private readonly MelsaBexSteelAdapter _feaAdaptor;

        public SteelFireCalculator(SteelColumn column) : base(column)
        {
            // A null column is rejected here with ArgumentNullException before the adapter is
            // built from it.
            Column = column ?? throw new ArgumentNullException(nameof(column));
            _feaAdaptor = new MelsaBexSteelAdapter(Column);
        }

        internal SteelColumn Column { get; }

        protected override Material GetMaterialForMelsaBex()
        {
            return _feaAdaptor.GetFireMaterial();
        }

        protected override CrossSection GetSectionForMelsaBex()
        {
            return _feaAdaptor.GetCrossSection();
        }
    }
}

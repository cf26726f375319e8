/*
 * Adapts a steel column to the shared sectional-force analysis by supplying its material and
 * cross-section. Both are taken from a MelsaBexSteelAdapter built once from the column.
 */
using DaldaVo.Solver.Adapters;
using DaldaVo.Solver.Models;
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.CrossSections;
using System;

namespace DaldaVo.Solver.Calculators.SteelCalculators
{
    internal class SteelSectionalForceCalculator : SectionalForceCalculator
    {
        private readonly MelsaBexSteelAdapter _feaAdaptor;

        internal SteelSectionalForceCalculator(SteelColumn column) : base(column)
        {
            // A null column is rejected here with ArgumentNullException, and the stored
            // SteelColumn gives typed access without casting base.Column.
            Column = column ?? throw new ArgumentNullException(nameof(column));
            _feaAdaptor = new MelsaBexSteelAdapter(Column);
        }

        internal SteelColumn Column { get; }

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

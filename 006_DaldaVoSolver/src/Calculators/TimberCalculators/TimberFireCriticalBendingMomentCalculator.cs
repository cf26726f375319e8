/*
 * Supplies fire-case data to the shared critical-bending-moment calculation for a timber column.
 * It uses the adapter's fire stability material and fire cross-section. The top/bottom extents
 * come from the same adapter's ordinary extents method.
 */
using DaldaVo.Solver.Adapters;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Settings;
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.CrossSections;
using System;

namespace DaldaVo.Solver.Calculators.TimberCalculators
{
    internal class TimberFireCriticalBendingMomentCalculator : CriticalBendingMomentCalculator
    {
        /// <summary>
        /// Nullable so the extents getter can create it when called before the constructor body has
        /// run.
        /// </summary>
        private MelsaBexTimberAdapter? _feaAdaptor;

        internal TimberFireCriticalBendingMomentCalculator(TimberColumn column, BucklingSettings bucklingSettings) : base(column, bucklingSettings)
        {
            _feaAdaptor = new MelsaBexTimberAdapter(column);
        }

        /// <summary>
        /// Throws if the base column is not a TimberColumn.
        /// </summary>
        internal TimberColumn Column
        {
            get
            {
                if (base.Column is not TimberColumn column) throw new Exception("Invalid colum type");

                return column;
            }
        }

        protected override (double top, double bottom) GetCrossSectionTopAndBottom()
        {
            // During base construction the field is still null, so the adapter is built here from
            // Column.
            if (_feaAdaptor == null) _feaAdaptor = new MelsaBexTimberAdapter(Column);

            return _feaAdaptor.GetCrossSectionTopAndBottom();
        }

        protected override Material GetMaterialForMelsaBex()
        {
            return _feaAdaptor.GetFireStabilityMaterial();
        }

        protected override CrossSection GetSectionForMelsaBex()
        {
            return _feaAdaptor.GetFireCrossSection();
        }
    }
}

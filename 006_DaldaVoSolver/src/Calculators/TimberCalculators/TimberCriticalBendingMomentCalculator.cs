/*
 * Supplies a timber column's data to the shared critical-bending-moment calculation. It uses the
 * adapter's characteristic material and normal cross-section, together with the section's
 * top/bottom extents. All values come from one MelsaBexTimberAdapter built from the column.
 */
using DaldaVo.Solver.Adapters;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Settings;
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.CrossSections;
using System;

namespace DaldaVo.Solver.Calculators.TimberCalculators
{
    internal class TimberCriticalBendingMomentCalculator : CriticalBendingMomentCalculator
    {
        /// <summary>
        /// Nullable so the extents getter can build the adapter if called while the field is still
        /// unassigned.
        /// </summary>
        private MelsaBexTimberAdapter? _feaAdaptor;

        internal TimberCriticalBendingMomentCalculator(TimberColumn column, BucklingSettings bucklingSettings) : base(column, bucklingSettings)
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
            // Reached with a null field only during base construction, before this constructor
            // body runs; the adapter is built here from Column.
            if (_feaAdaptor == null) _feaAdaptor = new MelsaBexTimberAdapter(Column);

            return _feaAdaptor.GetCrossSectionTopAndBottom();
        }

        protected override Material GetMaterialForMelsaBex()
        {
            // Characteristic rather than design material values are used for this stability
            // analysis.
            return _feaAdaptor.GetCharacteristicMaterial();
        }

        protected override CrossSection GetSectionForMelsaBex()
        {
            return _feaAdaptor.GetCrossSection();
        }
    }
}

/*
 * Feeds a timber column's characteristic material, normal cross-section and top/bottom extents
 * into the weak-axis buckling analysis of the base class. All of them are read from one
 * MelsaBexTimberAdapter built from the column.
 */
using DaldaVo.Solver.Adapters;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Settings;
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.CrossSections;
using System;

namespace DaldaVo.Solver.Calculators.TimberCalculators
{
    internal class TimberWeakAxisBucklingLengthCalculator : WeakAxisBucklingLengthCalculator
    {
        /// <summary>
        /// Nullable so the extents getter can build it if called before the constructor body has
        /// assigned it.
        /// </summary>
        private MelsaBexTimberAdapter? _feaAdaptor;

        internal TimberWeakAxisBucklingLengthCalculator(TimberColumn column, BucklingSettings bucklingSettings) : base(column, bucklingSettings)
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
            // Builds the adapter from Column when the field is still null, as it is during base
            // construction.
            if (_feaAdaptor == null) _feaAdaptor = new MelsaBexTimberAdapter(Column);

            return _feaAdaptor.GetCrossSectionTopAndBottom();
        }

        protected override Material GetMaterialForMelsaBex()
        {
            return _feaAdaptor.GetCharacteristicMaterial();
        }

        protected override CrossSection GetSectionForMelsaBex()
        {
            return _feaAdaptor.GetCrossSection();
        }
    }
}

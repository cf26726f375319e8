/*
 * Feeds a steel column's material, cross-section and top/bottom extents into the strong-axis
 * buckling analysis of the base class. Each value is read from one MelsaBexSteelAdapter, which
 * uses the plain material rather than a fire variant.
 */
using DaldaVo.Solver.Adapters;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Settings;
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.CrossSections;
using System;

namespace DaldaVo.Solver.Calculators.SteelCalculators
{
    internal class SteelStrongAxisBucklingLengthCalculator : StrongAxisBucklingLengthCalculator
    {
        /// <summary>
        /// Nullable so the extents getter can create it when invoked before the constructor body
        /// has assigned it.
        /// </summary>
        private MelsaBexSteelAdapter? _feaAdaptor;

        internal SteelStrongAxisBucklingLengthCalculator(SteelColumn column, BucklingSettings bucklingSettings) : base(column, bucklingSettings)
        {
            _feaAdaptor = new MelsaBexSteelAdapter(column);
        }

        /// <summary>
        /// Throws if the base column is not a SteelColumn.
        /// </summary>
        internal SteelColumn Column
        {
            get
            {
                if (base.Column is not SteelColumn column) throw new Exception("Invalid colum type");

                return column;
            }
        }

        protected override Material GetMaterialForMelsaBex()
        {
            return _feaAdaptor.GetMaterial();
        }

        protected override CrossSection GetSectionForMelsaBex()
        {
            return _feaAdaptor.GetCrossSection();
        }

        protected override (double top, double bottom) GetCrossSectionTopAndBottom()
        {
            // Builds the adapter from Column if the field is still null, which is the case during
            // base construction.
            if (_feaAdaptor == null) _feaAdaptor = new MelsaBexSteelAdapter(Column);

            return _feaAdaptor.GetCrossSectionTopAndBottom();
        }
    }
}

/*
 * Specializes the weak-axis buckling length calculator for steel columns. Material, cross-section
 * and section top and bottom all come from a MelsaBexSteelAdapter built from the column. Column
 * casts the base column to SteelColumn and throws for any other type.
 */
using DaldaVo.Solver.Adapters;
using DaldaVo.Solver.Calculators;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Settings;
using DaldaVo.Solver.Models.Results;
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.CrossSections;
using MelsaBex.Library.Models.Results;
using System;
using System.Security.Cryptography.X509Certificates;
using DaldaVo.Solver.Enums;

namespace DaldaVo.Solver.Calculators.SteelCalculators
{
    internal class SteelWeakAxisBucklingLengthCalculator : WeakAxisBucklingLengthCalculator
    {
        private MelsaBexSteelAdapter _feaAdaptor;
        internal SteelWeakAxisBucklingLengthCalculator(SteelColumn column, BucklingSettings bucklingSettings) : base(column, bucklingSettings) 
        {
            _feaAdaptor = new MelsaBexSteelAdapter(column);
        }

        internal SteelColumn Column => base.Column as SteelColumn ?? throw new Exception("Invalid colum type");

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
            // Rebuilds the adapter while the field is still null, as it is for any call that
            // arrives before this constructor's body has run.
            if (_feaAdaptor is null) _feaAdaptor = new MelsaBexSteelAdapter(Column);
            return _feaAdaptor.GetCrossSectionTopAndBottom();
        }
    }
}

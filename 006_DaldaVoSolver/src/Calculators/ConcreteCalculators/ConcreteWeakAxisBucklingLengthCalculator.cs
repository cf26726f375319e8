/*
 * Computes weak-axis buckling lengths for a concrete column through the general weak-axis
 * calculator with fixed settings: free restraint and middle load attack point. The MelsaBex
 * adapter supplies the uncracked section and material, the section top and bottom, and the points
 * where first-iteration moments cross. BuildModel must store the section and material before the
 * base build reads them; before that, both getters throw.
 */
using DaldaVo.Solver.Adapters;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Settings;
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.CrossSections;

namespace DaldaVo.Solver.Calculators.ConcreteCalculators
{
    internal class ConcreteWeakAxisBucklingLengthCalculator(MelsaBexConcreteAdapter feaAdaptor, Models.ConcreteColumn column,
        IEnumerable<SectionalForce> firstIterationSectionalForces) : WeakAxisBucklingLengthCalculator(column, new BucklingSettings(Enums.WeakAxisRestraint.Free, false, false, Enums.LoadAttackPoint.Middle))
    {
        private MelsaBexConcreteAdapter _feaAdaptor = feaAdaptor ?? throw new ArgumentNullException(nameof(feaAdaptor));

        internal Models.ConcreteColumn Column
        {
            get
            {
                // A column of any other type makes this property throw on every access.
                if (base.Column is Models.ConcreteColumn concreteColumn)
                    return concreteColumn;

                throw new Exception("Invalid colum type");
            }
        }

        internal IEnumerable<SectionalForce> FirstIterationSectionalForces { get; } = firstIterationSectionalForces ?? throw new ArgumentNullException(nameof(firstIterationSectionalForces));

        private CrossSection CrossSection { get; set; } = null!;

        private Material Material { get; set; } = null!;

        protected override IEnumerable<double> GetXCoordinates()
        {
            List<double> coordinates = [];
            // The crossing points become extra nodes. For example, {2.0} merged with {0, 4} gives
            // {0, 2.0, 4}; only exact duplicates are removed.
            coordinates.AddRange(_feaAdaptor.GetXCoordinatesAtMomentCrossings(FirstIterationSectionalForces));
            coordinates.AddRange(base.GetXCoordinates());
            coordinates = coordinates.Distinct().OrderBy(item => item).ToList();
            coordinates.Sort();
            return coordinates;
        }

        protected override (double top, double bottom) GetCrossSectionTopAndBottom()
        {
            // The adapter is rebuilt from the column only when the field is null.
            _feaAdaptor ??= new MelsaBexConcreteAdapter(Column);
            return _feaAdaptor.GetCrossSectionTopAndBottom();
        }

        protected override Material GetMaterialForMelsaBex()
        {
            return Material ?? throw new Exception("Material is not set");
        }

        protected override CrossSection GetSectionForMelsaBex()
        {
            return CrossSection ?? throw new Exception("CrossSection is not set");
        }

        /// <summary>
        /// The uncracked section and material are stored first because the base build reads them
        /// through GetSectionForMelsaBex and GetMaterialForMelsaBex.
        /// </summary>
        internal override void BuildModel(int minNodesBetweenSupports)
        {
            var (crossSection, material) = GetCrossSectionAndMaterial();
            CrossSection = crossSection;
            Material = material;
            base.BuildModel(minNodesBetweenSupports);
        }

        private (CrossSection uncrackedCrossSection, Material uncrackedMaterial) GetCrossSectionAndMaterial()
        {
            // The uncracked state is used; no cracked properties are taken here.
            var (uncrackedCrossSection, uncrackedMaterial) = _feaAdaptor.GetUncrackedCrossSectionAndMaterial();
            return (uncrackedCrossSection, uncrackedMaterial);
        }
    }
}

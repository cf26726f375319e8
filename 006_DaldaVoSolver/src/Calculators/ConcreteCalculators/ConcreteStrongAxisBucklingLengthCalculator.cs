/*
 * Computes strong-axis buckling lengths for a concrete column by reusing the general strong-axis
 * calculator with fixed buckling settings: free weak-axis restraint and a middle load attack
 * point. The FE model uses the uncracked section and material from the MelsaBex adapter.
 * BuildModel stores these before the base build, and until then the MelsaBex getters throw. Node
 * coordinates combine the points where first-iteration moments cross with the base coordinates.
 */
using DaldaVo.Solver.Adapters;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Settings;
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.CrossSections;

namespace DaldaVo.Solver.Calculators.ConcreteCalculators
{
    internal class ConcreteStrongAxisBucklingLengthCalculator(MelsaBexConcreteAdapter feaAdaptor, Models.ConcreteColumn column,
        IEnumerable<SectionalForce> firstIterationSectionalForces) : StrongAxisBucklingLengthCalculator(column, new BucklingSettings(Enums.WeakAxisRestraint.Free, false, false, Enums.LoadAttackPoint.Middle))
    {
        private MelsaBexConcreteAdapter _feaAdaptor = feaAdaptor ?? throw new ArgumentNullException(nameof(feaAdaptor));

        internal Models.ConcreteColumn Column
        {
            get
            {
                // Any column that is not a ConcreteColumn makes every read of this property throw.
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
            // Moment crossings are merged with the base points. For example, {1.2} and {0, 1.2, 3}
            // give {0, 1.2, 3}; only exact duplicates are dropped.
            coordinates.AddRange(_feaAdaptor.GetXCoordinatesAtMomentCrossings(FirstIterationSectionalForces));
            coordinates.AddRange(base.GetXCoordinates());
            coordinates = [.. coordinates.Distinct().OrderBy(item => item).ToList()];
            coordinates.Sort();
            return coordinates;
        }

        protected override (double top, double bottom) GetCrossSectionTopAndBottom()
        {
            // A new adapter is built from the column only when the field is null.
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
        /// CrossSection and Material must be set before the base build, since the base reads them
        /// through the MelsaBex getters, which throw while they are unset.
        /// </summary>
        internal override void BuildModel(int minNodesBetweenSupports)
        {
            // The section and material must be stored before base.BuildModel runs.
            var (crossSection, material) = GetCrossSectionAndMaterial();
            CrossSection = crossSection;
            Material = material;
            base.BuildModel(minNodesBetweenSupports);
        }

        private (CrossSection uncrackedCrossSection, Material uncrackedMaterial) GetCrossSectionAndMaterial()
        {
            var (uncrackedCrossSection, uncrackedMaterial) = _feaAdaptor.GetUncrackedCrossSectionAndMaterial();
            return (uncrackedCrossSection, uncrackedMaterial);
        }
    }
}

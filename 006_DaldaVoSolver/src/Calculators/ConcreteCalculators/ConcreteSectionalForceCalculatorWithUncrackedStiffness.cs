/*
 * Builds a concrete column model with one uncracked section and material for the whole length,
 * independent of earlier forces, long-term ratio or buckling length. BuildModel fetches both from
 * the adapter and stores them before the base build. The two getters hand them out and throw if
 * BuildModel has not run.
 */
namespace DaldaVo.Solver.Calculators.ConcreteCalculators
{
    using Models;
    using MelsaBex.Library.Models;
    using MelsaBex.Library.Models.CrossSections;
    using MelsaBex.Library.Models.Results;
    using System;
    using global::DaldaVo.Solver.Adapters;
    using Models.Imperfections;
    using Models.Loads;
    using Models.Results;
    using Enums;

    internal class ConcreteSectionalForceCalculatorWithUncrackedStiffness : SectionalForceCalculator
    {
        private readonly MelsaBexConcreteAdapter _feaAdaptor;

        internal ConcreteSectionalForceCalculatorWithUncrackedStiffness(MelsaBexConcreteAdapter feaAdaptor, ConcreteColumn column)
            : base(column)
        {
            this.Column = column ?? throw new ArgumentNullException(nameof(column));
            this._feaAdaptor = feaAdaptor ?? throw new ArgumentNullException(nameof(feaAdaptor));
        }

        internal ConcreteColumn Column { get; }

        private CrossSection CrossSection { get; set; }
        private Material Material { get; set; }

        /// <summary>
        /// Each call fetches the section and material from the adapter again before rebuilding.
        /// </summary>
        internal override void BuildModel(int minNodesBetweenSupports)
        {
            (CrossSection crossSection, Material material) = GetCrossSectionAndMaterial();
            CrossSection = crossSection;
            Material = material;

            base.BuildModel(minNodesBetweenSupports);
        }

        protected override Material GetMaterialForMelsaBex()
        {
            if (Material is null) throw new Exception("Material is not set");
            return Material;
        }

        protected override CrossSection GetSectionForMelsaBex()
        {
            if (CrossSection is null) throw new Exception("CrossSection is not set");
            return CrossSection;
        }

        /// <summary>
        /// The adapter takes no arguments here, so the result depends on the adapter alone.
        /// </summary>
        private (CrossSection, Material) GetCrossSectionAndMaterial()
        {
            (CrossSection section, Material material) = _feaAdaptor.GetUncrackedCrossSectionAndMaterial();
            return (section, material);
        }
    }
}

/*
 * Builds a column model whose elements take their stiffness from the forces of an earlier
 * analysis, with one cross section per node interval. BuildModel first fixes the nodes. It then
 * asks the adapter, uniaxially or biaxially, for a cross section and material at each interval
 * midpoint, stores the sections keyed by sectional force, and requires every returned material to
 * match the first. Only after that does the base build run. GetElement then gives each element the
 * weakest stored section within its span. Creep and shrinkage loads from the base class can then
 * be solved first-order on this model.
 */
namespace DaldaVo.Solver.Calculators.ConcreteCalculators
{
    using Enums;
    using global::DaldaVo.Solver.Adapters;
    using global::DaldaVo.Solver.Extensions;
    using Models.Results;
    using MelsaBex.Library.Models;
    using MelsaBex.Library.Models.CrossSections;
    using MelsaBex.Library.Models.Imperfections;
    using MelsaBex.Library.Models.Results;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    internal class ConcreteSectionalForceCalculatorWithGeneralMethod : ConcreteSectionalForceCalculatorBase
    {
        private readonly MelsaBexConcreteAdapter _feaAdaptor;

        /// <summary>
        /// Stiffened section for each sampled sectional force, cleared and refilled by
        /// BuildStiffnesses. Dictionary.Add throws if two intervals yield equal keys.
        /// </summary>
        private Dictionary<SectionalForce, CrossSection> CrossSectionDictionary { get; } = new();

        internal ConcreteSectionalForceCalculatorWithGeneralMethod(MelsaBexConcreteAdapter feaAdapter, Models.ConcreteColumn column, double longTermRatio, IEnumerable<SectionalForce> sectionalForces, ConcreteStiffness stiffnessType, bool useBiaxialStiffness)
            : base(feaAdapter, column, longTermRatio, sectionalForces)
        {
            this._feaAdaptor = feaAdapter ?? throw new ArgumentNullException(nameof(feaAdapter));
            this.StiffnessType = stiffnessType;
            this.UseBiaxialStiffness = useBiaxialStiffness;
        }

        internal ConcreteStiffness StiffnessType { get; }
        internal bool UseBiaxialStiffness { get; }
        private Material Material { get; set; }

        internal SectionalForcesResults CalculateFirstOrderSectionalForcesFromShrinkage(CancellationToken cancellationToken)
        {
            var loads = GetLoadsFromCreepAndShrinkage();
            return CalculateFirstOrderSectionalForces(loads, cancellationToken);
        }

        /// <summary>
        /// Order matters here. Nodes must exist before stiffnesses are sampled at their midpoints.
        /// The dictionary and Material must be filled before base.BuildModel, because GetElement
        /// reads them, and Min or the Material getter throw when they are empty or unset.
        /// </summary>
        internal override void BuildModel(int minNodesBetweenSupports)
        {
            this.MinNodesBetweenSupports = minNodesBetweenSupports;
            this.Nodes = GetNodes();
            this.BuildStiffnesses(UseBiaxialStiffness);

            base.BuildModel(minNodesBetweenSupports);
        }

        protected override Element GetElement(Func<IElementBuilderStep1> newBuilder, Node startNode, Node endNode)
        {
            var material = this.GetMaterialForMelsaBex();
            var crossSection = this.GetCrossSection(startNode.X, endNode.X);
            var element = newBuilder()
                .WithStartNode(startNode)
                .WithEndNode(endNode)
                .WithMaterial(material)
                .WithCrossSection(crossSection)
                .IgnoreTorsion()
                .IgnoreShearDeformation()
                .Build();
            
            return element;
        }

        protected override Material GetMaterialForMelsaBex()
        {
            // There is no single section in this method; only the material is shared by all
            // elements.
            if (Material is null) throw new Exception("Material is not set");
            return Material;
        }

        /// <summary>
        /// Elements get their section through GetCrossSection in GetElement, so this path always
        /// throws.
        /// </summary>
        protected override CrossSection GetSectionForMelsaBex()
        {
            throw new Exception("This method should not be used");
        }

        /// <summary>
        /// Candidates are the sections sampled within [xStart, xEnd]. If none lies there, the
        /// sample closest to the element midpoint is used: for 2..4 with samples at 1.5 and 4.6,
        /// the distances to 3 are 1.5 and 1.6, so 1.5 is chosen. For an axis that is not statically
        /// determined, the lowest inertia over the whole column is also passed to GetWeakest.
        /// </summary>
        private CrossSection GetCrossSection(double xStart, double xEnd)
        {
            double? weakestStrongAxis = null;
            if (!Column.StrongAxisIsStaticallyDetermined())
                weakestStrongAxis = CrossSectionDictionary.Values.Min(item => item.StrongAxisMomentOfInertia);

            double? weakestWeakAxis = null;
            if (!Column.WeakAxisIsStaticallyDetermined())
                weakestWeakAxis = CrossSectionDictionary.Values.Min(item => item.WeakAxisMomentOfInertia);


            var items = CrossSectionDictionary.Keys.Where(item => item.Location >= xStart && item.Location <= xEnd);
            if (!items.Any())
            {
                items = CrossSectionDictionary.Keys.OrderBy(item => Math.Abs(item.Location - ((xStart + xEnd) / 2))).Take(1);
            }

            var crossSections = new List<CrossSection>();
            foreach (var item in items)
            {
                CrossSectionDictionary.TryGetValue(item, out CrossSection value);
                // The key comes from the same dictionary, so null here means the adapter stored a
                // null section for it.
                if (value is null) throw new Exception();
                crossSections.Add(value);
            }
            
            var weakest = crossSections.GetWeakest(weakestStrongAxis, weakestWeakAxis);
            return weakest;
        }

        private void BuildStiffnesses(bool useBiaxialStiffness)
        {
            // One sample per node interval; nodes at 0, 2 and 5 give samples at 1 and 3.5.
            CrossSectionDictionary.Clear();
            for (var i = 1; i < Nodes.Count; i++)
            {
                var xLoc = (this.Nodes[i - 1].X + this.Nodes[i].X) / 2;

                var sectionalForce = this.FirstIterationSectionalForces.GetSectionalForceAtLocation(xLoc);

                if (useBiaxialStiffness)
                    BuildBiaxialStiffness(sectionalForce);
                else
                    BuildUniaxialStiffness(sectionalForce);
            }
        }

        private void BuildUniaxialStiffness(SectionalForce sectionalForce)
        {
            var (section, material) = _feaAdaptor.GetCrossSectionAndMaterialWithActualStiffnessUniaxial(
                normalForce: sectionalForce.NormalForce,
                strongAxisBendingMoment: sectionalForce.StrongAxisBendingMoment,
                weakAxisBendingMoment: sectionalForce.WeakAxisBendingMoment,
                this.LongTermRatio,
                StiffnessType);

            CrossSectionDictionary.Add(sectionalForce, section);
            // Clear does not reset Material, so on a repeated build the earlier material stays and
            // every new one must still match it.
            if (Material is null)
                Material = material;
            else if (!Material.HasEqualProperties(material))
                throw new Exception("Material must have the same properties");
        }

        /// <summary>
        /// Same bookkeeping as the uniaxial case; only the adapter call differs.
        /// </summary>
        private void BuildBiaxialStiffness(SectionalForce sectionalForce)
        {
            var (section, material) = _feaAdaptor.GetCrossSectionAndMaterialWithActualStiffnessBiaxial(
                normalForce: sectionalForce.NormalForce,
                strongAxisBendingMoment: sectionalForce.StrongAxisBendingMoment,
                weakAxisBendingMoment: sectionalForce.WeakAxisBendingMoment,
                this.LongTermRatio,
                StiffnessType);

            CrossSectionDictionary.Add(sectionalForce, section);
            if (Material is null)
                Material = material;
            else if (!Material.HasEqualProperties(material))
                throw new Exception("Material must have the same properties");
        }
    }
}

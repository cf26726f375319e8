/*
 * Accumulates nodal, element and destabilizing loads for one model and builds a LoadCollection
 * from them. The nodal load builders it hands out resolve against the model's degrees of freedom;
 * distributed load builders receive none.
 */
using System.Collections.Generic;

namespace MelsaBex.Library.Models.Loads
{
    public class LoadCollectionBuilder
    {
        /// <summary>
        /// Only the model's degrees of freedom are kept; the model itself is not stored.
        /// </summary>
        public static LoadCollectionBuilder NewBuilder(FEAModel model) => new(model.DegreesOfFreedom);

        private readonly List<IDestabilizingLoad> _destabilizingLoads = new();
        private readonly List<ElementLoad> _elementLoads = new();
        private readonly List<NodalLoad> _nodalLoads = new();
        private readonly FEA.DegreeOfFreedomCollection _degreesOfFreedom;

        private LoadCollectionBuilder(FEA.DegreeOfFreedomCollection degreesOfFreedom)
            => _degreesOfFreedom = degreesOfFreedom;

        public INodalLoadBuilderStep1 NewNodalLoadBuilder()
            => NodalLoadBuilder.NewBuilder(_degreesOfFreedom);

        public IDistributedTransverseLoadBuilderStep1 NewDistributedElementLoadBuilder()
            => DistributedLoadBuilder.NewBuilder();

        public LoadCollectionBuilder WithNodalLoad(NodalLoad nodalLoad)
        {
            _nodalLoads.Add(nodalLoad);
            return this;
        }

        public LoadCollectionBuilder WithElementLoad(ElementLoad elementLoad)
        {
            _elementLoads.Add(elementLoad);
            return this;
        }

        public LoadCollectionBuilder WithDestabilizingLoad(IDestabilizingLoad destabilizingLoad)
        {
            _destabilizingLoads.Add(destabilizingLoad);
            return this;
        }

        /// <summary>
        /// The internal lists are passed without copying, so loads added after Build also appear in
        /// the collection already returned.
        /// </summary>
        public LoadCollection Build() => new(_degreesOfFreedom, _destabilizingLoads, _elementLoads, _nodalLoads);
    }
}

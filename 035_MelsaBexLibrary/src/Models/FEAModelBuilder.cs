/*
 * Collects nodes, elements and nodal supports in a fixed order and creates the FEAModel from them.
 * Each model builder creates one DegreeOfFreedomCollectionBuilder and hands it to every element
 * builder and nodal support builder made through it. Buid turns that shared builder into the
 * model's global degree-of-freedom collection at the moment it is called.
 */
using MelsaBex.Library.FEA;
using MelsaBex.Library.Models.Supports;

namespace MelsaBex.Library.Models
{
    public class FEAModelBuilder : IMelsaBexModelBuilderStep1, IMelsaBexModelBuilderStep2, IMelsaBexModelBuilderStep3, IMelsaBexModelBuilderFinalStep
    {
        private IEnumerable<Node>? _nodes;
        private IEnumerable<Element>? _elements;
        private IEnumerable<NodalSupport>? _nodalSupports;

        public static IMelsaBexModelBuilderStep1 NewBuilder()
        {
            return new FEAModelBuilder();
        }

        private readonly DegreeOfFreedomCollectionBuilder _globalDegreeOfFreedomCollectionBuilder = DegreeOfFreedomCollectionBuilder.NewBuilder();

        private FEAModelBuilder() { }

        public IElementBuilderStep1 NewElementBuilder()
        {
            return ElementBuilder.NewBuilder(_globalDegreeOfFreedomCollectionBuilder);
        }

        public INodalSupportBuilderStep1 NewNodalSupportBuilder()
        {
            return NodalSupportBuilder.NewBuilder(_globalDegreeOfFreedomCollectionBuilder);
        }

        public IMelsaBexModelBuilderStep2 WithNodes(IEnumerable<Node> nodes)
        {
            _nodes = nodes;
            return this;
        }

        public IMelsaBexModelBuilderStep3 WithElements(IEnumerable<Element> elements)
        {
            _elements = elements;
            return this;
        }

        public IMelsaBexModelBuilderFinalStep WithNodalSupports(IEnumerable<NodalSupport> nodalSupports)
        {
            _nodalSupports = nodalSupports;
            return this;
        }

        public FEAModel Buid()
        {
            // A missing collection throws a plain Exception with no message. The sequences are
            // stored as given here and are only copied by the FEAModel constructor.
            if (_nodes == null) { throw new Exception(); }
            if (_elements == null) { throw new Exception(); }
            if (_nodalSupports == null) { throw new Exception(); }

            var globalDegreeOfFreedomCollection = _globalDegreeOfFreedomCollectionBuilder.Build();

            return new FEAModel(_nodes, _elements, _nodalSupports, globalDegreeOfFreedomCollection);
        }
    }
}

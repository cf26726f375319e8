/*
 * Chained model builder whose return types fix the call order: nodes, then elements, then nodal
 * supports, and only then building the FEAModel. The first stage also hands out new element and
 * nodal-support builders, so those parts can be built before being passed in.
 */
using System.Collections.Generic;

namespace MelsaBex.Library.Models
{
	public interface IMelsaBexModelBuilderStep1
	{
		public IElementBuilderStep1 NewElementBuilder();

		public Supports.INodalSupportBuilderStep1 NewNodalSupportBuilder();

		public IMelsaBexModelBuilderStep2 WithNodes(IEnumerable<Node> nodes);
	}

	public interface IMelsaBexModelBuilderStep2
	{
		public IMelsaBexModelBuilderStep3 WithElements(IEnumerable<Element> elements);
	}

	public interface IMelsaBexModelBuilderStep3
	{
		public IMelsaBexModelBuilderFinalStep WithNodalSupports(IEnumerable<Supports.NodalSupport> nodalSupports);
	}

	public interface IMelsaBexModelBuilderFinalStep
	{
		public FEAModel Buid();

	}
}

/*
 * Assembles an FEAResult from the solver's vectors, with a fluent setter for each input. Build
 * creates the element results first, then the reactions. Elements, loads and the first-order
 * deformation vector are needed for element results, and the reaction vector and supports for
 * reactions. A missing input throws only when Build reaches the step that uses it. Setting a
 * second-order deformation vector switches every element result to its second-order form.
 */
using MelsaBex.Library.FEA;
using MelsaBex.Library.Models.Loads;
using MelsaBex.Library.Models.Results.Reactions;
using MelsaBex.Library.Models.Supports;

namespace MelsaBex.Library.Models.Results
{
    /// <summary>
    /// Created only through NewBuilder. The setters may be called in any order, and calling one
    /// again overwrites the earlier value.
    /// </summary>
    internal class FEAResultBuilder
    {
        private FEAVector? _reactionVector;
        private FEAVector? _firstOrderDeformationVector;
        private FEAVector? _secondOrderDeformationVector;
        /// <summary>
        /// Supplies each element's ordinary and destabilizing loads when element results are built.
        /// </summary>
        private LoadCollection? _loads;
        private IEnumerable<Element>? _elements;
        private IEnumerable<NodalSupport>? _nodalSupports;

        internal static FEAResultBuilder NewBuilder()
        {
            return new FEAResultBuilder();
        }

        private FEAResultBuilder() { }

        internal FEAResultBuilder WithReactionVector(FEAVector reactionVector)
        {
            _reactionVector = reactionVector;
            return this;
        }
        internal FEAResultBuilder WithFirstOrderDeformationVector(FEAVector deformationVector)
        {
            _firstOrderDeformationVector = deformationVector;
            return this;
        }
        internal FEAResultBuilder WithSecondOrderDeformationVector(FEAVector deformationVector)
        {
            _secondOrderDeformationVector = deformationVector;
            return this;

        }
        internal FEAResultBuilder WithLoads(LoadCollection loads)
        {
            _loads = loads;
            return this;
        }

        internal FEAResultBuilder WithElements(IEnumerable<Element> elements)
        {
            _elements = elements;
            return this;
        }
        internal FEAResultBuilder WithSupports(IEnumerable<NodalSupport> nodalSupports)
        {
            _nodalSupports = nodalSupports;
            return this;
        }

        /// <summary>
        /// Element results are built before reactions, so a missing element-side input is reported
        /// before a missing reaction input.
        /// </summary>
        internal FEAResult Build()
        {
            var elementResults = BuildElementResults();
            return new(BuildReactions(), elementResults);
        }

        /// <summary>
        /// An empty element sequence yields an empty read-only list, and then the loads are never
        /// checked.
        /// </summary>
        private IEnumerable<ElementResult> BuildElementResults()
        {
            if (_elements == null)
                throw new Exception("_elements is not set");
            if (_firstOrderDeformationVector == null)
                throw new Exception("_firstOrderDeformationVector is not set");

            List<ElementResult> elementResults = new();
            foreach (var element in _elements)
            {
                elementResults.Add(BuildElementResult(element));
            }
            return elementResults.AsReadOnly();
        }
        private ElementResult BuildElementResult(Element element)
        {
            // Checked again for each element, because each element result is also created through
            // this path.
            if (_loads == null)
                throw new Exception("_loads is not set");
            if (_firstOrderDeformationVector == null)
                throw new Exception("_firstOrderDeformationVector is not set");

            var elementLoads = _loads.GetElementLoads(element);
            var destabilizingElementLoads = _loads.GetElementDestabilizingLoads(element);
            var firstOrderLocalDeformations = element.TransformationMatrix.ConvertSystemToLocal(_firstOrderDeformationVector);
            ElementResult elementResult;
            // The second-order vector is optional. When it is present, both deformation vectors
            // are converted to the element's local system and kept together in one
            // SecondOrderElementResult.
            if (_secondOrderDeformationVector != null)
            {
                var secondOrderLocalDeformations = element.TransformationMatrix.ConvertSystemToLocal(_secondOrderDeformationVector);
                elementResult = new SecondOrderElementResult(element, firstOrderLocalDeformations, secondOrderLocalDeformations, elementLoads, destabilizingElementLoads);
            }
            else
            {
                elementResult = new ElementResult(element, firstOrderLocalDeformations, elementLoads, destabilizingElementLoads);
            }
            return elementResult;
        }
        private IReadOnlyList<NodalReaction> BuildReactions()
        {
            // Both reaction inputs are required; a missing one throws an exception that carries no
            // message.
            if (_reactionVector == null)
                throw new Exception();

            if (_nodalSupports == null)
                throw new Exception();

            List<NodalReaction> reactions = new();
            foreach (var nodalSupport in _nodalSupports)
            {
                reactions.Add(nodalSupport.GetResult(_reactionVector));
            }
            return reactions;
        }
    }
}

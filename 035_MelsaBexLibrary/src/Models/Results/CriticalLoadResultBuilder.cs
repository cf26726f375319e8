/*
 * Gathers a critical load factor, a system-level deformation shape vector and an element list,
 * then turns them into a CriticalLoadResult. The setters can be called in any order and may be
 * repeated; the last value wins. Build checks the load factor and vector itself and throws if
 * either is unset. BuildElementResults then requires the element list and converts the shared
 * system vector into each element's local system, one element result per element.
 */
using System;
using System.Collections.Generic;
using MelsaBex.Library.FEA;

namespace MelsaBex.Library.Models.Results
{
    internal class CriticalLoadResultBuilder
    {
        /// <summary>
        /// Nullable so that Build can tell an unset factor apart from a real factor of zero.
        /// </summary>
        private double? _criticalLoadFactor;
        private FEAVector? _deformationShapeVector;
        private IEnumerable<Element>? _elements;

        internal static CriticalLoadResultBuilder NewBuilder()
        {
            return new CriticalLoadResultBuilder();
        }

        private CriticalLoadResultBuilder()
        {
        }

        internal CriticalLoadResultBuilder WithDeformationShapeVector(FEAVector? deformationShapeVector)
        {
            _deformationShapeVector = deformationShapeVector;
            return this;
        }

        internal CriticalLoadResultBuilder withCriticalLoadFactor(double criticalLoadFactor)
        {
            _criticalLoadFactor = criticalLoadFactor;
            return this;
        }

        internal CriticalLoadResultBuilder WithElements(IEnumerable<Element> elements)
        {
            _elements = elements;
            return this;
        }

        internal CriticalLoadResult Build()
        {
            if (_criticalLoadFactor == null)
            {
                throw new Exception($"{nameof(_criticalLoadFactor)} is not set");
            }

            if (_deformationShapeVector == null)
            {
                throw new Exception($"{nameof(_deformationShapeVector)} is not set");
            }

            // BuildElementResults runs before the constructor, so a missing element list throws
            // from here. A negative or NaN factor passes this builder and is rejected by the
            // CriticalLoadResult constructor.
            return new CriticalLoadResult(BuildElementResults(), _criticalLoadFactor.Value, _deformationShapeVector);
        }

        private IEnumerable<ElementResult> BuildElementResults()
        {
            if (_elements == null)
            {
                throw new Exception($"{nameof(_elements)} is not set");
            }

            if (_deformationShapeVector == null)
            {
                throw new Exception($"{nameof(_deformationShapeVector)} is not set");
            }

            List<ElementResult> elementResults = new List<ElementResult>();
            // The order of element results follows the order of the supplied element list.
            foreach (Element element in _elements)
            {
                elementResults.Add(BuildElementResult(element));
            }
            // The list is wrapped read-only before it is handed to the result.
            return elementResults.AsReadOnly();
        }

        private ElementResult BuildElementResult(Element element)
        {
            if (_deformationShapeVector == null)
            {
                throw new Exception($"{nameof(_deformationShapeVector)} is not set");
            }
            // Each element receives the same system vector, transformed through that element's own
            // transformation matrix into local coordinates.
            FEAVector deformationShape = element.TransformationMatrix.ConvertSystemToLocal(_deformationShapeVector);

            // Element results carry empty load collections; only the deformation shape is filled
            // in.
            IEnumerable<Loads.ElementLoad> elementLoads = new List<Loads.ElementLoad>();
            IEnumerable<Loads.DistributedDestabilizingElementLoad> distributedForces = new List<Loads.DistributedDestabilizingElementLoad>();
            
            return new ElementResult(element, deformationShape, elementLoads, distributedForces);
        }
    }
}

/*
 * Holds the result of a critical-load analysis: a non-negative load factor, one result per
 * element, and the system deformation vector. Element lookups scan the results, comparing elements
 * with ==. Node lookups find the matching degree of freedom in the deformation vector and read its
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA;

namespace MelsaBex.Library.Models.Results
{
    public class CriticalLoadResult
    {
        internal CriticalLoadResult(IEnumerable<ElementResult> elementResults, double critialLoadFactor, FEAVector deformationVector)
        {
            ElementResults = elementResults ?? throw new ArgumentNullException(nameof(elementResults));
            // NaN and negative factors are rejected, but zero is accepted.
            if (double.IsNaN(critialLoadFactor) || critialLoadFactor < 0)
            {
                throw new ArgumentException($"{critialLoadFactor} is not a valid input", nameof(critialLoadFactor));
            }

            CritialLoadFactor = critialLoadFactor;
            DeformationVector = deformationVector ?? throw new ArgumentNullException(nameof(deformationVector));
        }

        public IEnumerable<ElementResult> ElementResults { get; }

        public double CritialLoadFactor { get; }

        internal FEAVector DeformationVector { get; }

        public ElementResult? GetElementResult(Element element)
        {
            // Returns null when no stored result matches the element.
            return ElementResults.FirstOrDefault(item => item.Element == element);
        }

        public double GetNodeResult(Node node, DegreeOfFreedomType dofType)
        {
            // Matches on both node and type, so a node without, for example, a warping degree of
            // freedom falls through to the zero case below.
            DegreeOfFreedom? dof = DeformationVector.DegreesOfFreedom.Find(item => item.Node == node && item.Type == dofType);
            if (dof == null)
            {
                // A degree of freedom absent from the vector reads as zero deformation rather than
                // throwing.
                return 0d;
            }

            return DeformationVector[dof];
        }
    }
}

/*
 * Groups a model's loads and turns them into system-level inputs. Nodal and element loads are
 * summed into a load vector, and nodal destabilizing loads form a geometric stiffness matrix.
 * Per-element queries return the element loads and distributed destabilizing loads attached to a
 * given element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelsaBex.Library.FEA;

namespace MelsaBex.Library.Models.Loads
{
    public class LoadCollection
    {
        internal LoadCollection(FEA.DegreeOfFreedomCollection degreesOfFreedom,
                              IEnumerable<IDestabilizingLoad> destabilizingLoads,
                              IEnumerable<ElementLoad> elementLoads,
                              IEnumerable<NodalLoad> nodalLoads)
        {
            // The sequences are stored as passed, not copied, so later changes to the caller's
            // lists show up here.
            DestabilizingLoads = destabilizingLoads ?? throw new ArgumentNullException(nameof(destabilizingLoads));
            ElementLoads = elementLoads ?? throw new ArgumentNullException(nameof(elementLoads));
            NodalLoads = nodalLoads ?? throw new ArgumentNullException(nameof(nodalLoads));
            DegreesOfFreedom = degreesOfFreedom ?? throw new ArgumentNullException(nameof(degreesOfFreedom));
        }

        public IEnumerable<IDestabilizingLoad> DestabilizingLoads { get; }
        public IEnumerable<ElementLoad> ElementLoads { get; }
        public IEnumerable<NodalLoad> NodalLoads { get; }
        internal FEA.DegreeOfFreedomCollection DegreesOfFreedom { get; }

        internal FEA.FEAMatrix GetGeometricStiffnessMatrix()
        {
            var builder = FEA.SystemMatrixBuilder.NewBuilder().WithDegreesOfFreedom(DegreesOfFreedom);
            // Distributed destabilizing loads reach the system through their elements (local
            // degrees of freedom, transformed there), so only nodal ones are added here.
            foreach (var destabilizingLoad in DestabilizingLoads.Where(item => item is not DistributedDestabilizingElementLoad))
            {
                builder.AddGlobalMatrix(destabilizingLoad.GetGeometricStiffnessMatrix());
            }
            return builder.Build();
        }

        internal FEAVector GetLoadVector()
        {
            // Destabilizing loads are left out; they enter only through the geometric stiffness
            // matrix.
            var builder = SystemVectorBuilder.NewBuilder().WithDegreesOfFreedom(DegreesOfFreedom);
            foreach (var load in GetAllLoads())
            {
                builder.WithGlobalVector(load.LoadVector);
            }
            return builder.Build();
        }

        internal IEnumerable<ElementLoad> GetElementLoads(Element element)
            => ElementLoads.Where(item => item.Element == element);

        internal IEnumerable<DistributedDestabilizingElementLoad> GetElementDestabilizingLoads(Element element)
            => DestabilizingLoads.OfType<DistributedDestabilizingElementLoad>().Where(item => item.Element == element);

        private IEnumerable<Load> GetAllLoads()
        {
            // Nodal loads come first, then element loads; the result is a read-only wrapper over a
            // fresh list.
            var loadList = new List<Load>();
            loadList.AddRange(NodalLoads);
            loadList.AddRange(ElementLoads);
            return loadList.AsReadOnly();
        }
    }

}

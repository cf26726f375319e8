/*
 * Ordered, read-only list of degrees of freedom whose indices must be unique. It offers lookup by
 * predicate, selection of a subset by type, and a comparison that depends on order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MelsaBex.Library.Enums;

namespace MelsaBex.Library.FEA
{
    public class DegreeOfFreedomCollection : IEnumerable<DegreeOfFreedom>
    {
        private readonly List<DegreeOfFreedom> _degreesOfFreedom;

        internal DegreeOfFreedomCollection(IEnumerable<DegreeOfFreedom> degreesOfFreedom)
        {
            // Groups the items by index and compares the group count with the item count; for
            // indices 0, 1, 1 that is 2 against 3, so it throws.
            if (degreesOfFreedom.GroupBy(item => item.Index).Count() != degreesOfFreedom.Count())
            {
                throw new Exception("index error in list");
            }
            _degreesOfFreedom = degreesOfFreedom.ToList();
        }

        internal DegreeOfFreedomCollection() => _degreesOfFreedom = new();

        public int Count => _degreesOfFreedom.Count;

        internal DegreeOfFreedom this[int index] => _degreesOfFreedom[index];

        public IEnumerator<DegreeOfFreedom> GetEnumerator() 
            => _degreesOfFreedom.GetEnumerator();

        /// <summary>
        /// List.Find returns null when nothing matches, despite the suppression, so callers such as
        /// the nodal load builder check for null.
        /// </summary>
        public DegreeOfFreedom Find(Predicate<DegreeOfFreedom> match)
            => _degreesOfFreedom.Find(match)!;

        public List<DegreeOfFreedom> FindAll(Predicate<DegreeOfFreedom> match)
            => _degreesOfFreedom.FindAll(match)!;

        public bool ContainsTheSameDegreesOfFreedomAs(DegreeOfFreedomCollection degreeOfFreedomCollection)
        {
            if (degreeOfFreedomCollection.Count != Count)
            {
                return false;
            }

            for (int i = 0; i < Count; i++)
            {
                // Compares references at each position, so the same instances in a different order
                // count as different.
                if (this[i] != degreeOfFreedomCollection[i])
                {
                    return false;
                }
            }
            return true;
        }

        internal DegreeOfFreedomCollection GetPartOfCollectoin(IEnumerable<DegreeOfFreedomType> types)
        {
            var list = new List<DegreeOfFreedom>(this);
            // Indices are kept, not renumbered, so a subset may have gaps such as 0, 2, 5.
            list.RemoveAll(item => !types.Contains(item.Type));
            return new DegreeOfFreedomCollection(new DegreeOfFreedomCollection(list));
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() 
            => _degreesOfFreedom.GetEnumerator();
    }
}

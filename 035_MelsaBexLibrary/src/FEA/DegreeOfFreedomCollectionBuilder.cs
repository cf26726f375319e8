/*
 * Hands out degrees of freedom while a model is assembled, then freezes them into a collection.
 * Unreleased ones are shared per node and type, while released ones are always created anew.
 */
using System.Collections.Generic;
using MelsaBex.Library.Enums;
using MelsaBex.Library.Models;

namespace MelsaBex.Library.FEA
{
    internal class DegreeOfFreedomCollectionBuilder
    {
        internal static DegreeOfFreedomCollectionBuilder NewBuilder() => new();

        private readonly List<DegreeOfFreedom> _degreesOfFreedom = new();

        private DegreeOfFreedomCollectionBuilder() { }

        internal DegreeOfFreedom GetDegreeOfFreedom(Node node, DegreeOfFreedomType type, bool released = false, bool assertDofsExist = false)
        {
            var deegreeOfFreedom = GetExistingDegreeOfFreedom(node, type, released);
            if (deegreeOfFreedom is null)
            {
                deegreeOfFreedom = CreateNewDegreeOfFreedom(node, type, released);
            }

            return deegreeOfFreedom;
        }

        internal DegreeOfFreedomCollection Build() => new(_degreesOfFreedom);

        private DegreeOfFreedom? GetExistingDegreeOfFreedom(Node node, DegreeOfFreedomType type, bool released)
        {
            // A released request skips lookup, so two calls for the same node and type give two
            // separate entries.
            if (released)
            {
                return null;
            }

            return _degreesOfFreedom.Find(item => item.Node == node & item.Type == type & !item.Released);
        }

        private DegreeOfFreedom CreateNewDegreeOfFreedom(Node node, DegreeOfFreedomType type, bool released)
        {
            // Using the current count numbers entries 0, 1, 2 and so on in creation order, which
            // meets the collection's unique-index check in Build.
            var doF = new DegreeOfFreedom(_degreesOfFreedom.Count, node, type, released);
            _degreesOfFreedom.Add(doF);
            return doF;
        }
    }
}

/*
 * Immutable description of one degree of freedom: its index, owning node, kind and whether it is
 * released. The constructor rejects a negative index and a null node, so every instance has both.
 */
using System;
using MelsaBex.Library.Enums;
using MelsaBex.Library.Models;

namespace MelsaBex.Library.FEA
{
    public class DegreeOfFreedom
    {
        /// <param name="index">Must not be negative</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        internal DegreeOfFreedom(int index, Node node, DegreeOfFreedomType type, bool released)
        {
            // Zero is valid, and ImperfectionBuilder uses the index directly as a position in
            // dense vectors sized by the collection's count.
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(index), $"{index} is not a valid input for '{nameof(index)}'");
            }

            Index = index;
            Node = node ?? throw new ArgumentNullException(nameof(node));
            Type = type;
            Released = released;
        }

        internal int Index { get; }
        internal Node Node { get; }
        internal DegreeOfFreedomType Type { get; }
        internal bool Released { get; }
    }
}

/*
 * Base of every load, holding the load vector that LoadCollection sums; a null vector throws.
 */
using System;

namespace MelsaBex.Library.Models.Loads
{
    public abstract class Load
    {
        private protected Load(FEA.FEAVector loadVector)
            => LoadVector = loadVector ?? throw new ArgumentNullException(nameof(loadVector));

        internal FEA.FEAVector LoadVector { get; }
    }
}

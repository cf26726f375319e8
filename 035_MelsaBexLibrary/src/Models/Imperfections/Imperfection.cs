/*
 * Pairs an imperfection's equivalent load vector with the deformation vector it came from; the
 * constructor throws if either is null.
 */
using System;

namespace MelsaBex.Library.Models.Imperfections
{
    public class Imperfection
    {
        internal Imperfection(FEA.FEAVector loadVector, FEA.FEAVector deformationVector)
        {
            LoadVector = loadVector ?? throw new ArgumentNullException(nameof(loadVector));
            DeformationVector = deformationVector ?? throw new ArgumentNullException(nameof(deformationVector));
        }
        internal FEA.FEAVector LoadVector { get; }
        internal FEA.FEAVector DeformationVector { get; }
    }
}

/*
 * Stores the two displacements and two rotations prescribed for one node in an imperfection, and
 * throws if the node is null. Parameters follow the order of WithNodeImperfection: Z displacement,
 * Y rotation, Y displacement, Z rotation.
 */
using System;

namespace MelsaBex.Library.Models.Imperfections
{
    class NodeImperfection
    {
        internal NodeImperfection(Node node, double zDisplacement, double yRotation, double yDisplacement, double zRotation)
        {
            Node = node ?? throw new ArgumentNullException(nameof(node));
            ZDisplacement = zDisplacement;
            YRotation = yRotation;
            YDisplacement = yDisplacement;
            ZRotation = zRotation;
        }

        internal Node Node { get; }
        internal double ZDisplacement { get; }
        internal double YDisplacement { get; }
        internal double YRotation { get; }
        internal double ZRotation { get; }
    }
}

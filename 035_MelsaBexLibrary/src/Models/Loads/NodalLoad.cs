/*
 * A load on a single degree of freedom, taken from the first entry of its vector; an empty vector
 * makes First throw.
 */
using System.Linq;

namespace MelsaBex.Library.Models.Loads
{
    public class NodalLoad : Load
    {
        internal NodalLoad(FEA.FEAVector loadVector) : base(loadVector)
        {
            DegreeOfFreedom = LoadVector.DegreesOfFreedom.First();
            Force = LoadVector[DegreeOfFreedom];
            Node = DegreeOfFreedom.Node;
        }

        public double Force { get; }
        public Node Node { get; }
        internal FEA.DegreeOfFreedom DegreeOfFreedom { get; }
    } 
}

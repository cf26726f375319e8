/*
 * A point mass at a node that places its weight on the diagonal for each translational degree of
 * freedom of that node found in the global collection.
 */
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA;
using MathNet.Numerics.LinearAlgebra;

namespace MelsaBex.Library.Models.Masses;

public class NodalMass : Mass
{

    public NodalMass(Node node, double weight)
    {
        Node = node ?? throw new ArgumentNullException(nameof(node));
        // Unlike ElementMass, a weight of zero is rejected here.
        if (Double.IsNaN(weight) || weight <= 0 || weight >= Double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(weight));
        this.Weight = weight;
    }

    public Node Node { get; }
    public double Weight { get; }

    internal override FEAMatrix GetGlobalMassMatrix(DegreeOfFreedomCollection globalDegreesOfFreedom)
    {
        var dofs = globalDegreesOfFreedom.FindAll(item => item.Node == this.Node && (item.Type == DegreeOfFreedomType.XDisplacement || item.Type == DegreeOfFreedomType.YDisplacement || item.Type == DegreeOfFreedomType.ZDisplacement));
        // Three translational entries give a 3×3 matrix with the weight on each diagonal term;
        // none gives an empty matrix.
        return new FEAMatrix(Matrix<double>.Build.DenseDiagonal(dofs.Count, this.Weight), new DegreeOfFreedomCollection(dofs));
    }
}

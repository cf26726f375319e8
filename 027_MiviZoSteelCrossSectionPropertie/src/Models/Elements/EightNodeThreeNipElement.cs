/*
 * An eight-node element integrated with a 2 × 3 Gauss–Legendre rule, six weighted points in total.
 */
namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Elements;

internal class EightNodeThreeNipElement : EightNodeElement
{
    internal EightNodeThreeNipElement(
        int index,
        Node node1,
        Node node2,
        Node node3,
        Node node4,
        Node node5,
        Node node6,
        Node node7,
        Node node8,
        Material material) : base(index, node1, node2, node3, node4, node5, node6, node7, node8, material)
    {
    }

    protected override (double[] eta, double[] weightEta, double[] xi, double[] weightXi) GetBeamSecACoordinates()
    {
        // Along eta there are two points ±1/√3 with weight 1. Along xi there are 0 and ±√(3/5) ≈
        // ±0.7746 with weights 8/9 and 5/9, which sum to 2 and are exact up to degree five.
        var arrP = new[] { -1 / Math.Sqrt(3), 1 / Math.Sqrt(3) };
        var arrPw = new[] { 1d, 1 };
        var arrR = new[] { -1 * Math.Sqrt(3d / 5), 0, 1 * Math.Sqrt(3d / 5) };
        var arrRw = new[] { 5d / 9, 8d / 9, 5d / 9 };

        return (arrP, arrPw, arrR, arrRw);
    }

    /// <summary>
    /// This is the same rule as GetBeamSecACoordinates.
    /// </summary>
    protected override (double[] eta, double[] weightEta, double[] xi, double[] weightXi) GetBeamSecMCoordinates()
    {
        var arrP = new[] { -1 / Math.Sqrt(3), 1 / Math.Sqrt(3) };
        var arrPw = new[] { 1d, 1 };
        var arrR = new[] { -1 * Math.Sqrt(3d / 5), 0, 1 * Math.Sqrt(3d / 5) };
        var arrRw = new[] { 5d / 9, 8d / 9, 5d / 9 };

        return (arrP, arrPw, arrR, arrRw);
    }
}

/*
 * An eight-node element integrated with a 2 × 4 Gauss–Legendre rule: two points along eta and four
 * along xi, eight weighted points in total.
 */
namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Elements;

internal class EightNodeFourNipElement : EightNodeElement
{
    internal EightNodeFourNipElement(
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
        // The two-point rule uses ±1/√3 ≈ ±0.5774 with weight 1 each and is exact for cubics.
        var arrP = new[] { -1 / Math.Sqrt(3), 1 / Math.Sqrt(3) };
        var arrPw = new[] { 1d, 1 };
        // The four-point rule uses c = √(6/5) ≈ 1.0954. Outer points ±√((3+2c)/7) ≈ ±0.8611 take
        // weight 1/2 − 1/(6c) ≈ 0.3479, and inner points ±√((3−2c)/7) ≈ ±0.3400 take 1/2 + 1/(6c)
        // ≈ 0.6521. The weights sum to 2, the length of [-1, 1].
        var c = Math.Sqrt(6d / 5);
        var arrR = new[]
        {
            -Math.Sqrt((3d + 2 * c) / 7), -Math.Sqrt((3d - 2 * c) / 7), Math.Sqrt((3d - 2 * c) / 7),
            Math.Sqrt((3d + 2 * c) / 7)
        };
        var arrRw = new[]
        {
            1d / 2 - 1 / (6 * c), 1d / 2 + 1 / (6 * c), 1d / 2 + 1 / (6 * c),
            1d / 2 - 1 / (6 * c)
        };

        return (arrP, arrPw, arrR, arrRw);
    }

    /// <summary>
    /// Returns the same rule as GetBeamSecACoordinates.
    /// </summary>
    protected override (double[] eta, double[] weightEta, double[] xi, double[] weightXi) GetBeamSecMCoordinates()
    {
        var arrP = new[] { -1 / Math.Sqrt(3), 1 / Math.Sqrt(3) };
        var arrPw = new[] { 1d, 1 };
        var c = Math.Sqrt(6d / 5);
        var arrR = new[]
        {
            -Math.Sqrt((3d + 2 * c) / 7), -Math.Sqrt((3d - 2 * c) / 7), Math.Sqrt((3d - 2 * c) / 7),
            Math.Sqrt((3d + 2 * c) / 7)
        };
        var arrRw = new[]
        {
            1d / 2 - 1 / (6 * c), 1d / 2 + 1 / (6 * c), 1d / 2 + 1 / (6 * c),
            1d / 2 - 1 / (6 * c)
        };

        return (arrP, arrPw, arrR, arrRw);
    }
}

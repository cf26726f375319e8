/*
 * Computes a beam element's in-span bending moment, deflection, rotation and shear for a
 * distributed moment load. The effect is taken from the end-node moments stored in LoadVector, not
 * from StrongAxisMoment or WeakAxisMoment. For moment, deflection and rotation, the node moments
 * are rotated into principal axes by the cross-section's PrincipalAxisAngle. Each principal axis
 * then superposes two simply supported beams carrying a point moment, and the sum is rotated back
 * to the strong or weak axis. Shear forces interpolate LoadVector displacement entries linearly,
 * and elongation, normal force and torsion are zero. Nothing is cached, so each query rebuilds the
 * node moments and helper beams.
 */
using MelsaBex.Library.FEA;
using MelsaBex.Library.Models.Loads.HelperElements;

namespace MelsaBex.Library.Models.Loads;
public class DistributedMoment : ElementLoad
{
    /// <summary>
    /// Only stores the two moment intensities; every GetPartikular override below works from
    /// loadVector and element, not from these values.
    /// </summary>
    internal DistributedMoment(FEAVector loadVector, Element element, double strongAxisMoment, double weakAxisMoment)
            : base(loadVector, element)
    {
        StrongAxisMoment = strongAxisMoment;
        WeakAxisMoment = weakAxisMoment;
    }

    public double StrongAxisMoment { get; }
    public double WeakAxisMoment { get; }

    internal override double GetPartikularElongation(double x)
    {
        return 0;
    }
    internal override double GetPartikularNormalForce(double x)
    {
        return 0;
    }
    internal override double GetPartikularTorsion(double x)
    {
        return 0;
    }
    /// <summary>
    /// Strong-axis component of the two principal-axis moments; with PrincipalAxisAngle 0 this is
    /// just the first-principal-axis moment.
    /// </summary>
    internal override double GetPartikularStrongAxisBendingMoment(double x)
    {
        return ConvertFromPrincipleAxisToStrongAxis(GetFirstPrincipleAxisPartikularBendingMoment(x), GetSecondPrincipleAxisPartikularBendingMoment(x));
    }
    internal override double GetPartikularWeakAxisBendingMoment(double x)
    {
        return ConvertFromPrincipleAxisToWeakAxis(GetFirstPrincipleAxisPartikularBendingMoment(x), GetSecondPrincipleAxisPartikularBendingMoment(x));
    }
    /// <summary>
    /// Varies linearly from the negated first ZDisplacement entry at x = 0 to the last
    /// ZDisplacement entry at x = Length. Example: start entry 3, end entry 5, Length 4, x = 1
    /// gives 5·0.25 − 3·0.75 = −1.
    /// </summary>
    internal override double GetPartikularStrongAxisShearForce(double x)
    {
        // The order of DegreesOfFreedom decides which entry counts as start and which as end.
        // First throws InvalidOperationException when no ZDisplacement entry exists, and with a
        // single entry both ends use that same value.
        var displacementDegreesOfFreedom = LoadVector.DegreesOfFreedom.Where(item => item.Type == Enums.DegreeOfFreedomType.ZDisplacement);
        var startDegreeOfFreedom = displacementDegreesOfFreedom.First();
        var endDegreeOfFreedom = displacementDegreesOfFreedom.Last();
        return LoadVector[endDegreeOfFreedom] * (x / Element.Length) - LoadVector[startDegreeOfFreedom] * (1 - (x / Element.Length));
    }
    /// <summary>
    /// Same linear interpolation as the strong-axis shear, but over the YDisplacement entries.
    /// </summary>
    internal override double GetPartikularWeakAxisShearForce(double x)
    {
        var displacementDegreesOfFreedom = LoadVector.DegreesOfFreedom.Where(item => item.Type == Enums.DegreeOfFreedomType.YDisplacement);
        var startDegreeOfFreedom = displacementDegreesOfFreedom.First();
        var endDegreeOfFreedom = displacementDegreesOfFreedom.Last();
        return LoadVector[endDegreeOfFreedom] * (x / Element.Length) - LoadVector[startDegreeOfFreedom] * (1 - (x / Element.Length));
    }
    internal override double GetPartikularStrongAxisDeflection(double x)
    {
        return ConvertFromPrincipleAxisToStrongAxis(GetFirstPrincipleAxisPartikularDeflection(x), GetSecondPrincipleAxisPartikularDeflection(x));
    }
    internal override double GetPartikularWeakAxisDeflection(double x)
    {
        return ConvertFromPrincipleAxisToWeakAxis(GetFirstPrincipleAxisPartikularDeflection(x), GetSecondPrincipleAxisPartikularDeflection(x));
    }
    /// <summary>
    /// Rotations are combined from the principal axes the same way as the moments.
    /// </summary>
    internal override double GetPartikularStrongAxisRotation(double x)
    {
        return ConvertFromPrincipleAxisToStrongAxis(GetFirstPrincipleAxisPartikularRotation(x), GetSecondPrincipleAxisPartikularRotation(x));
    }
    internal override double GetPartikularWeakAxisRotation(double x)
    {
        return ConvertFromPrincipleAxisToWeakAxis(GetFirstPrincipleAxisPartikularRotation(x), GetSecondPrincipleAxisPartikularRotation(x));
    }

    /// <summary>
    /// Maps principal-axis values back to the strong axis: strong = p1·cos a + p2·sin a. This
    /// inverts the rotation in GetEquivalentMomentAboutPrincipalAxisAtNode, so a node moment sent
    /// there and back comes out unchanged.
    /// </summary>
    private double ConvertFromPrincipleAxisToStrongAxis(double firstPrincipalAxis, double secondPrincipalAxis)
    {
        return firstPrincipalAxis * Math.Cos(Element.CrossSection.PrincipalAxisAngle) + secondPrincipalAxis * Math.Sin(Element.CrossSection.PrincipalAxisAngle);
    }

    /// <summary>
    /// Weak-axis counterpart: weak = −p1·sin a + p2·cos a.
    /// </summary>
    private double ConvertFromPrincipleAxisToWeakAxis(double firstPrincipalAxis, double secondPrincipalAxis)
    {
        return -firstPrincipalAxis * Math.Sin(Element.CrossSection.PrincipalAxisAngle) + secondPrincipalAxis * Math.Cos(Element.CrossSection.PrincipalAxisAngle);
    }


    /// <summary>
    /// Takes the YRotation entry at node as the strong-axis moment s and the ZRotation entry as the
    /// weak-axis moment w. A missing entry counts as 0, and only the first match is used. It then
    /// rotates by a = PrincipalAxisAngle: first = s·cos a − w·sin a, second = s·sin a + w·cos a.
    /// Example: s = 5, w = 2, a = π/2 gives first = −2, second = 5. The two conversion methods map
    /// that back to strong 5, weak 2.
    /// </summary>
    private (double firstPrincipalAxisMoment, double secondPrincipalAxisMoment) GetEquivalentMomentAboutPrincipalAxisAtNode(Node node)
    {
        var principleAngle = Element.CrossSection.PrincipalAxisAngle;
        double strongAxisBending = 0, weakAxisBending = 0;
        var dof = LoadVector.DegreesOfFreedom.FirstOrDefault(item => item.Node == node && item.Type == Enums.DegreeOfFreedomType.YRotation);
        if (dof != null) strongAxisBending = LoadVector[dof];
        dof = LoadVector.DegreesOfFreedom.FirstOrDefault(item => item.Node == node && item.Type == Enums.DegreeOfFreedomType.ZRotation);
        if (dof != null) weakAxisBending = LoadVector[dof];
        var firstPrincipleAxisMoment = strongAxisBending * Math.Cos(principleAngle) - weakAxisBending * Math.Sin(principleAngle);
        var secondPrincipleAxisMoment = strongAxisBending * Math.Sin(principleAngle) + weakAxisBending * Math.Cos(principleAngle);
        return (firstPrincipleAxisMoment, secondPrincipleAxisMoment);
    }
    /// <summary>
    /// Superposes two simply supported beams on the first principal axis using
    /// FirstPrincipleAxisMomentOfInertia. startMomentLoadedBeam carries the end node's moment and
    /// is evaluated at x. endMomentLoadedBeam carries the start node's moment and is evaluated at
    /// the mirrored coordinate Length − x, so one helper formula serves both ends.
    /// </summary>
    private double GetFirstPrincipleAxisPartikularBendingMoment(double x)
    {
        var start = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.StartNode).firstPrincipalAxisMoment;
        var end = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.EndNode).firstPrincipalAxisMoment;
        var startMomentLoadedBeam = new SimplySupportedBeamWithPointMoment(Element.Length, Element.CrossSection.FirstPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, end);
        var endMomentLoadedBeam = new SimplySupportedBeamWithPointMoment(Element.Length, Element.CrossSection.FirstPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, start);
        return startMomentLoadedBeam.GetBendingMoment(x) + endMomentLoadedBeam.GetBendingMoment(Element.Length - x);
    }

    /// <summary>
    /// Deflection does not change sign when x is mirrored, so the two beams' deflections are added.
    /// </summary>
    private double GetFirstPrincipleAxisPartikularDeflection(double x)
    {
        var start = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.StartNode).firstPrincipalAxisMoment;
        var end = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.EndNode).firstPrincipalAxisMoment;
        var startMomentLoadedBeam = new SimplySupportedBeamWithPointMoment(Element.Length, Element.CrossSection.FirstPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, end);
        var endMomentLoadedBeam = new SimplySupportedBeamWithPointMoment(Element.Length, Element.CrossSection.FirstPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, start);
        return startMomentLoadedBeam.GetBendingDeflection(x) + endMomentLoadedBeam.GetBendingDeflection(Element.Length - x);
    }
    /// <summary>
    /// Rotation is a slope, and evaluating at Length − x reverses the direction of x, so the
    /// mirrored beam's rotation is subtracted; adding it would flip the sign of the start node's
    /// contribution.
    /// </summary>
    private double GetFirstPrincipleAxisPartikularRotation(double x)
    {
        var start = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.StartNode).firstPrincipalAxisMoment;
        var end = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.EndNode).firstPrincipalAxisMoment;
        var startMomentLoadedBeam = new SimplySupportedBeamWithPointMoment(Element.Length, Element.CrossSection.FirstPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, end);
        var endMomentLoadedBeam = new SimplySupportedBeamWithPointMoment(Element.Length, Element.CrossSection.FirstPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, start);
        return startMomentLoadedBeam.GetRotation(x) - endMomentLoadedBeam.GetRotation(Element.Length - x);
    }
    /// <summary>
    /// Second-principal-axis counterpart of the moment superposition, using
    /// SecondPrincipleAxisMomentOfInertia and the second components of both node moments.
    /// </summary>
    private double GetSecondPrincipleAxisPartikularBendingMoment(double x)
    {
        var start = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.StartNode).secondPrincipalAxisMoment;
        var end = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.EndNode).secondPrincipalAxisMoment;
        var startMomentLoadedBeam = new SimplySupportedBeamWithPointMoment(Element.Length, Element.CrossSection.SecondPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, end);
        var endMomentLoadedBeam = new SimplySupportedBeamWithPointMoment(Element.Length, Element.CrossSection.SecondPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, start);
        return startMomentLoadedBeam.GetBendingMoment(x) + endMomentLoadedBeam.GetBendingMoment(Element.Length - x);
    }

    private double GetSecondPrincipleAxisPartikularDeflection(double x)
    {
        var start = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.StartNode).secondPrincipalAxisMoment;
        var end = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.EndNode).secondPrincipalAxisMoment;
        var startMomentLoadedBeam = new SimplySupportedBeamWithPointMoment(Element.Length, Element.CrossSection.SecondPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, end);
        var endMomentLoadedBeam = new SimplySupportedBeamWithPointMoment(Element.Length, Element.CrossSection.SecondPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, start);
        return startMomentLoadedBeam.GetBendingDeflection(x) + endMomentLoadedBeam.GetBendingDeflection(Element.Length - x);
    }
    /// <summary>
    /// The mirrored term is subtracted here for the same reason as in the first-axis rotation.
    /// </summary>
    private double GetSecondPrincipleAxisPartikularRotation(double x)
    {
        var start = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.StartNode).secondPrincipalAxisMoment;
        var end = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.EndNode).secondPrincipalAxisMoment;
        var startMomentLoadedBeam = new SimplySupportedBeamWithPointMoment(Element.Length, Element.CrossSection.SecondPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, end);
        var endMomentLoadedBeam = new SimplySupportedBeamWithPointMoment(Element.Length, Element.CrossSection.SecondPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, start);
        return startMomentLoadedBeam.GetRotation(x) - endMomentLoadedBeam.GetRotation(Element.Length - x);
    }

}

/*
 * Computes a beam element's in-span response to a transverse load that varies linearly from start
 * to end, given separately for the strong and weak axes. The constructor rotates both end
 * intensities into principal axes once. Each query then rotates the end-node moments from
 * LoadVector the same way and builds a simply supported helper beam with trapezoidal loading and
 * end moments for one principal axis. The principal results are rotated back to the strong or weak
 * axis. Deflections also get a shear-deformation term taken directly on the strong or weak axis,
 * unless the element ignores shear deformation. Elongation, normal force and torsion are zero.
 */
using MelsaBex.Library.FEA;
using MelsaBex.Library.Models.Loads.HelperElements;

namespace MelsaBex.Library.Models.Loads;
public class DistributedTransverseLoad2 : ElementLoad
{
    /// <summary>
    /// The body runs after the base constructor and reads Element.CrossSection.PrincipalAxisAngle
    /// to set the four private principal-axis intensities. These stay fixed from then on, while the
    /// node moments are rotated with the angle read at each query.
    /// </summary>
    internal DistributedTransverseLoad2(FEAVector loadVector, Element element, double strongAxisForceAtStart, double strongAxisForceAtEnd, double weakAxisForceAtStart, double weakAxisForceAtEnd)
            : base(loadVector, element)
    {
        StrongAxisForceAtStart = strongAxisForceAtStart;
        WeakAxisForceAtStart = weakAxisForceAtStart;
        StrongAxisForceAtEnd = strongAxisForceAtEnd;
        WeakAxisForceAtEnd = weakAxisForceAtEnd;

        (FirstPrincipaleAxisForceAtStart, SecondPrincipaleAxisForceAtStart) = GetLoadAboutPrincipleAxis(StrongAxisForceAtStart, WeakAxisForceAtStart);
        (FirstPrincipaleAxisForceAtEnd, SecondPrincipaleAxisForceAtEnd) = GetLoadAboutPrincipleAxis(StrongAxisForceAtEnd, WeakAxisForceAtEnd);
    }

    public double StrongAxisForceAtStart { get; }
    public double WeakAxisForceAtStart { get; }
    public double StrongAxisForceAtEnd { get; }
    public double WeakAxisForceAtEnd { get; }
    /// <summary>
    /// Principal-axis intensities derived once in the constructor; for PrincipalAxisAngle 0 the
    /// first-axis values equal the strong-axis ones and the second-axis values the weak-axis ones.
    /// </summary>
    private double FirstPrincipaleAxisForceAtStart { get; }
    private double FirstPrincipaleAxisForceAtEnd { get; }
    private double SecondPrincipaleAxisForceAtStart { get; }
    private double SecondPrincipaleAxisForceAtEnd { get; }

    internal override double GetPartikularElongation(double x)
    {
        return 0;
    }

    /// <summary>
    /// Bending deflection comes from the principal-axis helper beams; the shear term is added only
    /// when IgnoreShearDeformation is false.
    /// </summary>
    internal override double GetPartikularStrongAxisDeflection(double x)
    {
        var deflection = ConvertFromPrincipleAxisToStrongAxis(GetFirstPrincipleAxisPartikularDeflection(x), GetSecondPrincipleAxisPartikularDeflection(x));
        if (!Element.IgnoreShearDeformation)
        {
            // Uses the strong-axis section values (StrongAxisMomentOfInertia, StrongAxisShearArea)
            // and the strong-axis intensities directly, not their principal components. The
            // intensities are negated, as they are for the principal-axis helpers.
            var mindlinCorrection = new SimplySupportedBeamWithTrapezoidalLoading(Element.Length, Element.CrossSection.StrongAxisMomentOfInertia, Element.Material.YoungsModulus, -(StrongAxisForceAtStart), -(StrongAxisForceAtEnd), Element.CrossSection.StrongAxisShearArea, Element.Material.ShearModulus);
            deflection += mindlinCorrection.GetShearDeflection(x);
        }
        return deflection;
    }

    internal override double GetPartikularWeakAxisDeflection(double x)
    {
        var result = ConvertFromPrincipleAxisToWeakAxis(GetFirstPrincipleAxisPartikularDeflection(x), GetSecondPrincipleAxisPartikularDeflection(x));
        if (!Element.IgnoreShearDeformation)
        {
            // Weak-axis counterpart: WeakAxisMomentOfInertia, WeakAxisShearArea and the negated
            // weak-axis intensities.
            var mindlinCorrection = new SimplySupportedBeamWithTrapezoidalLoading(Element.Length, Element.CrossSection.WeakAxisMomentOfInertia, Element.Material.YoungsModulus, -(WeakAxisForceAtStart), -(WeakAxisForceAtEnd), Element.CrossSection.WeakAxisShearArea, Element.Material.ShearModulus);
            result += mindlinCorrection.GetShearDeflection(x);
        }
        return result;
    }

    /// <summary>
    /// Rotations get no shear-deformation term; only the helper beams' bending rotations are
    /// combined.
    /// </summary>
    internal override double GetPartikularStrongAxisRotation(double x)
    {
        return ConvertFromPrincipleAxisToStrongAxis(GetFirstPrincipleAxisPartikularRotation(x), GetSecondPrincipleAxisPartikularRotation(x));
    }

    internal override double GetPartikularNormalForce(double x)
    {
        return 0;
    }

    /// <summary>
    /// Shear forces from both principal-axis helper beams are rotated to the weak axis with the
    /// same formula as the moments.
    /// </summary>
    internal override double GetPartikularWeakAxisShearForce(double x)
    {
        return ConvertFromPrincipleAxisToWeakAxis(GetFirstPrincipleAxisPartikularShearForce(x), GetSecondPrincipleAxisPartikularShearForce(x));
    }

    internal override double GetPartikularStrongAxisShearForce(double x)
    {
        return ConvertFromPrincipleAxisToStrongAxis(GetFirstPrincipleAxisPartikularShearForce(x), GetSecondPrincipleAxisPartikularShearForce(x));
    }

    internal override double GetPartikularTorsion(double x)
    {
        return 0;
    }

    internal override double GetPartikularStrongAxisBendingMoment(double x)
    {
        return ConvertFromPrincipleAxisToStrongAxis(GetFirstPrincipleAxisPartikularBendingMoment(x), GetSecondPrincipleAxisPartikularBendingMoment(x));
    }

    internal override double GetPartikularWeakAxisBendingMoment(double x)
    {
        return ConvertFromPrincipleAxisToWeakAxis(GetFirstPrincipleAxisPartikularBendingMoment(x), GetSecondPrincipleAxisPartikularBendingMoment(x));
    }

    internal override double GetPartikularWeakAxisRotation(double x)
    {
        return ConvertFromPrincipleAxisToWeakAxis(GetFirstPrincipleAxisPartikularRotation(x), GetSecondPrincipleAxisPartikularRotation(x));
    }

    /// <summary>
    /// Inverse of GetLoadAboutPrincipleAxis for angle a: strong = p1·cos a + p2·sin a. Example: a =
    /// π/2, p1 = −3, p2 = 4 gives strong 4.
    /// </summary>
    private double ConvertFromPrincipleAxisToStrongAxis(double firstPrincipalAxis, double secondPrincipalAxis)
    {
        return firstPrincipalAxis * Math.Cos(Element.CrossSection.PrincipalAxisAngle) + secondPrincipalAxis * Math.Sin(Element.CrossSection.PrincipalAxisAngle);
    }

    /// <summary>
    /// weak = −p1·sin a + p2·cos a; with the numbers above this gives 3, recovering strong 4 and
    /// weak 3.
    /// </summary>
    private double ConvertFromPrincipleAxisToWeakAxis(double firstPrincipalAxis, double secondPrincipalAxis)
    {
        return -firstPrincipalAxis * Math.Sin(Element.CrossSection.PrincipalAxisAngle) + secondPrincipalAxis * Math.Cos(Element.CrossSection.PrincipalAxisAngle);
    }

    /// <summary>
    /// Rotates a strong/weak pair by a = PrincipalAxisAngle: first = s·cos a − w·sin a, second =
    /// s·sin a + w·cos a. Example: s = 4, w = 3, a = π/2 gives first = −3, second = 4; with a = 0
    /// both values pass through unchanged.
    /// </summary>
    private (double first, double second) GetLoadAboutPrincipleAxis(double loadAboutStrongAxis, double loadAboutWeakAxis)
    {
        var angleToFirstPrincipleAxis = Element.CrossSection.PrincipalAxisAngle;
        var firstPrincipleAxisLoad = loadAboutStrongAxis * Math.Cos(angleToFirstPrincipleAxis) - loadAboutWeakAxis * Math.Sin(angleToFirstPrincipleAxis);
        var secondPrincipleAxisLoad = loadAboutStrongAxis * Math.Sin(angleToFirstPrincipleAxis) + loadAboutWeakAxis * Math.Cos(angleToFirstPrincipleAxis);
        return (firstPrincipleAxisLoad, secondPrincipleAxisLoad);
    }

    /// <summary>
    /// Takes the YRotation entry at node as the strong-axis moment and the ZRotation entry as the
    /// weak-axis moment. A missing entry counts as 0 and only the first match is used. Both are
    /// rotated with the same formula as GetLoadAboutPrincipleAxis.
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
    /// Builds the first-axis helper from FirstPrincipleAxisMomentOfInertia, the negated first-axis
    /// intensities, the start node's first-axis moment as given and the end node's negated. The
    /// second tuple components are not used here. All eight principal-axis methods repeat this
    /// construction and differ only in axis or in the quantity read, so their sign rules stay
    /// consistent only while all of them match.
    /// </summary>
    private double GetFirstPrincipleAxisPartikularDeflection(double x)
    {
        var (firstPrincipalAxisMomentStart, secondPrincipalAxisMomentStart) = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.StartNode);
        var (firstPrincipalAxisMomentEnd, secondPrincipalAxisMomentEnd) = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.EndNode);
        var partikularSystem = new SimplySupportedBeamWithTrapezoidalLoadingAndEndMoments(Element.Length, Element.CrossSection.FirstPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, -(FirstPrincipaleAxisForceAtStart), -(FirstPrincipaleAxisForceAtEnd), firstPrincipalAxisMomentStart, -firstPrincipalAxisMomentEnd);
        return partikularSystem.GetBendingDeflection(x);
    }
    /// <summary>
    /// Rotation of the same first-axis system used for deflection.
    /// </summary>
    private double GetFirstPrincipleAxisPartikularRotation(double x)
    {
        var (firstPrincipalAxisMomentStart, secondPrincipalAxisMomentStart) = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.StartNode);
        var (firstPrincipalAxisMomentEnd, secondPrincipalAxisMomentEnd) = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.EndNode);
        var partikularSystem = new SimplySupportedBeamWithTrapezoidalLoadingAndEndMoments(Element.Length, Element.CrossSection.FirstPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, -(FirstPrincipaleAxisForceAtStart), -(FirstPrincipaleAxisForceAtEnd), firstPrincipalAxisMomentStart, -firstPrincipalAxisMomentEnd);
        return partikularSystem.GetRotation(x);
    }
    private double GetFirstPrincipleAxisPartikularBendingMoment(double x)
    {
        var (firstPrincipalAxisMomentStart, secondPrincipalAxisMomentStart) = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.StartNode);
        var (firstPrincipalAxisMomentEnd, secondPrincipalAxisMomentEnd) = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.EndNode);
        var partikularSystem = new SimplySupportedBeamWithTrapezoidalLoadingAndEndMoments(Element.Length, Element.CrossSection.FirstPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, -(FirstPrincipaleAxisForceAtStart), -(FirstPrincipaleAxisForceAtEnd), firstPrincipalAxisMomentStart, -firstPrincipalAxisMomentEnd);
        return partikularSystem.GetBendingMoment(x);
    }
    /// <summary>
    /// Shear force of the same first-axis system; the callers rotate it to the strong or weak axis.
    /// </summary>
    private double GetFirstPrincipleAxisPartikularShearForce(double x)
    {
        var (firstPrincipalAxisMomentStart, secondPrincipalAxisMomentStart) = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.StartNode);
        var (firstPrincipalAxisMomentEnd, secondPrincipalAxisMomentEnd) = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.EndNode);
        var partikularSystem = new SimplySupportedBeamWithTrapezoidalLoadingAndEndMoments(Element.Length, Element.CrossSection.FirstPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, -(FirstPrincipaleAxisForceAtStart), -(FirstPrincipaleAxisForceAtEnd), firstPrincipalAxisMomentStart, -firstPrincipalAxisMomentEnd);
        return partikularSystem.GetShearForce(x);
    }

    /// <summary>
    /// Second-axis system: SecondPrincipleAxisMomentOfInertia, the negated second-axis intensities,
    /// and the second components of the node moments, with the start moment as given and the end
    /// moment negated.
    /// </summary>
    private double GetSecondPrincipleAxisPartikularDeflection(double x)
    {
        var (firstPrincipalAxisMomentStart, secondPrincipalAxisMomentStart) = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.StartNode);
        var (firstPrincipalAxisMomentEnd, secondPrincipalAxisMomentEnd) = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.EndNode);
        var partikularSystem = new SimplySupportedBeamWithTrapezoidalLoadingAndEndMoments(Element.Length, Element.CrossSection.SecondPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, -(SecondPrincipaleAxisForceAtStart), -(SecondPrincipaleAxisForceAtEnd), secondPrincipalAxisMomentStart, -secondPrincipalAxisMomentEnd);
        return partikularSystem.GetBendingDeflection(x);
    }

    private double GetSecondPrincipleAxisPartikularRotation(double x)
    {
        var (firstPrincipalAxisMomentStart, secondPrincipalAxisMomentStart) = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.StartNode);
        var (firstPrincipalAxisMomentEnd, secondPrincipalAxisMomentEnd) = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.EndNode);
        var partikularSystem = new SimplySupportedBeamWithTrapezoidalLoadingAndEndMoments(Element.Length, Element.CrossSection.SecondPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, -(SecondPrincipaleAxisForceAtStart), -(SecondPrincipaleAxisForceAtEnd), secondPrincipalAxisMomentStart, -secondPrincipalAxisMomentEnd);
        return partikularSystem.GetRotation(x);
    }
    private double GetSecondPrincipleAxisPartikularBendingMoment(double x)
    {
        var (firstPrincipalAxisMomentStart, secondPrincipalAxisMomentStart) = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.StartNode);
        var (firstPrincipalAxisMomentEnd, secondPrincipalAxisMomentEnd) = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.EndNode);
        var partikularSystem = new SimplySupportedBeamWithTrapezoidalLoadingAndEndMoments(Element.Length, Element.CrossSection.SecondPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, -(SecondPrincipaleAxisForceAtStart), -(SecondPrincipaleAxisForceAtEnd), secondPrincipalAxisMomentStart, -secondPrincipalAxisMomentEnd);
        return partikularSystem.GetBendingMoment(x);
    }
    /// <summary>
    /// Shear force of the second-axis system; rotated by the callers like the first-axis one.
    /// </summary>
    private double GetSecondPrincipleAxisPartikularShearForce(double x)
    {
        var (firstPrincipalAxisMomentStart, secondPrincipalAxisMomentStart) = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.StartNode);
        var (firstPrincipalAxisMomentEnd, secondPrincipalAxisMomentEnd) = GetEquivalentMomentAboutPrincipalAxisAtNode(Element.EndNode);
        var partikularSystem = new SimplySupportedBeamWithTrapezoidalLoadingAndEndMoments(Element.Length, Element.CrossSection.SecondPrincipleAxisMomentOfInertia, Element.Material.YoungsModulus, -(SecondPrincipaleAxisForceAtStart), -(SecondPrincipaleAxisForceAtEnd), secondPrincipalAxisMomentStart, -secondPrincipalAxisMomentEnd);
        return partikularSystem.GetShearForce(x);
    }

}

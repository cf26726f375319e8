/*
 * Carries a distributed load function, its element and its offset from the shear center. From
 * these it builds the load's geometric stiffness matrix through
 * ElementLoadGeometricStiffnessMatrixBuilder, using the element's twist shape function.
 * DistributedLoadBuilder.BuildDestabilizingLoad creates it and passes its own linear load method
 * as the function.
 */
using MelsaBex.Library.FEA;
using MelsaBex.Library.FEA.StiffnessMatrices.GeometricStiffnessMatrices.LoadGeometricStiffnessMatrices;

namespace MelsaBex.Library.Models.Loads;

public class DistributedDestabilizingElementLoad : IDestabilizingLoad
{
    FEAMatrix IDestabilizingLoad.GetGeometricStiffnessMatrix()
    {
        // An element without a twist shape function gets an empty FEAMatrix, so it adds nothing
        // instead of throwing.
        if (this.Element.TwistShapeFunction is null)
        {
            return new FEAMatrix();
        }
        return new ElementLoadGeometricStiffnessMatrixBuilder(this.Element.TwistShapeFunction, this.LoadFunction, this.EccentricityFromShearCenter).GetGeometricStiffnessMatrix();
    }

    internal DistributedDestabilizingElementLoad(Element element, Func<double, double> loadFunction, double eccentricityFromShearCenter)
    {
        Element = element ?? throw new ArgumentNullException(nameof(element));
        this.LoadFunction = loadFunction ?? throw new ArgumentNullException(nameof(loadFunction));

        // Only finite eccentricities pass; NaN and either infinity raise
        // ArgumentOutOfRangeException with the rejected value in the message.
        if (Double.IsNaN(eccentricityFromShearCenter) ||
            eccentricityFromShearCenter <= Double.NegativeInfinity ||
            eccentricityFromShearCenter >= Double.PositiveInfinity)
            throw new ArgumentOutOfRangeException(nameof(eccentricityFromShearCenter), $"{eccentricityFromShearCenter} is not a valid input for {nameof(eccentricityFromShearCenter)}");

        this.EccentricityFromShearCenter = eccentricityFromShearCenter;
    }

    public Element Element { get; }

    /// <summary>
    /// Gets the load function.
    /// </summary>
    /// <value>The load function.</value>
    public Func<double, double> LoadFunction { get; }

    public double EccentricityFromShearCenter { get; }
}

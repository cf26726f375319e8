/*
 * Holds a point force that acts at an offset from the shear center on one node's x-rotation degree
 * of freedom. When the geometric stiffness matrix is requested, it passes these three values to
 * NodalLoadGeometricStiffnessMatrixBuilder.
 */
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA;
using MelsaBex.Library.FEA.StiffnessMatrices.GeometricStiffnessMatrices.LoadGeometricStiffnessMatrices;

namespace MelsaBex.Library.Models.Loads;

public class DestabilizingNodalLoad : IDestabilizingLoad
{
    FEAMatrix IDestabilizingLoad.GetGeometricStiffnessMatrix() 
        => new NodalLoadGeometricStiffnessMatrixBuilder(this.EccentricityFromShearCenter, this.Force, this.DegreeOfFreedom).GetGeometricStiffnessMatrix();

    /// <summary>
    /// Rejects any degree of freedom whose type is not XRotation by throwing a plain Exception,
    /// before any property is set.
    /// </summary>
    internal DestabilizingNodalLoad(double force, double eccentricityFromShearCenter, DegreeOfFreedom degreeOfFreedom)
    {
        if (degreeOfFreedom.Type != DegreeOfFreedomType.XRotation)
        {
            throw new Exception();
        }

        DegreeOfFreedom = degreeOfFreedom;
        Force = force;
        EccentricityFromShearCenter = eccentricityFromShearCenter;
    }

    public double Force { get; }
    public double EccentricityFromShearCenter { get; }
    public DegreeOfFreedom DegreeOfFreedom { get; }
}

/*
 * Builds a geometric stiffness term for a point load: a 1×1 matrix holding the eccentricity times
 * the force, attached to the single degree of freedom given.
 */
using MathNet.Numerics.LinearAlgebra;

namespace MelsaBex.Library.FEA.StiffnessMatrices.GeometricStiffnessMatrices.LoadGeometricStiffnessMatrices
{
    internal class NodalLoadGeometricStiffnessMatrixBuilder
    {
        internal NodalLoadGeometricStiffnessMatrixBuilder(double eccentricityInLoadDirection, double force, DegreeOfFreedom degreeOfFreedom)
        {
            EccentricityInLoadDirection = eccentricityInLoadDirection;
            Force = force;
            // Only the degree of freedom is null-checked; the eccentricity and the force accept
            // any value, including zero and negatives.
            DegreeOfFreedom = degreeOfFreedom ?? throw new ArgumentNullException(nameof(degreeOfFreedom));
        }

        internal double EccentricityInLoadDirection { get; }
        internal double Force { get; }
        internal DegreeOfFreedom DegreeOfFreedom { get; }

        internal FEAMatrix GetGeometricStiffnessMatrix()
        {
            // Example: an eccentricity of 0.1 and a force of -50 give -5.
            double value = EccentricityInLoadDirection * Force;
            DegreeOfFreedom[] degreesOfFreedom = new DegreeOfFreedom[] { DegreeOfFreedom };
            // The single degree of freedom is wrapped in a collection so the 1×1 matrix can be
            // labelled like any other FEAMatrix.
            DegreeOfFreedomCollection degreesOfFreedomCollection = new DegreeOfFreedomCollection(degreesOfFreedom.ToList());
            Matrix<double> matrix = Matrix<double>.Build.Dense(1, 1, value);
            return new FEAMatrix(matrix, degreesOfFreedomCollection);
        }
    }
}

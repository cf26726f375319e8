/*
 * Holds six stiffness-weighted section constants and converts them to and from a symmetric 3x3
 * matrix. yB and zB are the stiffness-weighted centroid offsets, ESz / EA and ESy / EA, and they
 * feed the A matrix.
 */
using MathNet.Numerics.LinearAlgebra;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models;

internal class SectionalConstants
{
    internal SectionalConstants(Matrix<double> stifnessMatrix)
    {
        //    | EA  ESy ESz |
        //[K]=| ESy EIy EIyz|
        //    | ESz EIyz EIz|

        EA = stifnessMatrix[0, 0];
        ESy = stifnessMatrix[0, 1];
        // The terms that couple to the third row and column are stored with their sign flipped.
        // GetConstitutiveMatrix flips them back, so a round trip returns the original matrix.
        ESz = -stifnessMatrix[0, 2];
        EIy = stifnessMatrix[1, 1];
        EIz = stifnessMatrix[2, 2];
        EIyz = -stifnessMatrix[1, 2];
    }

    internal SectionalConstants(double eA, double eSy, double eSz, double eIy, double eIz, double eIyz)
    {
        EA = eA;
        ESy = eSy;
        ESz = eSz;
        EIy = eIy;
        EIz = eIz;
        EIyz = eIyz;
    }

    #region parameters P
    internal double EA { get; }
    internal double ESy { get; }
    internal double ESz { get; }
    internal double EIy { get; }
    internal double EIz { get; }
    internal double EIyz { get; }

    #endregion

    #region derived parameters

    internal double yB
    {
        get
        {
            return ESz / EA;
        }
    }
    internal double zB
    {
        get
        {
            // For example, EA = 10 and ESy = 2 give zB = 0.2.
            return ESy / EA;
        }
    }
    #endregion

    #region matrixes M and A
    internal Matrix<double> GetConstitutiveMatrix()
    {
        //    | EA  ESy ESz |
        //[K]=| ESy EIy EIyz|
        //    | ESz EIyz EIz|
        return Matrix<double>.Build.DenseOfArray(new double[,]
        {
            {EA, ESy, -ESz},
            {ESy, EIy, -EIyz},
            {-ESz, -EIyz, EIz},
        });
    }

    /// <summary>
    /// The matrix is upper triangular with ones on the diagonal, so its determinant is 1. Only the
    /// first row depends on the centroid offsets.
    /// </summary>
    internal Matrix<double> GetAMatrix()
    {
        return Matrix<double>.Build.DenseOfArray(new double[,]
        {
            {1, -zB, yB},
            {0, 1, 0},
            {0, 0, 1}
        });
    }
    #endregion

    internal void WriteToDebug()
    {
        var sectionConstants = $"EA = {EA.ToString("N2")} - ESy = {ESy.ToString("N2")} - ESz = {ESz.ToString("N2")} - EIy = {EIy.ToString("N2")} - EIz = {EIz.ToString("N2")} - EIyz = {EIyz.ToString("N2")}";
        System.Diagnostics.Debug.WriteLine(sectionConstants);
    }
}

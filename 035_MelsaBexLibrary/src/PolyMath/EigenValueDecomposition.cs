/*
 * Extension methods that estimate one eigenpair of a square matrix. PowerIteration starts from a
 * random unit vector. ArnoldiEigenpair and LanczosEigenpair both start from the normalized vector
 * (1, 2, ..., n) and build a small Krylov basis. They solve the small projected eigenproblem with
 * MathNet's Evd and map the chosen Ritz vector back to full size. LanczosEigenpair falls back to
 * ArnoldiEigenpair when the matrix is measurably non-symmetric, and both return the residual norm
 * of A x - λ x.
 */
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Factorization;
using MathNet.Numerics.LinearAlgebra.Single;
using System;
using System.Linq;
using Complex = System.Numerics.Complex;
using System.Reflection.Metadata;
using System.Runtime.ConstrainedExecution;

namespace MelsaBex.Library.PolyMath;

internal static class EigenValueDecomposition
{
    /// <summary>
    /// Each step multiplies the unit vector b by A, and because b has length 1, Ab·b is the
    /// Rayleigh quotient. The loop stops after maxIterations, or once two successive estimates
    /// differ by less than tolerance. In that case it returns the earlier estimate with the newly
    /// normalized vector. Because the start vector is random, repeated calls can give slightly
    /// different results.
    /// </summary>
    internal static (double eigenValue, Vector<double> eigenVector) PowerIteration(this Matrix<double> A, int maxIterations = 1000, double tolerance = 1e-10)
    {
        int n = A.RowCount;
        if (A.ColumnCount != n)
            throw new ArgumentException("Matrix must be square.");
        var b = Vector<double>.Build.Random(n).Normalize(p: 2);
        double eigenValue = 0;
        for (int iter = 0; iter < maxIterations; iter++)
        {
            var Ab = A * b;
            double newEigenValue = Ab.DotProduct(b); // Rayleigh quotient
            b = Ab.Normalize(2);
            if (Math.Abs(newEigenValue - eigenValue) < tolerance)
            {
                break;
            }
            eigenValue = newEigenValue;
        }

        return (eigenValue, b);
    }

    internal static (double Eigenvalue, Vector<double> Eigenvector, double Residual)
    ArnoldiEigenpair(this Matrix<double> A, int m = 100)
    {
        int n = A.RowCount;
        // Example: with n = 50 and the default m = 100, at most 49 basis steps are taken.
        m = Math.Min(m, n - 1); // Ensure m doesn't exceed matrix size
        if (A.ColumnCount != n)
            throw new ArgumentException("Matrix must be square.");

        // Check for NaNs/Infs in matrix
        if (A.Enumerate().Any(x => double.IsNaN(x) || double.IsInfinity(x)))
            throw new InvalidOperationException("Matrix contains invalid entries.");

        // V holds the basis vectors as columns. H holds the upper Hessenberg projection, with one
        // more row than columns for the last step's subdiagonal entry.
        var V = Matrix<double>.Build.Dense(n, m + 1);
        var H = Matrix<double>.Build.Dense(m + 1, m);

        var v0 = Vector<double>.Build.Dense(n, i => i + 1.0).Normalize(2);
        V.SetColumn(0, v0);

        int realIter = 0;

        var w = Vector<double>.Build.Dense(n);
        var vj = Vector<double>.Build.Dense(n);
        for (int j = 0; j < m; j++)
        {
            V.Column(j, vj);
            A.Multiply(vj, w);

            // Subtracts from w, one at a time, its projection onto each earlier basis vector,
            // using the already-updated w each time. The coefficients are recorded in column j of
            // H.
            for (int i = 0; i <= j; i++)
            {
                var vi = V.Column(i);
                var h = vi.DotProduct(w);
                H[i, j] = h;
                w.Subtract(vi.Multiply(h), w);
            }
            double h_next = w.L2Norm();
            H[j + 1, j] = h_next;
            realIter++;
            // This step has already been counted in realIter, so the truncated H keeps its column
            // even when the loop stops here.
            if (h_next < 1e-16) break;
            V.SetColumn(j + 1, w / h_next);
        }

        // Uses only the leading realIter-square block of H and the first realIter columns of V,
        // matching the steps actually taken.
        var Htruncated = H.SubMatrix(0, realIter, 0, realIter);
        var Vtruncated = V.SubMatrix(0, n, 0, realIter);


        var evd = Htruncated.Evd(Symmetricity.Asymmetric);

        // Choose the positive real eigenvalue with the largest magnitude
        int eigenIndex = 0;
        double closestToZero = double.NegativeInfinity;
        for (int i = 0; i < realIter; i++)
        {
            Complex eigenValue = evd.EigenValues[i];
            // Only real eigenvalues with a positive, finite real part qualify. If none does, index 0 is
            // used anyway.
            if (eigenValue.Imaginary != 0 || eigenValue.Real <= 0 || double.IsNaN(eigenValue.Real) || double.IsInfinity(eigenValue.Real))
                continue;
            if (eigenValue.Magnitude > closestToZero)
            {
                closestToZero = eigenValue.Magnitude;
                eigenIndex = i;
            }
        }

        // The Ritz vector is V times the small matrix's eigenvector, normalized to unit length.
        var y = evd.EigenVectors.Column(eigenIndex);
        var eigenvector = Vtruncated * y;
        eigenvector = eigenvector.Normalize(2);
        var eigenvalue = evd.EigenValues[eigenIndex].Real;

        // Check residual
        var residualVector = A * eigenvector - eigenvalue * eigenvector;
        double residualNorm = residualVector.L2Norm();

        return (evd.EigenValues[eigenIndex].Real, eigenvector, residualNorm);
    }


    internal static (double Eigenvalue, Vector<double> Eigenvector, double Residual)
    LanczosEigenpair(this Matrix<double> A, int m = 80, bool symmetryGuard = true, double tolSkew = 1e-10)
    {
        int n = A.RowCount;
        if (A.ColumnCount != n) throw new ArgumentException("Matrix must be square.");
        if (n < 2) throw new ArgumentException("Matrix too small.");
        if (A.Enumerate().Any(x => double.IsNaN(x) || double.IsInfinity(x)))
            throw new InvalidOperationException("Matrix contains invalid entries.");
        m = Math.Min(m, n - 1);

        // Determine symmetry 
        if (symmetryGuard)
        {
            // Estimate skew-symmetry relative to magnitude
            double aInf = A.InfinityNorm();
            // Example: with an infinity norm of 10 and a skew part of 5e-10, the ratio is 5e-11,
            // so Lanczos proceeds. A skew part of 1e-8 gives 1e-9, which routes to
            // ArnoldiEigenpair with its own default basis size rather than this call's m.
            double skewInf = (A - A.Transpose()).InfinityNorm();
            if (aInf > 0 && (skewInf / aInf) > tolSkew)
            {
                return ArnoldiEigenpair(A);
            }
        }
        // Progressive Lanczos (numbers), storing only Lanczos vectors
        // Storage: (m+1)*n doubles + 2*(m+1) doubles
        int q = m + 1;

        var V = Matrix<double>.Build.Dense(n, q);
        var alpha = Vector<double>.Build.Dense(q);
        var beta = Vector<double>.Build.Dense(q);

        var w = Vector<double>.Build.Dense(n);
        var vj = Vector<double>.Build.Dense(n);

        // v0
        var v0 = Vector<double>.Build.Dense(n, i => 1.0 + (i)).Normalize(2);
        V.SetColumn(0, v0);
        int realSteps = 0;

        // Three-term recurrence: each new vector is orthogonalized only against the current and
        // previous basis vectors. The coefficients are stored in alpha and beta instead of a full
        // Hessenberg matrix.
        for (int j = 0; j < m; j++)
        {
            V.Column(j, vj);
            A.Multiply(vj, w);

            if (j > 0)
            {
                // w = w - beta[j] * v_{j-1}
                w.Subtract(V.Column(j - 1).Multiply(beta[j]), w);
            }

            // alpha[j] = v_j^T w
            double aj = vj.DotProduct(w);
            alpha[j] = aj;

            // w = w - alpha[j] * v_j
            w.Subtract(vj.Multiply(aj), w);

            // beta[j+1] = ||w||
            double bjp1 = w.L2Norm();
            beta[j + 1] = bjp1;
            realSteps = j + 1;

            // realSteps is already j + 1, so this step's alpha still enters T when the loop
            // breaks.
            if (bjp1 < 1e-14) break;   // Another early termination check

            // v_{j+1} = w / beta[j+1]
            w.Multiply(1.0 / bjp1, w);
            V.SetColumn(j + 1, w);
        }

        // Tridiagonal T (size realSteps)
        // T[j,j] = alpha[j], T[j,j+1] = T[j+1,j] = beta[j+1]
        var T = Matrix<double>.Build.Dense(realSteps, realSteps);
        for (int i = 0; i < realSteps; i++)
        {
            T[i, i] = alpha[i];
            if (i < realSteps - 1)
            {
                double off = beta[i + 1];
                T[i, i + 1] = off;
                T[i + 1, i] = off;
            }
        }

        // Solve eigen-problem of the small symmetric tridiagonal matrix
        // For symmetric tridiagonal, prefer .Evd() (MathNet will route appropriately).
        var evd = T.Evd(Symmetricity.Symmetric);

        // Eigenvalues THAT ARE REAL ONLY -> pick index with max eigenvalue
        int iMax = 0;
        // Picks the algebraically largest real eigenvalue, so a large negative eigenvalue is never
        // chosen over a small positive one.
        double maxVal = double.NegativeInfinity;
        for (int i = 0; i < realSteps; i++)
        {
            Complex eigenValue = evd.EigenValues[i];
            if (Math.Abs(eigenValue.Imaginary) > 1e-12) continue;
            var ev = eigenValue.Real;
            if (ev > maxVal)
            {
                maxVal = ev; iMax = i;
            }
        }
        double lambda = evd.EigenValues[iMax].Real;
        var yEarly = evd.EigenVectors.Column(iMax);

        // Map Ritz vector back: x = V(:,0:s-1) * y
        var X = Vector<double>.Build.Dense(n);
        // Zero coefficients are skipped since they add nothing to the sum.
        for (int j = 0; j < realSteps; j++)
        {
            double coeff = yEarly[j];
            if (coeff == 0) continue;
            X.Add(V.Column(j).Multiply(coeff), X);
        }

        // Normalize (safety)
        X = X.Normalize(2);

        // Residual ||A x - lambda x||
        var resVec = A * X - lambda * X;
        double residual = resVec.L2Norm();

        return (lambda, X, residual);
    }
}

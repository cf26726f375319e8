/*
 * Integrates a matrix-valued function over an interval one entry at a time with Math.NET's
 * Gauss–Legendre rule. Integrate builds a one-use instance; Solve first integrates entry (0,0) to
 * learn the matrix shape, then builds a dense matrix whose every entry is its own scalar
 * quadrature. All entries sample the same points, so a per-instance cache keyed by the sample
 * point keeps the function to one call per distinct point rather than one per entry per point.
 */
using MathNet.Numerics.Integration;
using MathNet.Numerics.LinearAlgebra;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelsaBex.Library.PolyMath
{
    internal class GaussIntegration
    {
        /// <summary>
        /// Keyed by the exact abscissa; an identical double on a later entry's pass returns the
        /// stored matrix instead of calling Function again.
        /// </summary>
        private readonly Dictionary<double,Matrix<double>> _functionResults = new Dictionary<double, Matrix<double>>();

        internal static Matrix<double> Integrate(Func<double, Matrix<double>> function, double Intervalbegin, double Intervalend, int gaussNumber)
        {
            GaussIntegration calculator = new GaussIntegration(function, Intervalbegin, Intervalend, gaussNumber);
            return calculator.Solve();
        }

        private GaussIntegration(Func<double, Matrix<double>> function, double Intervalbegin, double Intervalend, int order)
        {
            Function = function;
            IntervalBegin = Intervalbegin;
            IntervalEnd = Intervalend;
            Order = order;
        }

        private Func<double, Matrix<double>> Function { get; }
        private double IntervalBegin { get; }
        private double IntervalEnd { get; }
        private int Order { get; }

        private Matrix<double> Solve()
        {
            (int rowCount, int collumnCount) = GetMatrixSize();
            return Matrix<double>.Build.Dense(rowCount, collumnCount, GetMatrixValue);
        }

        private (int, int) GetMatrixSize()
        {
            // Integrating entry (0,0) fills the cache as a side effect, so any cached matrix gives
            // the shape; every later call must return a matrix of that same size.
            _ = GetMatrixValue(0, 0);
            Matrix<double> dummyMatrix = _functionResults.First().Value;
            return (dummyMatrix.RowCount, dummyMatrix.ColumnCount);
        }

        private double GetMatrixValue(int row, int column)
        {
            // Row and column are captured by the lambda, and each sample goes through the cache.
            return MathNet.Numerics.Integration.GaussLegendreRule.Integrate(value => FunctionToIntegrate(value)[row, column], IntervalBegin, IntervalEnd, Order);
        }

        private Matrix<double> FunctionToIntegrate(double value)
        {
            if (!_functionResults.TryGetValue(value, out Matrix<double> matrix))
            {
                matrix = Function(value);
                _functionResults.Add(value, matrix);
            }
            return matrix;
        }
    }
}

using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.FEA.ShapeFunctions;
using MelsaBex.Library.PolyMath;
using System;

namespace MelsaBex.Library.FEA.MassMatrices
{
    /// <summary>
    /// Builder for the local mass matrix.
    /// </summary>
    internal class LocalMassMatrixBuilder
    {

        /// <summary>
        /// This must be set through WithMass before any bending step, because those steps integrate
        /// against it.
        /// </summary>
        private Func<double, double>? _massFunction;

        /// <summary>
        /// Start a new build process.
        /// </summary>
        /// <returns></returns>
        internal static LocalMassMatrixBuilder NewBuilder()
        {
            return new LocalMassMatrixBuilder();
        }

        /// <summary>
        /// Each bending step merges its matrix into this one, so the result holds the union of the
        /// freedoms from every step called.
        /// </summary>
        private FEAMatrix _localMassMatrix = new();

        private LocalMassMatrixBuilder() { }

        /// <summary>
        /// The mass function.
        /// </summary>
        /// <param name="massFunction"> This function takes the x coordinate as input and returns a double representing the mass.</param>
        /// <returns></returns>
        internal LocalMassMatrixBuilder WithMass(Func<double, double> massFunction)
        {
            _massFunction = massFunction;
            return this;
        }

        /// <summary>
        /// Assemble the mass matrix with bending around the strong axis.
        /// </summary>
        /// <param name="strongAxisShapeFunction"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        internal LocalMassMatrixBuilder WithStrongAxisBending(ShapeFunction strongAxisShapeFunction)
        {
            // Calling this before WithMass throws, so the call order is WithMass first and then
            // the bending steps.
            if (_massFunction is null)
            {
                throw new Exception();
            }
            var strongAxisBuilder = new MassMatrixBuilder(strongAxisShapeFunction);
            // The matrix is built right away, so calling WithMass again later only affects steps
            // that come after it.
            _localMassMatrix = _localMassMatrix.CombineWith(strongAxisBuilder.GetMassMatrix(_massFunction));
            return this;
        }

        /// <summary>
        /// Assemble the mass matrix with bending around the weak axis.
        /// </summary>
        /// <param name="weakAxisShapeFunction"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        internal LocalMassMatrixBuilder WithWeakAxisBending(ShapeFunction weakAxisShapeFunction)
        {
            // Same precondition as strong-axis bending: the mass function has to be set first.
            if (_massFunction is null)
            {
                throw new Exception();
            }
            MassMatrixBuilder weakAxisBuilder = new(weakAxisShapeFunction);
            _localMassMatrix = _localMassMatrix.CombineWith(weakAxisBuilder.GetMassMatrix(_massFunction));
            return this;
        }

        /// <summary>
        /// Finish the mass matrix.
        /// </summary>
        /// <returns></returns>
        internal FEAMatrix Build()
        {
            // If no bending step ran, this returns the empty matrix created at construction.
            return _localMassMatrix;
        }
    }
}

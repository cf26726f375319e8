/*
 * Assembles an element's local geometric stiffness matrix from separate contributions through a
 * fluent builder. A caller gets an instance from NewBuilder and stores shape functions and
 * sectional-force functions with WithShapeFunctions and WithSectionalForces. It then calls any of
 * the term methods, each of which checks the fields it needs, runs the matching specialised
 * builder and combines the result into the accumulated matrix. Build hands back what has been
 * accumulated. Term methods read the stored fields when called, so both setters must come first,
 * and later changes to them do not alter terms already combined.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.FEA.ShapeFunctions;
using MelsaBex.Library.Models.Loads;
using System;

namespace MelsaBex.Library.FEA.StiffnessMatrices.GeometricStiffnessMatrices
{
    internal class LocalGeometricStiffnessMatrixBuilder
    {
        /// <summary>
        /// Any of these may stay null; each term method checks only the ones it uses. An element
        /// without torsion can therefore still get its bending terms.
        /// </summary>
        private ShapeFunction? _strongAxisBendingShapeFunction;
        private ShapeFunction? _weakAxisBendingShapeFunction;
        private ShapeFunction? _strongAxisRotationShapeFunction;
        private ShapeFunction? _weakAxisRotationShapeFunction;
        private ShapeFunction? _torsionShapeFunction;
        private Func<double, double>? _normalForce;
        private Func<double, double>? _strongAxisbendingMoment;
        private Func<double, double>? _strongAxisShearForce;
        private Func<double, double>? _weakAxisbendingMoment;
        private Func<double, double>? _weakAxisShearForce;

        internal static LocalGeometricStiffnessMatrixBuilder NewBuilder()
        {
            return new();
        }

        /// <summary>
        /// Starts as a default FEAMatrix, and every term method replaces it with the result of
        /// CombineWith. Build without any term call returns this default matrix.
        /// </summary>
        private FEAMatrix _localGeometricStiffnessMatrix = new();

        /// <summary>
        /// Private, so instances come only from NewBuilder.
        /// </summary>
        private LocalGeometricStiffnessMatrixBuilder() { }

        internal LocalGeometricStiffnessMatrixBuilder WithShapeFunctions(ShapeFunction? strongAxisBendingShapeFunction,
                                                                         ShapeFunction? weakAxisBendingShapeFunction,
                                                                         ShapeFunction? strongAxisRotationShapeFunction,
                                                                         ShapeFunction? weakAxisRotationShapeFunction,
                                                                         ShapeFunction? torsionShapeFunction)
        {
            _strongAxisBendingShapeFunction = strongAxisBendingShapeFunction;
            _weakAxisBendingShapeFunction = weakAxisBendingShapeFunction;
            _torsionShapeFunction = torsionShapeFunction;
            _strongAxisRotationShapeFunction = strongAxisRotationShapeFunction;
            _weakAxisRotationShapeFunction = weakAxisRotationShapeFunction;

            return this;
        }

        internal LocalGeometricStiffnessMatrixBuilder WithSectionalForces(Func<double, double>? normalForce,
                                                                          Func<double, double>? strongAxisbendingMoment,
                                                                          Func<double, double>? strongAxisShearForce,
                                                                          Func<double, double>? weakAxisbendingMoment,
                                                                          Func<double, double>? weakAxisShearForce)
        {
            _normalForce = normalForce;
            _strongAxisbendingMoment = strongAxisbendingMoment;
            _strongAxisShearForce = strongAxisShearForce;
            _weakAxisbendingMoment = weakAxisbendingMoment;
            _weakAxisShearForce = weakAxisShearForce;

            return this;
        }

        /// <summary>
        /// Combines the normal force with the strong-axis bending shape function, throwing a plain
        /// Exception if either is missing. Calling it twice combines the same contribution twice.
        /// </summary>
        internal LocalGeometricStiffnessMatrixBuilder WithStrongAxisBending()
        {
            if (_strongAxisBendingShapeFunction is null) throw new Exception();
            if (_normalForce is null) throw new Exception();

            var builder = new BendingGeometricStiffnessMatrixBuilder(_strongAxisBendingShapeFunction);

            _localGeometricStiffnessMatrix = _localGeometricStiffnessMatrix.CombineWith(builder.GetGeometricStiffnessMatrix(_normalForce));

            return this;
        }

        /// <summary>
        /// The weak-axis counterpart of WithStrongAxisBending, using the same normal force.
        /// </summary>
        internal LocalGeometricStiffnessMatrixBuilder WithWeakAxisBending()
        {
            if (_weakAxisBendingShapeFunction is null) throw new Exception($"'{_weakAxisBendingShapeFunction}' is not set");
            if (_normalForce is null) throw new Exception();

            var builder = new BendingGeometricStiffnessMatrixBuilder(_weakAxisBendingShapeFunction);

            _localGeometricStiffnessMatrix = _localGeometricStiffnessMatrix.CombineWith(builder.GetGeometricStiffnessMatrix(_normalForce));

            return this;
        }

        /// <summary>
        /// Pairs the weak-axis bending and rotation shape functions with the strong-axis bending
        /// moment and shear force, the normal force and the given shear-centre offset. The
        /// weak-axis rotation shape function is not checked; when it is null, the slope comes from
        /// the bending derivative.
        /// </summary>
        internal LocalGeometricStiffnessMatrixBuilder WithWeakAxisLateralTorsional(double shearCenterOffset)
        {
            if (_weakAxisBendingShapeFunction is null) throw new Exception();
            if (_torsionShapeFunction is null) throw new Exception();

            if (_strongAxisbendingMoment is null) throw new Exception();
            if (_strongAxisShearForce is null) throw new Exception();
            if (_normalForce is null) throw new Exception();

            var builder = new LateralTorsionalStiffnessGeometricMatrixBuilder(_weakAxisBendingShapeFunction,
                                                                              _weakAxisRotationShapeFunction,
                                                                              _torsionShapeFunction,
                                                                              shearCenterOffset);
            _localGeometricStiffnessMatrix = _localGeometricStiffnessMatrix.CombineWith(builder.GetGeometricStiffnessMatrix(_strongAxisbendingMoment, _strongAxisShearForce, _normalForce));

            return this;
        }

        /// <summary>
        /// Mirrors WithWeakAxisLateralTorsional: the strong-axis shape functions are paired with
        /// the weak-axis moment and shear force.
        /// </summary>
        internal LocalGeometricStiffnessMatrixBuilder WithStrongAxisLateralTorsional(double shearCenterOffset)
        {
            if (_strongAxisBendingShapeFunction is null) throw new Exception();
            if (_torsionShapeFunction is null) throw new Exception();

            if (_weakAxisbendingMoment is null) throw new Exception();
            if (_weakAxisShearForce is null) throw new Exception();
            if (_normalForce is null) throw new Exception();

            var builder = new LateralTorsionalStiffnessGeometricMatrixBuilder(_strongAxisBendingShapeFunction,
                                                                              _strongAxisRotationShapeFunction,
                                                                              _torsionShapeFunction,
                                                                              shearCenterOffset);
            _localGeometricStiffnessMatrix = _localGeometricStiffnessMatrix.CombineWith(builder.GetGeometricStiffnessMatrix(_weakAxisbendingMoment, _weakAxisShearForce, _normalForce));

            return this;
        }

        /// <summary>
        /// Needs the torsion shape function, the normal force and both bending moments. The three
        /// section values pass to the torsional builder without checks here.
        /// </summary>
        internal LocalGeometricStiffnessMatrixBuilder WithTorsion(double polarRadiusOfGyration,
                                                                  double strongAxisWagnerCoefficient,
                                                                  double weakAxisWagnerCoefficient)
        {
            if (_torsionShapeFunction is null) throw new Exception();
            if (_normalForce is null) throw new Exception();
            if (_strongAxisbendingMoment is null) throw new Exception();
            if (_weakAxisbendingMoment is null) throw new Exception();

            var builder = new TorsionalGeometricStiffnessMatrixBuilder(_torsionShapeFunction,
                                                                       polarRadiusOfGyration,
                                                                       strongAxisWagnerCoefficient,
                                                                       weakAxisWagnerCoefficient);

            _localGeometricStiffnessMatrix = _localGeometricStiffnessMatrix.CombineWith(builder.GetGeometricStiffnessMatrix(_normalForce, _strongAxisbendingMoment, _weakAxisbendingMoment));

            return this;
        }

        /// <summary>
        /// This is skipped when no torsion function or no destabilizing load is set.
        /// </summary>
        internal LocalGeometricStiffnessMatrixBuilder WithElementLoad(IDestabilizingLoad? destabilizingLoad)
        {
            if (_torsionShapeFunction is null || destabilizingLoad is null) return this;

            // The load supplies its own matrix. No shape function or sectional force from this
            // builder is passed to it; the torsion shape function only decides whether the load is
            // combined.
            _localGeometricStiffnessMatrix = _localGeometricStiffnessMatrix.CombineWith(destabilizingLoad.GetGeometricStiffnessMatrix());

            return this;
        }

        internal FEAMatrix Build()
        {
            return _localGeometricStiffnessMatrix;
        }
    }
}

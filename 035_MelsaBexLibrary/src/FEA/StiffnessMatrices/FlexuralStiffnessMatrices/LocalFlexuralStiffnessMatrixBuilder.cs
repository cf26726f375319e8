/*
 * Fluent builder that assembles an element's local stiffness matrix from independent effects. The
 * effects are strong- and weak-axis bending with or without shear, elongation, torsion, and
 * warping torsion. It starts from an empty FEAMatrix. Each With call constructs the matching
 * effect builder, integrates its matrix, and merges it into the running result through
 * CombineWith. Every With method returns the same builder so calls can be chained, and Build hands
 * back whatever has been merged so far. Each effect's matrix is labelled with the degrees of
 * freedom of the shape function passed for that effect.
 */
using MelsaBex.Library.PolyMath;
using ShapeFunction = MelsaBex.Library.FEA.ShapeFunctions.ShapeFunction;

namespace MelsaBex.Library.FEA.StiffnessMatrices.FlexuralStiffnessMatrices
{
    internal class LocalFlexuralStiffnessMatrixBuilder
    {
        /// <summary>
        /// The only way to obtain an instance, since the constructor is private.
        /// </summary>
        internal static LocalFlexuralStiffnessMatrixBuilder NewBuilder()
        {
            return new LocalFlexuralStiffnessMatrixBuilder();
        }

        /// <summary>
        /// Running result. It starts as an empty FEAMatrix and is replaced by the value CombineWith
        /// returns after every With call.
        /// </summary>
        private FEAMatrix _localFlexuralStiffnessMatrix = new FEAMatrix();

        private LocalFlexuralStiffnessMatrixBuilder()
        {

        }

        internal LocalFlexuralStiffnessMatrixBuilder WithStrongAxisBending(ShapeFunction strongAxisBendingShapeFunction, double youngsModulus, double strongAxisMomentOfInertia)
        {
            BendingFlexuralStiffnessMatrixBuilder builder = new BendingFlexuralStiffnessMatrixBuilder(strongAxisBendingShapeFunction,
                                                                                                      youngsModulus,
                                                                                                      strongAxisMomentOfInertia);

            _localFlexuralStiffnessMatrix = _localFlexuralStiffnessMatrix.CombineWith(builder.GetFlexuralStiffnessMatrix());
            return this;
        }



        /// <summary>
        /// Strong-axis bending with shear. The first shape function interpolates the deflection and
        /// the second the rotation. All four section and material values must be finite and
        /// positive.
        /// </summary>
        internal LocalFlexuralStiffnessMatrixBuilder WithStrongAxisBendingAndShear(ShapeFunction strongAxisBendingShapeFunction,
                                                                                   ShapeFunction strongAxisRotationShapeFunction,
                                                                                   double youngsModulus,
                                                                                   double strongAxisMomentOfInertia,
                                                                                   double shearModulus,
                                                                                   double strongAxisSherArea)
        {
            // The strong-axis shear area is passed as the shear area, so D[1,1] becomes the shear
            // modulus times this value.
            BendingAndShearFlexuralStiffnessMatrixBuilder builder = new BendingAndShearFlexuralStiffnessMatrixBuilder(strongAxisBendingShapeFunction,
                                                                                                                       strongAxisRotationShapeFunction,
                                                                                                                       youngsModulus,
                                                                                                                       strongAxisMomentOfInertia,
                                                                                                                       shearModulus,
                                                                                                                       strongAxisSherArea);

            _localFlexuralStiffnessMatrix = _localFlexuralStiffnessMatrix.CombineWith(builder.GetFlexuralStiffnessMatrix());
            return this;
        }

        /// <summary>
        /// Same computation as strong-axis bending, fed with the weak-axis shape function and
        /// moment of inertia. Nothing here distinguishes the axes except the arguments passed.
        /// </summary>
        internal LocalFlexuralStiffnessMatrixBuilder WithWeakAxisBending(ShapeFunction weakAxisBendingShapeFunction,
                                                                         double youngsModulus,
                                                                         double weakAxisMomentOfInertia)
        {
            BendingFlexuralStiffnessMatrixBuilder builder = new BendingFlexuralStiffnessMatrixBuilder(weakAxisBendingShapeFunction,
                                                                                                      youngsModulus,
                                                                                                      weakAxisMomentOfInertia);

            _localFlexuralStiffnessMatrix = _localFlexuralStiffnessMatrix.CombineWith(builder.GetFlexuralStiffnessMatrix());
            return this;
        }

        /// <summary>
        /// Weak-axis counterpart of bending with shear. The deflection and rotation shape functions
        /// are evaluated at the same points, so they must return vectors of equal length.
        /// </summary>
        internal LocalFlexuralStiffnessMatrixBuilder WithWeakAxisBendingAndShear(ShapeFunction weakAxisBendingShapeFunction,
                                                                                 ShapeFunction weakAxisRotationShapeFunction,
                                                                                 double youngsModulus,
                                                                                 double weakAxisMomentOfInertia,
                                                                                 double shearModulus,
                                                                                 double weakAxisSherArea)
        {
            BendingAndShearFlexuralStiffnessMatrixBuilder builder = new BendingAndShearFlexuralStiffnessMatrixBuilder(weakAxisBendingShapeFunction,
                                                                                                                       weakAxisRotationShapeFunction,
                                                                                                                       youngsModulus,
                                                                                                                       weakAxisMomentOfInertia,
                                                                                                                       shearModulus,
                                                                                                                       weakAxisSherArea);

            _localFlexuralStiffnessMatrix = _localFlexuralStiffnessMatrix.CombineWith(builder.GetFlexuralStiffnessMatrix());
            return this;
        }

        /// <summary>
        /// Axial contribution with D = E·A and B = N'(x). Area and modulus must be finite and
        /// positive.
        /// </summary>
        internal LocalFlexuralStiffnessMatrixBuilder WithElongation(ShapeFunction elongationShapeFunction,
                                                                    double youngsModulus,
                                                                    double area)
        {
            ElongationFlexuralStiffnessMatrixBuilder builder = new ElongationFlexuralStiffnessMatrixBuilder(elongationShapeFunction,
                                                                                                            youngsModulus,
                                                                                                            area);
            _localFlexuralStiffnessMatrix = _localFlexuralStiffnessMatrix.CombineWith(builder.GetFlexuralStiffnessMatrix());
            return this;
        }

        /// <summary>
        /// Warping torsion integrates G·J against N'(x) and E times the warping constant against
        /// N''(x), so the torsion shape function needs second derivatives. The argument order here
        /// matches the warping builder's constructor.
        /// </summary>
        internal LocalFlexuralStiffnessMatrixBuilder WithWarpingTorsion(ShapeFunction torsionShapeFunction,
                                                                        double shearModulus,
                                                                        double torsionalConstant,
                                                                        double youngsModulus,
                                                                        double warpingConstant)
        {
            WarpingTorsionFlexuralStiffnessMatrixBuilder builder = new WarpingTorsionFlexuralStiffnessMatrixBuilder(torsionShapeFunction,
                                                                                                                     shearModulus,
                                                                                                                     torsionalConstant,
                                                                                                                     youngsModulus,
                                                                                                                     warpingConstant);
            _localFlexuralStiffnessMatrix = _localFlexuralStiffnessMatrix.CombineWith(builder.GetFlexuralStiffnessMatrix());
            return this;
        }

        /// <summary>
        /// Pure torsion with D = G·J and B = N'(x). The torsion builder's constructor takes the
        /// torsional constant before the shear modulus, so the call passes them in that order.
        /// </summary>
        internal LocalFlexuralStiffnessMatrixBuilder WithTorsion(ShapeFunction torsionShapeFunction,
                                                                 double shearModulus,
                                                                 double torsionalConstant)
        {
            TorsionalFlexuralStiffnessMatrixBuilder builder = new TorsionalFlexuralStiffnessMatrixBuilder(torsionShapeFunction,
                                                                                                          torsionalConstant,
                                                                                                          shearModulus);
            _localFlexuralStiffnessMatrix = _localFlexuralStiffnessMatrix.CombineWith(builder.GetFlexuralStiffnessMatrix());
            return this;
        }


        /// <summary>
        /// Returns the field as it stands; if no With call was made, this is the FEAMatrix created
        /// by the field initializer.
        /// </summary>
        internal FEAMatrix Build()
        {
            return _localFlexuralStiffnessMatrix;
        }
    }
}

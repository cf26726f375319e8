/*
 * Specializes Element for tapered members by overriding how the local flexural and geometric
 * stiffness matrices are assembled. Both methods set up a builder term by term and add only the
 * terms whose shape functions are non-null before calling Build. The flexural matrix chooses
 * either coupled biaxial bending or separate per-axis bending. It then adds elongation and
 * torsion, plus tapering and coupling terms for tapered sections. The geometric matrix combines
 * the sectional force functions, lateral-torsional couplings, torsion with position-dependent
 * properties for tapered sections, and the destabilizing element loads.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA;
using MelsaBex.Library.Models.CrossSections;
using MelsaBex.Library.Models.Loads;

namespace MelsaBex.Library.Models
{
    public class TaperedElement : Element
    {
        /// <summary>
        /// The constructor takes only a TaperedThinWalledCrossSection, yet the overrides still test
        /// the section's runtime type before using tapered properties.
        /// </summary>
        internal TaperedElement(Node startNode, Node endNode, TaperedThinWalledCrossSection crossSection, Material material, DegreeOfFreedomCollectionBuilder degreeOfFreedomCollectionBuilder, DegreeOfFreedomCollection localDegreesOfFreedom, Eccentricity startEccentricity, Eccentricity endEccentricity, double rotation, bool ignoreShearDeformaiton) : base(startNode, endNode, crossSection, material, degreeOfFreedomCollectionBuilder, localDegreesOfFreedom, startEccentricity, endEccentricity, rotation, ignoreShearDeformaiton)
        {

        }

        private protected override FEAMatrix GetLocalFlexuralStiffnessMatrix()
        {
            // The bending-centre offsets are set first, before any stiffness term is added.
            var builder = FEA.StiffnessMatrices.FlexuralStiffnessMatrices.LocalFlexuralStiffnessMatrixBuilder.NewBuilder()
                .WithBendingCenterOfset(CrossSection.StrongAxisBendingCenterOffset, CrossSection.WeakAxisBendingCenterOffset);

            // Coupled biaxial bending is used only when both deflection functions exist and the
            // centrifugal moment of inertia is at least 1E-16 in magnitude. Below that it counts
            // as zero, and each axis is handled on its own.
            if (StrongAxisDeflectionShapeFunction != null && WeakAxisDeflectionShapeFunction != null && Math.Abs(CrossSection.CentrifugalMomentOfInertia) >= 1E-16)
            {
                // The coupled case cannot be combined with shear rotation shape functions, so
                // their presence throws.
                if (StrongAxisRotationShapeFunction != null || WeakAxisRotationShapeFunction != null)
                    throw new NotImplementedException("Shear deformation is not included or biaxial bending with centrifugal moment of intertia diffrent from 0");

                builder.WithBiaxialBending(StrongAxisDeflectionShapeFunction, WeakAxisDeflectionShapeFunction, Material.YoungsModulus,
                    CrossSection.StrongAxisMomentOfInertia, CrossSection.WeakAxisMomentOfInertia, CrossSection.CentrifugalMomentOfInertia);
            }
            else
            {
                if (StrongAxisDeflectionShapeFunction != null && StrongAxisRotationShapeFunction != null)
                    builder.WithStrongAxisBendingAndShear(StrongAxisDeflectionShapeFunction, StrongAxisRotationShapeFunction, Material.YoungsModulus,
                        CrossSection.StrongAxisMomentOfInertia, Material.ShearModulus, CrossSection.StrongAxisShearArea);
                else if (StrongAxisDeflectionShapeFunction != null)
                    builder.WithStrongAxisBending(StrongAxisDeflectionShapeFunction, Material.YoungsModulus, CrossSection.StrongAxisMomentOfInertia);

                if (WeakAxisDeflectionShapeFunction != null && WeakAxisRotationShapeFunction != null)
                    builder.WithWeakAxisBendingAndShear(WeakAxisDeflectionShapeFunction, WeakAxisRotationShapeFunction, Material.YoungsModulus,
                        CrossSection.WeakAxisMomentOfInertia, Material.ShearModulus, CrossSection.WeakAxisShearArea);
                else if (WeakAxisDeflectionShapeFunction != null)
                    builder.WithWeakAxisBending(WeakAxisDeflectionShapeFunction, Material.YoungsModulus, CrossSection.WeakAxisMomentOfInertia);
            }

            if (ElongationShapeFunction != null)
                builder.WithElongation(ElongationShapeFunction, Material.YoungsModulus, CrossSection.Area);

            // A ThinWalledCrossSection gets torsion with warping, using its warping constant. Any
            // other section gets plain torsion from the torsional constant and the shear modulus.
            if (TwistShapeFunction != null && CrossSection is Models.CrossSections.ThinWalledCrossSection thinwallCS)
                builder.WithWarpingTorsion(TwistShapeFunction, Material.ShearModulus, CrossSection.TorsionalConstant, Material.YoungsModulus, thinwallCS.WarpingConstant);
            else if (TwistShapeFunction != null)
                builder.WithTorsion(TwistShapeFunction, CrossSection.TorsionalConstant, Material.ShearModulus);

            // Each tapering term is skipped when its inertia magnitude is at most 1E-18. The two
            // inertias passed as functions are tested only at argument 0.5 and then handed over
            // whole.
            if (CrossSection is Models.CrossSections.TaperedThinWalledCrossSection taperedCS)
            {
                if (TwistShapeFunction != null && Math.Abs(taperedCS.TaperingsInertia) > 1E-18)
                    builder.WithTapering(TwistShapeFunction, Material.YoungsModulus, taperedCS.TaperingsInertia);

                if (TwistShapeFunction != null && Math.Abs(taperedCS.TaperingInducedWarpingInertia(0.5)) > 1E-18)
                    builder.WithWarpingTaperingCoupling(TwistShapeFunction, Material.YoungsModulus, taperedCS.TaperingInducedWarpingInertia);

                // The bending couplings also need the weak-axis deflection function, because they
                // link weak-axis deflection with twist.
                if (TwistShapeFunction != null && WeakAxisDeflectionShapeFunction != null && Math.Abs(taperedCS.TaperingInducedBendingInertia) > 1E-18)
                    builder.WithTaperingBendingCoupling(WeakAxisDeflectionShapeFunction, TwistShapeFunction, Material.YoungsModulus,
                        taperedCS.TaperingInducedBendingInertia);

                if (TwistShapeFunction != null && WeakAxisDeflectionShapeFunction != null && Math.Abs(taperedCS.WarpingInducedBendingInertia(0.5)) > 1E-18)
                    builder.WithWarpingBendingCoupling(WeakAxisDeflectionShapeFunction, TwistShapeFunction, Material.YoungsModulus,
                        taperedCS.WarpingInducedBendingInertia);
            }

            FEAMatrix localStiffnessMatrix = builder.Build();

            return localStiffnessMatrix;
        }

        private protected override FEAMatrix GetLocalGeometricStiffnessMatrix(Func<double, double> normalForce, Func<double, double> strongAxisBendingMoment, Func<double, double> strongAxisShearForce, Func<double, double> weakAxisBendingMoment, Func<double, double> weakAxisShearForce, IEnumerable<IElementDestabilizingLoad> elementLoads)
        {
            // The shape functions are passed even when null; each term below is requested only
            // when the functions it uses exist.
            var builder = FEA.StiffnessMatrices.GeometricStiffnessMatrices.LocalGeometricStiffnessMatrixBuilder.NewBuilder()
                .WithShapeFunctions(StrongAxisDeflectionShapeFunction, WeakAxisDeflectionShapeFunction, StrongAxisRotationShapeFunction, WeakAxisRotationShapeFunction, TwistShapeFunction)
                .WithSectionalForces(normalForce, strongAxisBendingMoment, strongAxisShearForce, weakAxisBendingMoment, weakAxisShearForce);

            if (StrongAxisDeflectionShapeFunction != null)
                builder.WithStrongAxisBending();

            if (WeakAxisDeflectionShapeFunction != null)
                builder.WithWeakAxisBending();

            // The else binds to the inner type test. A tapered section supplies its strong-axis
            // shear centre as a function, any other section supplies a constant offset, and
            // neither branch runs without both twist and weak-axis deflection.
            if (TwistShapeFunction != null && WeakAxisDeflectionShapeFunction != null)
                if (CrossSection is TaperedThinWalledCrossSection taperedCrossSection)
                    builder.WithWeakAxisLateralTorsional(taperedCrossSection.StrongAxisShearCenterFunction);
                else
                    builder.WithWeakAxisLateralTorsional(CrossSection.StrongAxisShearCenterOffset);

            // The strong-axis coupling always uses the constant weak-axis shear centre offset,
            // even for tapered sections.
            if (TwistShapeFunction != null && StrongAxisDeflectionShapeFunction != null)
                builder.WithStrongAxisLateralTorsional(CrossSection.WeakAxisShearCenterOffset);

            // Tapered sections supply the polar radius of gyration and Wagner coefficients as
            // functions; other sections use the constant values.
            if (TwistShapeFunction != null && CrossSection is TaperedThinWalledCrossSection tapCrossSection)
                builder.WithTorsion(tapCrossSection.PolarRadiusOfGyrationFunction, tapCrossSection.StrongAxisWagnerCoefficientFunction, tapCrossSection.WeakAxisWagnerCoefficientFunction);
            else if (TwistShapeFunction != null)
                builder.WithTorsion(CrossSection.PolarRadiusOfGyration, CrossSection.StrongAxisWagnerCoefficient, CrossSection.WeakAxisWagnerCoefficient);

            // Only distributed and point destabilizing loads are accepted. Any other load type
            // throws, and then no matrix is returned.
            foreach (var load in elementLoads)
            {
                switch (load)
                {
                    case DistributedDestabilizingElementLoad distributedLoad: builder.WithElementLoad(distributedLoad); break;
                    case DestabilizingElementPointLoad pointLoad: builder.WithElementLoad(pointLoad); break;
                    default: throw new Exception("Type is not supported");
                }
            }
            return builder.Build();
        }
    }
}

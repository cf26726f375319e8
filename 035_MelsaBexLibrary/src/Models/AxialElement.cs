/*
 * Models a two-node axial member, either tension-only or compression-only, and builds its
 * stiffness matrices. The constructor uses the local deflection degrees of freedom to derive a
 * separate deflection transformation matrix and two linear shape functions, which later calls
 * reuse. Flexural and geometric stiffness are built in local coordinates, scaled by 1e-12 and
 * transformed to global coordinates. The deflection degrees of freedom get a 1e-12 diagonal of
 * their own. IsElementActive decides from an axial force whether the member takes part, allowing a
 * 0.001 tolerance band.
 */
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA.ShapeFunctions;
using MelsaBex.Library.FEA.StiffnessMatrices.FlexuralStiffnessMatrices;
using MelsaBex.Library.FEA.StiffnessMatrices.GeometricStiffnessMatrices;
using MelsaBex.Library.Models.CrossSections;
using MelsaBex.Library.Models.Loads;
using System;
using System.Collections.Generic;
using System.Linq;
using MelsaBex.Library.FEA;
using MelsaBex.Library.FEA.TransformationMatrices;
using MathNet.Numerics.LinearAlgebra;

namespace MelsaBex.Library.Models;
/// <summary>
/// Extends Element with a member type and its own deflection degrees of freedom, which have a
/// transformation matrix and shape functions of their own.
/// </summary>
public class AxialElement : Element
{
    /// <summary>
    /// The scale factor shared by every reduced matrix here: local flexural and geometric stiffness
    /// are multiplied by it, and the ghost stiffness is an identity multiplied by it.
    /// </summary>
    private double epsilon = 1e-12;


    internal AxialElement(
        Node startNode,
            Node endNode,
            CrossSection crossSection,
            Material material,
            DegreeOfFreedomCollectionBuilder degreeOfFreedomCollectionBuilder,
            DegreeOfFreedomCollection localDegreesOfFreedom,
            Eccentricity startEccentricity,
            Eccentricity endEccentricity,
            double rotation,
            AxialMemberType axialMemberType,
            DegreeOfFreedomCollection localDeflectionDegreesOfFreedom)
        : base(
            startNode: startNode,
            endNode: endNode,
            crossSection: crossSection,
            material: material,
            degreeOfFreedomCollectionBuilder: degreeOfFreedomCollectionBuilder,
            localDegreesOfFreedom: localDegreesOfFreedom,
            startEccentricity: startEccentricity,
            endEccentricity: endEccentricity,
            rotation: rotation,
            isStructuralElement: true)
    {
        // LocalDeflectionDegreesOfFreedom must be assigned before the deflection transformation
        // and both shape functions are built, since all three read it and would otherwise see
        // null.
        AxialMemberType = axialMemberType;
        LocalDeflectionDegreesOfFreedom = localDeflectionDegreesOfFreedom;
        // The rotation combines the element's pitch and yaw with its own Rotation angle, and the
        // start and end eccentricities are passed in as translations.
        DeflectionTransformationMatrix = TransformationMatrixBuilder
            .NewBuilder()
            .AddLocalDegreesOfFreedom(LocalDeflectionDegreesOfFreedom)
            .AddDegreeOfFreedomCollectionBuilder(degreeOfFreedomCollectionBuilder)
            .AddStartNode(StartNode)
            .AddEndNode(EndNode)
            .AddRotation(GetPitch(), GetYaw(), Rotation)
            .AddStartTranslation(StartEccentricity.EccentricityInLocalXDirection, StartEccentricity.EccentricityInLocalYDirection, StartEccentricity.EccentricityInLocalZDirection)
            .AddEndTranslation(EndEccentricity.EccentricityInLocalXDirection, EndEccentricity.EccentricityInLocalYDirection, EndEccentricity.EccentricityInLocalZDirection)
            .Build();
        // Either shape function is null when a matching pair of displacement DOFs is missing.
        AxialStrongAxisDeflectionShapeFunction = GetStrongAxisDeflectionShapeFunction();
        AxialWeakAxisDeflectionShapeFunction = GetWeakAxisDeflectionShapeFunction();
    }

    public AxialMemberType AxialMemberType { get; }
    public DegreeOfFreedomCollection LocalDeflectionDegreesOfFreedom { get; }
    internal TransformationMatrix DeflectionTransformationMatrix { get; }
    internal ShapeFunction AxialStrongAxisDeflectionShapeFunction { get; }
    internal ShapeFunction AxialWeakAxisDeflectionShapeFunction { get; }

    /// <summary>
    /// Builds the full local flexural stiffness, multiplies every entry by 1e-12 and converts it
    /// with the main transformation matrix. It then combines the result with the deflection ghost
    /// stiffness. Example: a local entry of 2.0e8 becomes 2.0e-4 before transformation.
    /// </summary>
    internal FEAMatrix GetReducedFlexuralStiffnessMatrix()
    {
        var localFlexuralStiffnessMatrix = GetLocalFlexuralStiffnessMatrix();
        var reducedLocalGeometricStiffnessMatrix = new FEAMatrix(
            matrix: localFlexuralStiffnessMatrix.GetMatrix().Multiply(epsilon),
            degreeOfFreedomCollection: LocalDegreesOfFreedom);
        var globalGeometricStiffness = TransformationMatrix
            .ConvertLocalToGlobal(localMatrix: reducedLocalGeometricStiffnessMatrix);
        return globalGeometricStiffness.CombineWith(GetDeflectionGhostStiffnessMatrix());
    }

    /// <summary>
    /// Sizes an identity to the deflection DOF count and scales it, so four DOFs give a 4x4
    /// diagonal of 1e-12. It maps this with DeflectionTransformationMatrix rather than the main
    /// transformation.
    /// </summary>
    internal FEAMatrix GetDeflectionGhostStiffnessMatrix()
    {
        var numberDeflectionsDegreesOfFreedom = LocalDeflectionDegreesOfFreedom.Count;
        return DeflectionTransformationMatrix
            .ConvertLocalToGlobal(localMatrix: new FEAMatrix(matrix: Matrix<double>.Build.DiagonalIdentity(numberDeflectionsDegreesOfFreedom).Multiply(epsilon),
                degreeOfFreedomCollection: LocalDeflectionDegreesOfFreedom));
    }

    /// <summary>
    /// The internal force functions and destabilizing loads go unchanged to the local geometric
    /// stiffness builder; only its result is scaled by 1e-12.
    /// </summary>
    internal FEAMatrix GetReducedGeometricStiffnessMatrix(
       Func<double, double> normalForce,
       Func<double, double> strongAxisBendingMoment,
       Func<double, double> strongAxisShearForce,
       Func<double, double> weakAxisBendingMoment,
       Func<double, double> weakAxisShearForce,
       IEnumerable<IElementDestabilizingLoad> elementLoads)
    {
        var localeGeometricStiffnessMatrix = GetLocalGeometricStiffnessMatrix(
            normalForce: normalForce,
            strongAxisBendingMoment: strongAxisBendingMoment,
            strongAxisShearForce: strongAxisShearForce,
            weakAxisBendingMoment: weakAxisBendingMoment,
            weakAxisShearForce: weakAxisShearForce,
            elementLoads: elementLoads);
        var redeucedLocalGeometricStiffnessMatrix = new FEAMatrix(
            matrix: localeGeometricStiffnessMatrix.GetMatrix().Multiply(epsilon),
            degreeOfFreedomCollection: LocalDegreesOfFreedom);
        // This dense matrix holds only zeros, over the same local DOFs as the scaled matrix.
        var ghostStiffnessMatrix = new FEAMatrix(
            matrix: Matrix<double>.Build.Dense(rowCount: LocalDegreesOfFreedom.Count, columnCount: LocalDegreesOfFreedom.Count),
            degreeOfFreedomCollection: LocalDegreesOfFreedom);
        localeGeometricStiffnessMatrix = redeucedLocalGeometricStiffnessMatrix
            .CombineWith(ghostStiffnessMatrix);
        var globalGeometricStiffness = TransformationMatrix
            .ConvertLocalToGlobal(localMatrix: localeGeometricStiffnessMatrix);
        return globalGeometricStiffness;
    }

    /// <summary>
    /// A tension-only member stays active for forces down to -0.001, and a compression-only member
    /// for forces up to 0.001. Example: -0.0005 keeps either type active, -0.002 deactivates a
    /// tension-only member, and 0.002 deactivates a compression-only one. Any other member type
    /// throws NotImplementedException.
    /// </summary>
    internal bool IsElementActive(double axialForce)
    {
        return this.AxialMemberType switch
        {
            AxialMemberType.TensionOnly => axialForce >= -0.001,
            AxialMemberType.CompressionOnly => axialForce <= 0.001,
            _ => throw new NotImplementedException()
        };
    }

    /// <summary>
    /// Each stiffness term is added only when its shape function is non-null. Both bending terms
    /// use a squared distance of 0.0 from the bending center and share the cross-section's bending
    /// center offsets.
    /// </summary>
    private protected override FEAMatrix GetLocalFlexuralStiffnessMatrix()
    {
        var localFlexuralStiffnessMatrixBuilder = LocalFlexuralStiffnessMatrixBuilder.NewBuilder()
            .WithBendingCenterOfset(strongAxisBendingCenterOffset: CrossSection.StrongAxisBendingCenterOffset,
                weakAxisBendingCenterOffset: CrossSection.WeakAxisBendingCenterOffset);
        if (StrongAxisDeflectionShapeFunction is not null)
            localFlexuralStiffnessMatrixBuilder.WithStrongAxisBending(shapeFunction: StrongAxisDeflectionShapeFunction,
            youngsModulus: Material.YoungsModulus,
            loadedPointSquaredDistanceFromStrongAxisBendingCenter: 0.0);
        if (WeakAxisDeflectionShapeFunction is not null)
            localFlexuralStiffnessMatrixBuilder.WithWeakAxisBending(shapeFunction: WeakAxisDeflectionShapeFunction,
              youngsModulus: Material.YoungsModulus,
              loadedPointSquaredDistanceFromWeakAxisBendingCenter: 0.0);
        if (ElongationShapeFunction is not null)
            localFlexuralStiffnessMatrixBuilder.WithElongation(shapeFunction: ElongationShapeFunction,
            youngsModulus: Material.YoungsModulus,
            crossectionArea: CrossSection.Area);
        var localStiffnessMatrix = localFlexuralStiffnessMatrixBuilder.Build();
        return localStiffnessMatrix;
    }

    /// <summary>
    /// Pairs the start-node and end-node ZDisplacement DOFs into a LinearShapeFunction over the
    /// element length. Returns null if either DOF is absent.
    /// </summary>
    private ShapeFunction GetStrongAxisDeflectionShapeFunction()
    {
        var startZDeg = LocalDeflectionDegreesOfFreedom.Find(item => item.Node == StartNode && item.Type == DegreeOfFreedomType.ZDisplacement);
        var endzDeg = LocalDeflectionDegreesOfFreedom.Find(item => item.Node == EndNode && item.Type == DegreeOfFreedomType.ZDisplacement);
        if (startZDeg != null && endzDeg != null)
        {
            var shapeFunction = new LinearShapeFunction(Length, startZDeg, endzDeg);
            return shapeFunction;
        } else
        {
            return null;
        }
    }
    /// <summary>
    /// Same as the strong-axis version, but uses YDisplacement DOFs.
    /// </summary>
    private ShapeFunction GetWeakAxisDeflectionShapeFunction()
    {
        var startyDeg = LocalDeflectionDegreesOfFreedom.Find(item => item.Node == StartNode && item.Type == DegreeOfFreedomType.YDisplacement);
        var endyDeg = LocalDeflectionDegreesOfFreedom.Find(item => item.Node == EndNode && item.Type == DegreeOfFreedomType.YDisplacement);
        if (startyDeg != null && endyDeg != null)
        {
            var shapeFunction = new LinearShapeFunction(Length, startyDeg, endyDeg);
            return shapeFunction;
        }
        else
        {
            return null;
        }
    }
}

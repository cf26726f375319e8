/*
 * Models one straight beam element between two nodes and produces its flexural stiffness,
 * geometric stiffness and mass matrices in global coordinates. The constructor checks its inputs
 * and computes the length. It then builds a transformation matrix from pitch, yaw, the given
 * rotation and both end eccentricities. Last, it picks shape functions according to which local
 * degrees of freedom the collection holds. Each matrix method builds a local matrix through a
 * builder, turning on only the parts whose shape functions exist, and then converts that matrix to
 * global with the transformation matrix.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA;
using MelsaBex.Library.FEA.MassMatrices;
using MelsaBex.Library.FEA.ShapeFunctions;
using MelsaBex.Library.FEA.StiffnessMatrices.FlexuralStiffnessMatrices;
using MelsaBex.Library.FEA.StiffnessMatrices.GeometricStiffnessMatrices;
using MelsaBex.Library.FEA.TransformationMatrices;
using MelsaBex.Library.Models.CrossSections;
using MelsaBex.Library.Models.Loads;

namespace MelsaBex.Library.Models;

public class Element
{
	public Node StartNode { get; }
	public Node EndNode { get; }
	public Material Material { get; }
	public CrossSection CrossSection { get; }
	public Eccentricity StartEccentricity { get; }
	public Eccentricity EndEccentricity { get; }
	public DegreeOfFreedomCollection LocalDegreesOfFreedom { get; }
	public double Rotation { get; }
	public double Length { get; }
	public bool IgnoreShearDeformation { get; }

	/// <summary>
	/// Built once in the constructor and shared by all three matrix methods for the local-to-global
	/// conversion.
	/// </summary>
	internal TransformationMatrix TransformationMatrix { get; }
	/// <summary>
	/// Each shape function below is null when the local degrees of freedom it needs are absent. The
	/// matrix builders test for null to decide which stiffness and mass terms to include.
	/// </summary>
	internal ShapeFunction ElongationShapeFunction { get; }
	internal ShapeFunction StrongAxisDeflectionShapeFunction { get; }
	internal ShapeFunction WeakAxisDeflectionShapeFunction { get; }
	internal ShapeFunction StrongAxisRotationShapeFunction { get; }
	internal ShapeFunction WeakAxisRotationShapeFunction { get; }
	internal ShapeFunction TwistShapeFunction { get; }

	internal Element(Node startNode, Node endNode, CrossSection crossSection, Material material, DegreeOfFreedomCollectionBuilder degreeOfFreedomCollectionBuilder, DegreeOfFreedomCollection localDegreesOfFreedom, Eccentricity startEccentricity, Eccentricity endEccentricity, double rotation, bool ignoreShearDeformaiton)
	{
		StartNode = startNode ?? throw new ArgumentNullException(nameof(startNode));
		EndNode = endNode ?? throw new ArgumentNullException(nameof(endNode));
		// Compares the parameters by exact coordinate equality. Two coincident nodes would give
		// zero length, and the shear flexibility formula divides by the length squared.
		if (startNode.X == endNode.X && startNode.Y == endNode.Y && startNode.Z == endNode.Z)
		{
			throw new Exception("StartNode must be diffrent from endNode");
		}
		// Rejects NaN and any value at or beyond the double range. Positive or negative infinity
		// fails here too, since negative infinity <= double.MinValue and positive infinity >=
		// double.MaxValue.
		if (double.IsNaN(rotation) || rotation <= double.MinValue || rotation >= double.MaxValue)
		{
			throw new ArgumentException($"'{rotation}' is not a valid input for {nameof(rotation)}", nameof(rotation));
		}

		Rotation = rotation;
		CrossSection = crossSection ?? throw new ArgumentNullException(nameof(crossSection));
		Material = material ?? throw new ArgumentNullException(nameof(material));
		LocalDegreesOfFreedom = localDegreesOfFreedom ?? throw new ArgumentNullException(nameof(localDegreesOfFreedom));
		StartEccentricity = startEccentricity ?? throw new ArgumentNullException(nameof(startEccentricity));
		EndEccentricity = endEccentricity ?? throw new ArgumentNullException(nameof(endEccentricity));
		IgnoreShearDeformation = ignoreShearDeformaiton;

		// Must run after both nodes are set and before the shape functions are built, because
		// every shape function and both shear flexibilities use Length.
		Length = GetElementLength();

		// Pitch and yaw come from the node coordinates, and Rotation is added as the third angle.
		// Each eccentricity is passed as three local components, so both eccentricities must be
		// assigned before this point.
		TransformationMatrix = TransformationMatrixBuilder.NewBuilder()
			.AddLocalDegreesOfFreedom(LocalDegreesOfFreedom)
			.AddDegreeOfFreedomCollectionBuilder(degreeOfFreedomCollectionBuilder)
			.AddStartNode(StartNode)
			.AddEndNode(EndNode)
			.AddRotation(GetPitch(), GetYaw(), Rotation)
			.AddStartTranslation(StartEccentricity.EccentricityInLocalXDirection, StartEccentricity.EccentricityInLocalYDirection, StartEccentricity.EccentricityInLocalZDirection)
			.AddEndTranslation(EndEccentricity.EccentricityInLocalXDirection, EndEccentricity.EccentricityInLocalYDirection, EndEccentricity.EccentricityInLocalZDirection)
			.Build();

		// Order matters only in that Length and IgnoreShearDeformation are already set. The two
		// rotation shape functions are null whenever shear deformation is ignored.
		ElongationShapeFunction = GetElongationShapeFunction();
		StrongAxisDeflectionShapeFunction = GetStrongAxisDeformationShapeFunction();
		WeakAxisDeflectionShapeFunction = GetWeakAxisDeformationShapeFunction();
		StrongAxisRotationShapeFunction = GetStrongAxisRotationShapeFunction();
		WeakAxisRotationShapeFunction = GetWeakAxisRotationShapeFunction();
		TwistShapeFunction = GetTwistShapeFunction();
	}

	internal FEAMatrix GetFlexuralStiffnessMatrix()
	{
		FEAMatrix localFlexuralStiffnessMatrix = GetLocalFlexuralStiffnessMatrix();

		return TransformationMatrix.ConvertLocalToGlobal(localFlexuralStiffnessMatrix);
	}

	internal FEAMatrix GetGeometricStiffnessMatrix(Func<double, double> normalForce, Func<double, double> strongAxisBendingMoment, Func<double, double> strongAxisShearForce, Func<double, double> weakAxisBendingMoment, Func<double, double> weakAxisShearForce, IEnumerable<DistributedDestabilizingElementLoad> elementLoads)
	{
		// The sectional force functions are passed through unchanged to the builder, which
		// receives them as functions of a single double.
		FEAMatrix localGeometricStiffnessMatrix = GetLocalGeometricStiffnessMatrix(normalForce, strongAxisBendingMoment, strongAxisShearForce, weakAxisBendingMoment, weakAxisShearForce, elementLoads);
		// MathNet's Dense builder fills this matrix with zeros, so combining it adds no stiffness.
		// It is sized to every local degree of freedom.
		FEAMatrix localFlexuralStiffnessMatrix = new(Matrix<double>.Build.Dense(LocalDegreesOfFreedom.Count, LocalDegreesOfFreedom.Count), LocalDegreesOfFreedom);

		localGeometricStiffnessMatrix = localGeometricStiffnessMatrix.CombineWith(localFlexuralStiffnessMatrix);
		return TransformationMatrix.ConvertLocalToGlobal(localGeometricStiffnessMatrix);
	}

	internal FEAMatrix GetMassMatrix(Func<double, double> massFunction)
	{
		FEAMatrix localMassMatrix = GetLocalMassMatrix(massFunction);

		return TransformationMatrix.ConvertLocalToGlobal(localMassMatrix);
	}

	/// <summary>
	/// The Z rise is taken over the horizontal length in the XY plane, so a vertical member gets
	/// plus or minus pi/2. A zero rise returns 0.
	/// </summary>
	internal double GetPitch()
	{
		// Here x holds the rise in Z, not an X difference.
		double x = EndNode.Z - StartNode.Z;
		double dX = EndNode.X - StartNode.X;
		double dY = EndNode.Y - StartNode.Y;

		return x == 0 ? 0 : Math.Atan2(x, Math.Sqrt(dX * dX + dY * dY));
	}

	/// <summary>
	/// The angle of the Y rise over the X run, keeping the quadrant. For example, dY = 3 and dX = 3
	/// give Atan2(3, 3), which is pi/4. A vertical member, with no run in X or Y, returns 0.
	/// </summary>
	internal double GetYaw()
	{
		// Here x holds the run in Y, not an X difference.
		double x = EndNode.Y - StartNode.Y;
		double dX = EndNode.X - StartNode.X;

		return x == 0 && dX == 0 ? 0 : Math.Atan2(x, dX);
	}

	private FEAMatrix GetLocalFlexuralStiffnessMatrix()
	{
		LocalFlexuralStiffnessMatrixBuilder flexuralStiffnessMatrixBuilder = LocalFlexuralStiffnessMatrixBuilder.NewBuilder();

		// The rotation shape function exists only when shear deformation is included. So this
		// branch adds bending with shear, and the else branch adds plain bending when shear is
		// ignored. If the deflection shape function is null, no strong axis term is added at all.
		if (StrongAxisDeflectionShapeFunction != null && StrongAxisRotationShapeFunction != null)
		{
			flexuralStiffnessMatrixBuilder.WithStrongAxisBendingAndShear(StrongAxisDeflectionShapeFunction, StrongAxisRotationShapeFunction, Material.YoungsModulus, CrossSection.StrongAxisMomentOfInertia, Material.ShearModulus, CrossSection.StrongAxisShearArea);
		}
		else if (StrongAxisDeflectionShapeFunction != null)
		{
			flexuralStiffnessMatrixBuilder.WithStrongAxisBending(StrongAxisDeflectionShapeFunction, Material.YoungsModulus, CrossSection.StrongAxisMomentOfInertia);
		}

		// Follows the same rule as the strong axis, using the weak axis inertia and shear area.
		if (WeakAxisDeflectionShapeFunction != null && WeakAxisRotationShapeFunction != null)
		{
			flexuralStiffnessMatrixBuilder.WithWeakAxisBendingAndShear(WeakAxisDeflectionShapeFunction, WeakAxisRotationShapeFunction, Material.YoungsModulus, CrossSection.WeakAxisMomentOfInertia, Material.ShearModulus, CrossSection.WeakAxisShearArea);
		}
		else if (WeakAxisDeflectionShapeFunction != null)
		{
			flexuralStiffnessMatrixBuilder.WithWeakAxisBending(WeakAxisDeflectionShapeFunction, Material.YoungsModulus, CrossSection.WeakAxisMomentOfInertia);
		}

		if (ElongationShapeFunction != null)
		{
			flexuralStiffnessMatrixBuilder.WithElongation(ElongationShapeFunction, Material.YoungsModulus, CrossSection.Area);
		}

		if (TwistShapeFunction != null)
		{
			// A thin-walled section adds warping torsion using its warping constant. Any other
			// section gets torsion from the torsional constant and shear modulus alone.
			if (CrossSection is ThinWalledCrossSection thinWalledCrossSection)
			{
				flexuralStiffnessMatrixBuilder.WithWarpingTorsion(TwistShapeFunction, Material.ShearModulus, CrossSection.TorsionalConstant, Material.YoungsModulus, thinWalledCrossSection.WarpingConstant);
			}
			else
			{
				flexuralStiffnessMatrixBuilder.WithTorsion(TwistShapeFunction, CrossSection.TorsionalConstant, Material.ShearModulus);
			}
		}

		return flexuralStiffnessMatrixBuilder.Build();
	}

	private FEAMatrix GetLocalGeometricStiffnessMatrix(Func<double, double> normalForce, Func<double, double> strongAxisBendingMoment, Func<double, double> strongAxisShearForce, Func<double, double> weakAxisBendingMoment, Func<double, double> weakAxisShearForce, IEnumerable<DistributedDestabilizingElementLoad> elementLoads)
	{
		// All five shape functions are passed even when some are null. The calls that follow
		// switch on only the terms whose shape functions exist.
		LocalGeometricStiffnessMatrixBuilder builder = LocalGeometricStiffnessMatrixBuilder.NewBuilder()
			.WithShapeFunctions(StrongAxisDeflectionShapeFunction, WeakAxisDeflectionShapeFunction, StrongAxisRotationShapeFunction, WeakAxisRotationShapeFunction, TwistShapeFunction)
			.WithSectionalForces(normalForce, strongAxisBendingMoment, strongAxisShearForce, weakAxisBendingMoment, weakAxisShearForce);

		if (StrongAxisDeflectionShapeFunction != null)
		{
			builder.WithStrongAxisBending();
		}
		if (WeakAxisDeflectionShapeFunction != null)
		{
			builder.WithWeakAxisBending();
		}
		// The lateral-torsional terms need twist together with the matching deflection shape. As
		// written, the weak axis term takes the strong axis shear center offset, and the strong
		// axis term below takes the weak axis offset.
		if (TwistShapeFunction != null && WeakAxisDeflectionShapeFunction != null)
		{
			builder.WithWeakAxisLateralTorsional(CrossSection.StrongAxisShearCenterOffset);
		}
		if (TwistShapeFunction != null && StrongAxisDeflectionShapeFunction != null)
		{
			builder.WithStrongAxisLateralTorsional(CrossSection.WeakAxisShearCenterOffset);
		}
		if (TwistShapeFunction != null)
		{
			builder.WithTorsion(CrossSection.PolarRadiusOfGyration, CrossSection.StrongAxisWagnerCoefficient, CrossSection.WeakAxisWagnerCoefficient);
		}

		// Every destabilizing load is added in turn. An empty sequence adds none, while a null
		// sequence throws when foreach starts.
		foreach (var item in elementLoads)
		{
			builder.WithElementLoad(item);
		}

		return builder.Build();
	}

	private FEAMatrix GetLocalMassMatrix(Func<double, double> massFunction)
	{
		if (ElongationShapeFunction != null)
		{
			throw new NotImplementedException("Elongation mass matrix has not yet been implementet");
		}
		if (TwistShapeFunction != null)
		{
			throw new NotImplementedException("Torsion mass matrix has not yet been implementet");
		}

		// The mass matrix is built from the deflection shape functions and the supplied mass
		// function only.
		LocalMassMatrixBuilder builder = LocalMassMatrixBuilder.NewBuilder()
			.WithMass(massFunction);

		if (StrongAxisDeflectionShapeFunction != null)
		{
			builder.WithStrongAxisBending(StrongAxisDeflectionShapeFunction);
		}
		if (WeakAxisDeflectionShapeFunction != null)
		{
			builder.WithWeakAxisBending(WeakAxisDeflectionShapeFunction);
		}

		return builder.Build();
	}

	private double GetElementLength()
	{
		double dX = EndNode.X - StartNode.X;
		double dY = EndNode.Y - StartNode.Y;
		double dZ = EndNode.Z - StartNode.Z;

		// For example, dX = 3, dY = 4 and dZ = 12 give Sqrt(9 + 16 + 144) = 13.
		return Math.Sqrt(Math.Pow(dX, 2) + Math.Pow(dY, 2) + Math.Pow(dZ, 2));
	}

	private ShapeFunction GetElongationShapeFunction()
	{
		// Axial behavior links the X displacements at the two nodes through a linear shape
		// function. If either one is missing, the result is null and no elongation stiffness is
		// added.
		DegreeOfFreedom d1 = LocalDegreesOfFreedom.Find(item => item.Node == StartNode && item.Type == DegreeOfFreedomType.XDisplacement);
		DegreeOfFreedom d4 = LocalDegreesOfFreedom.Find(item => item.Node == EndNode && item.Type == DegreeOfFreedomType.XDisplacement);

		if (d1 != null && d4 != null)
		{
			return new LinearShapeFunction(Length, d1, d4);
		}

		return null;
	}

	private ShapeFunction GetStrongAxisDeformationShapeFunction()
	{
		// Strong axis bending pairs Z displacement with Y rotation at both nodes, and all four are
		// required. The weak axis below pairs Y displacement with Z rotation.
		DegreeOfFreedom d1 = LocalDegreesOfFreedom.Find(item => item.Node == StartNode && item.Type == DegreeOfFreedomType.ZDisplacement);
		DegreeOfFreedom d2 = LocalDegreesOfFreedom.Find(item => item.Node == StartNode && item.Type == DegreeOfFreedomType.YRotation);
		DegreeOfFreedom d3 = LocalDegreesOfFreedom.Find(item => item.Node == EndNode && item.Type == DegreeOfFreedomType.ZDisplacement);
		DegreeOfFreedom d4 = LocalDegreesOfFreedom.Find(item => item.Node == EndNode && item.Type == DegreeOfFreedomType.YRotation);

		if (d1 != null && d2 != null && d3 != null && d4 != null)
		{
			// When shear deformation is included, the cubic deflection shape takes the shear
			// flexibility of this axis. Otherwise it falls back to the plain cubic.
			if (!IgnoreShearDeformation)
			{
				double shearFlexibility = GetStrongAxisShearFlexibility();
				return new CubicShapeFunctionWithShearDeformation(Length, d1, d2, d3, d4, shearFlexibility);
			}
			return new CubicShapeFunction(Length, d1, d2, d3, d4);
		}

		return null;
	}

	private ShapeFunction GetWeakAxisDeformationShapeFunction()
	{
		DegreeOfFreedom d1 = LocalDegreesOfFreedom.Find(item => item.Node == StartNode && item.Type == DegreeOfFreedomType.YDisplacement);
		DegreeOfFreedom d2 = LocalDegreesOfFreedom.Find(item => item.Node == StartNode && item.Type == DegreeOfFreedomType.ZRotation);
		DegreeOfFreedom d3 = LocalDegreesOfFreedom.Find(item => item.Node == EndNode && item.Type == DegreeOfFreedomType.YDisplacement);
		DegreeOfFreedom d4 = LocalDegreesOfFreedom.Find(item => item.Node == EndNode && item.Type == DegreeOfFreedomType.ZRotation);

		if (d1 != null && d2 != null && d3 != null && d4 != null)
		{
			if (!IgnoreShearDeformation)
			{
				double shearFlexibility = GetWeakAxisShearFlexibility();
				return new CubicShapeFunctionWithShearDeformation(Length, d1, d2, d3, d4, shearFlexibility);
			}
			return new CubicShapeFunction(Length, d1, d2, d3, d4);
		}

		return null;
	}

	private ShapeFunction GetStrongAxisRotationShapeFunction()
	{
		DegreeOfFreedom d1 = LocalDegreesOfFreedom.Find(item => item.Node == StartNode && item.Type == DegreeOfFreedomType.ZDisplacement);
		DegreeOfFreedom d2 = LocalDegreesOfFreedom.Find(item => item.Node == StartNode && item.Type == DegreeOfFreedomType.YRotation);
		DegreeOfFreedom d3 = LocalDegreesOfFreedom.Find(item => item.Node == EndNode && item.Type == DegreeOfFreedomType.ZDisplacement);
		DegreeOfFreedom d4 = LocalDegreesOfFreedom.Find(item => item.Node == EndNode && item.Type == DegreeOfFreedomType.YRotation);

		// Uses the same four degrees of freedom as the strong axis deflection. It yields a
		// quadratic rotation shape only when shear deformation is included, and null otherwise.
		if (d1 != null && d2 != null && d3 != null && d4 != null && !IgnoreShearDeformation)
		{
			double shearFlexibility = GetStrongAxisShearFlexibility();
			return new QuadraticShapeFunctionWithShearDeformation(Length, d1, d2, d3, d4, shearFlexibility);
		}

		return null;
	}

	private ShapeFunction GetWeakAxisRotationShapeFunction()
	{
		DegreeOfFreedom d1 = LocalDegreesOfFreedom.Find(item => item.Node == StartNode && item.Type == DegreeOfFreedomType.YDisplacement);
		DegreeOfFreedom d2 = LocalDegreesOfFreedom.Find(item => item.Node == StartNode && item.Type == DegreeOfFreedomType.ZRotation);
		DegreeOfFreedom d3 = LocalDegreesOfFreedom.Find(item => item.Node == EndNode && item.Type == DegreeOfFreedomType.YDisplacement);
		DegreeOfFreedom d4 = LocalDegreesOfFreedom.Find(item => item.Node == EndNode && item.Type == DegreeOfFreedomType.ZRotation);

		// Works like the strong axis rotation shape, but with Y displacement and Z rotation, and
		// the weak axis shear flexibility.
		if (d1 != null && d2 != null && d3 != null && d4 != null && !IgnoreShearDeformation)
		{
			double shearFlexibility = GetWeakAxisShearFlexibility();
			return new QuadraticShapeFunctionWithShearDeformation(Length, d1, d2, d3, d4, shearFlexibility);
		}

		return null;
	}

	private ShapeFunction GetTwistShapeFunction()
	{
		DegreeOfFreedom d1 = LocalDegreesOfFreedom.Find(item => item.Node == StartNode && item.Type == DegreeOfFreedomType.XRotation);
		DegreeOfFreedom d2 = LocalDegreesOfFreedom.Find(item => item.Node == StartNode && item.Type == DegreeOfFreedomType.Warping);
		DegreeOfFreedom d3 = LocalDegreesOfFreedom.Find(item => item.Node == EndNode && item.Type == DegreeOfFreedomType.XRotation);
		DegreeOfFreedom d4 = LocalDegreesOfFreedom.Find(item => item.Node == EndNode && item.Type == DegreeOfFreedomType.Warping);

		// Twist needs X rotation at both nodes. If warping degrees of freedom also exist at both
		// nodes, a cubic shape over rotation and warping is used. Otherwise a linear shape between
		// the two rotations is used.
		if (d1 != null && d3 != null)
		{
			if (d1 != null && d2 != null && d3 != null && d4 != null)
			{
				return new CubicShapeFunction(Length, d1, d2, d3, d4);
			}
			return new LinearShapeFunction(Length, d1, d3);
		}

		return null;
	}

	/// <summary>
	/// Computes 12EI / (G As L²). For example, E = 200, I = 2, G = 80, As = 3 and L = 10 give 4800
	/// / 24000 = 0.2. A larger value means shear deformation matters more relative to bending.
	/// </summary>
	private double GetStrongAxisShearFlexibility() => 12 * Material.YoungsModulus * CrossSection.StrongAxisMomentOfInertia / (Material.ShearModulus * CrossSection.StrongAxisShearArea * Math.Pow(Length, 2));

	/// <summary>
	/// Uses the same formula as the strong axis, with the weak axis moment of inertia and shear
	/// area.
	/// </summary>
	private double GetWeakAxisShearFlexibility() => 12 * Material.YoungsModulus * CrossSection.WeakAxisMomentOfInertia / (Material.ShearModulus * CrossSection.WeakAxisShearArea * Math.Pow(Length, 2));
}

/*
 * Wraps an existing Element with line springs along it and produces their stiffness in global
 * coordinates. The constructor rejects two springs on the same degree-of-freedom type. It also
 * feeds the element's nodes and orientation into a transformation matrix and copies the element's
 * shape functions. GetFlexuralStiffnessMatrix asks GetLocalFlexuralStiffnessMatrix for the local
 * spring matrix and converts it with that transformation. Only Y and Z displacement springs add
 * terms; the other spring types throw when their shape function exists.
 */
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA;
using MelsaBex.Library.FEA.TransformationMatrices;
using MelsaBex.Library.Models.Loads;
using MelsaBex.Library.Models.Supports;

namespace MelsaBex.Library.Models
{
    public partial class FoundationBeamElement
    {
        internal FoundationBeamElement(Element element,
            IEnumerable<LineSpringCondition> springConditions,
            DegreeOfFreedomCollectionBuilder degreeOfFreedomCollectionBuilder,
            DegreeOfFreedomCollection localDegreesOfFreedom,
            double strongAxisBendingCenterOffset,
            double weakAxisBendingCenterOffset)
        {
            Element = element ?? throw new ArgumentNullException(nameof(element));
            // ToList copies the springs, so later changes to the caller's sequence do not reach
            // SpringConditions.
            SpringConditions = springConditions.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(springConditions));
            StrongAxisBendingCenterOffset = strongAxisBendingCenterOffset;
            WeakAxisBendingCenterOffset = weakAxisBendingCenterOffset;

            // For each spring, this counts the springs sharing its type. With types Z, Y, Z, the
            // first Z finds two and the constructor throws. This uniqueness lets the stiffness
            // method pick each spring with FirstOrDefault.
            foreach (var springCondition in SpringConditions)
            {
                if (SpringConditions.Where(item => item.DegreeOfFreedomType == springCondition.DegreeOfFreedomType).Count() > 1)
                    throw new Exception("More than one supportcondition set on the same element");
            }

            SupportedTypes = springConditions.Select(item => item.DegreeOfFreedomType).ToList().AsReadOnly();
            LocalDegreesOfFreedom = localDegreesOfFreedom;
            // The start and end translations are zero, so no end offset is applied. The angles
            // come from the element's pitch, yaw and its own rotation.
            TransformationMatrix = TransformationMatrixBuilder.NewBuilder()
                .AddLocalDegreesOfFreedom(LocalDegreesOfFreedom)
                .AddDegreeOfFreedomCollectionBuilder(degreeOfFreedomCollectionBuilder)
                .AddStartNode(Element.StartNode)
                .AddEndNode(Element.EndNode)
                .AddRotation(Element.GetPitch(), Element.GetYaw(), Element.Rotation)
                .AddStartTranslation(0, 0, 0)
                .AddEndTranslation(0, 0, 0)
                .Build();

            // A null entry means no such shape function is available, which later makes the
            // matching spring add nothing.
            ElongationShapeFunction = Element.ElongationShapeFunction;
            StrongAxisDeflectionShapeFunction = Element.StrongAxisDeflectionShapeFunction;
            WeakAxisDeflectionShapeFunction = Element.WeakAxisDeflectionShapeFunction;
            StrongAxisRotationShapeFunction = Element.StrongAxisRotationShapeFunction;
            WeakAxisRotationShapeFunction = Element.WeakAxisRotationShapeFunction;
            // Unlike the other shape functions, the twist one is not copied from Element.
            TwistShapeFunction = GetTwistShapeFunction();
            StrongAxisBendingShapeFunction = Element.StrongAxisBendingShapeFunction;
            WeakAxisBendingShapeFunction = Element.WeakAxisBendingShapeFunction;
        }
        public Element Element { get; private set; }
        public IReadOnlyList<LineSpringCondition> SpringConditions { get; }
        public IReadOnlyList<DegreeOfFreedomType> SupportedTypes { get; }
        public DegreeOfFreedomCollection LocalDegreesOfFreedom { get; }

        public double StrongAxisBendingCenterOffset { get; }
        public double WeakAxisBendingCenterOffset { get; }

        internal TransformationMatrix TransformationMatrix { get; }
        internal FEA.ShapeFunctions.ShapeFunction? ElongationShapeFunction { get; }
        internal FEA.ShapeFunctions.ShapeFunction? StrongAxisDeflectionShapeFunction { get; }
        internal FEA.ShapeFunctions.ShapeFunction? WeakAxisDeflectionShapeFunction { get; }
        internal FEA.ShapeFunctions.ShapeFunction? StrongAxisRotationShapeFunction { get; }
        internal FEA.ShapeFunctions.ShapeFunction? WeakAxisRotationShapeFunction { get; }
        internal FEA.ShapeFunctions.ShapeFunction? TwistShapeFunction { get; }
        internal FEA.ShapeFunctions.ShapeFunction? StrongAxisBendingShapeFunction { get; }
        internal FEA.ShapeFunctions.ShapeFunction? WeakAxisBendingShapeFunction { get; }

        /// <summary>
        /// The local spring stiffness is rotated into global axes with this object's
        /// TransformationMatrix.
        /// </summary>
        internal FEAMatrix GetFlexuralStiffnessMatrix()
        {
            var localStiffnessMatrix = GetLocalFlexuralStiffnessMatrix();
            FEAMatrix globalStiffnessMatrix = TransformationMatrix.ConvertLocalToGlobal(localStiffnessMatrix);
            return globalStiffnessMatrix;
        }

        /// <summary>
        /// Derived classes in the same assembly can override this.
        /// </summary>
        private protected virtual FEAMatrix GetLocalFlexuralStiffnessMatrix()
        {
            var builder = FEA.StiffnessMatrices.WinklerStiffnessMatrices.LocalWinklerStiffnessMatrixBuilder.NewBuilder();

            // A Z-displacement spring acts through the strong-axis deflection shape function. If
            // that function is null, the spring is skipped without any error.
            var strongAxisCondition = SpringConditions.FirstOrDefault(item => item.DegreeOfFreedomType == DegreeOfFreedomType.ZDisplacement);
            if (StrongAxisDeflectionShapeFunction != null && strongAxisCondition != null)
                builder.WithTranslationalWinklerSupport(StrongAxisDeflectionShapeFunction, strongAxisCondition.SpringStiffness);

            // Y-displacement springs pair with the weak-axis deflection function in the same way.
            var weakAxisCondition = SpringConditions.FirstOrDefault(item => item.DegreeOfFreedomType == DegreeOfFreedomType.YDisplacement);
            if (WeakAxisDeflectionShapeFunction != null && weakAxisCondition != null)
                builder.WithTranslationalWinklerSupport(WeakAxisDeflectionShapeFunction, weakAxisCondition.SpringStiffness);

            // Axial, rotational and torsional springs throw only when both the spring and the
            // matching shape function exist.
            var elongationCondition = SpringConditions.FirstOrDefault(item => item.DegreeOfFreedomType == DegreeOfFreedomType.XDisplacement);
            if (ElongationShapeFunction != null && elongationCondition != null)
                throw new NotImplementedException("Elongation Winkler support not yet implemented.");

            var strongAxisRotationCondition = SpringConditions.FirstOrDefault(item => item.DegreeOfFreedomType == DegreeOfFreedomType.YRotation);
            if (StrongAxisRotationShapeFunction != null && strongAxisRotationCondition != null)
                throw new NotImplementedException("Rotational Winkler support not yet implemented.");

            var weakAxisRotationCondition = SpringConditions.FirstOrDefault(item => item.DegreeOfFreedomType == DegreeOfFreedomType.ZRotation);
            if (WeakAxisRotationShapeFunction != null && weakAxisRotationCondition != null)
                throw new NotImplementedException("Rotational Winkler support not yet implemented.");

            var twistCondition = SpringConditions.FirstOrDefault(item => item.DegreeOfFreedomType == DegreeOfFreedomType.XRotation);
            if (TwistShapeFunction != null && twistCondition != null)
                throw new NotImplementedException("Torsional Winkler support not yet implemented.");

            // If neither translational spring applied, Build runs with no support terms added.
            FEAMatrix localStiffnessMatrix = builder.Build();
            return localStiffnessMatrix;
        }
    }
}

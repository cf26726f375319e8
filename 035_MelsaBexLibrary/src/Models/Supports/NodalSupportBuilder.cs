/*
 * Builds a NodalSupport for one node in steps. NewBuilder returns the builder typed as the
 * first-step interface, and WithNode hands back the final-step view of the same instance. Each
 * restraint method looks up the node's degree of freedom of one type through the shared
 * DegreeOfFreedomCollectionBuilder. It then picks one of four condition types, based on whether a
 * spring stiffness is given and whether the plastic limits are left infinite. Build collects the
 * restraints that were set, in a fixed order, into the support.
 */
using System.Collections.Generic;
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA;

namespace MelsaBex.Library.Models.Supports
{
    public class NodalSupportBuilder : INodalSupportBuilderStep1, INodalSupportBuilderFinalStep
    {
        /// <summary>
        /// Supplied by the caller; every restraint method asks it for the degree of freedom of the
        /// current node.
        /// </summary>
        private readonly DegreeOfFreedomCollectionBuilder _degreeOfFreedomCollectionBuilder;

        /// <summary>
        /// Set by WithNode; every restraint method and Build throw a plain Exception while it is
        /// still null.
        /// </summary>
        private Node? _node;
        /// <summary>
        /// One slot per direction, with null meaning unrestrained. Calling the same restraint
        /// method again replaces the earlier condition instead of adding a second one.
        /// </summary>
        private SupportCondition? _xDisplacementSupportCondition;
        private SupportCondition? _yDisplacementSupportCondition;
        private SupportCondition? _zDisplacementSupportCondition;
        private SupportCondition? _xRotationSupportCondition;
        private SupportCondition? _yRotationSupportCondition;
        private SupportCondition? _zRotationSupportCondition;
        private SupportCondition? _warpingCondition;

        /// <summary>
        /// Gives the caller only the first-step view, so the node is supplied through WithNode
        /// before the restraint methods are reached.
        /// </summary>
        internal static INodalSupportBuilderStep1 NewBuilder(DegreeOfFreedomCollectionBuilder degreeOfFreedomCollectionBuilder)
        {
            return new NodalSupportBuilder(degreeOfFreedomCollectionBuilder);
        }

        private NodalSupportBuilder(DegreeOfFreedomCollectionBuilder degreeOfFreedomCollectionBuilder)
        {
            _degreeOfFreedomCollectionBuilder = degreeOfFreedomCollectionBuilder;
        }

        /// <summary>
        /// The node is read when each restraint method runs. If WithNode is called again later,
        /// conditions already built keep the degree of freedom of the earlier node.
        /// </summary>
        public INodalSupportBuilderFinalStep WithNode(Node node)
        {
            _node = node;
            return this;
        }

        /// <summary>
        /// A null stiffness means a rigid restraint, and infinite limits mean no plastic limit. For
        /// example, () gives FixedCondition, (1000) gives SpringCondition, (upperPlasticLimit: 50)
        /// gives FixedPlasticCondition with lower limit -infinity, and (1000, 50, -50) gives
        /// PlasticSpringCondition.
        /// </summary>
        public INodalSupportBuilderFinalStep WithXDisplacementRestrained(double? springStiffness = null, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity)
        {
            if (_node == null)
            {
                throw new System.Exception($"{nameof(_node)} is not set");
            }

            DegreeOfFreedom degreeOfFreedom = _degreeOfFreedomCollectionBuilder.GetDegreeOfFreedom(_node, DegreeOfFreedomType.XDisplacement, assertDofsExist: false);
            _xDisplacementSupportCondition = BuildSupportCondition(degreeOfFreedom, springStiffness, upperPlasticLimit, lowerPlasticLimit);
            return this;
        }

        public INodalSupportBuilderFinalStep WithYDisplacementRestrained(double? springStiffness = null, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity)
        {
            if (_node == null)
            {
                throw new System.Exception($"{nameof(_node)} is not set");
            }

            DegreeOfFreedom degreeOfFreedom = _degreeOfFreedomCollectionBuilder.GetDegreeOfFreedom(_node, DegreeOfFreedomType.YDisplacement, assertDofsExist: false);
            _yDisplacementSupportCondition = BuildSupportCondition(degreeOfFreedom, springStiffness, upperPlasticLimit, lowerPlasticLimit);
            return this;
        }

        public INodalSupportBuilderFinalStep WithZDisplacementRestrained(double? springStiffness = null, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity)
        {
            if (_node == null)
            {
                throw new System.Exception($"{nameof(_node)} is not set");
            }

            DegreeOfFreedom degreeOfFreedom = _degreeOfFreedomCollectionBuilder.GetDegreeOfFreedom(_node, DegreeOfFreedomType.ZDisplacement, assertDofsExist: false);
            _zDisplacementSupportCondition = BuildSupportCondition(degreeOfFreedom, springStiffness, upperPlasticLimit, lowerPlasticLimit);
            return this;
        }

        /// <summary>
        /// The rotation methods follow the same pattern, with rotation degree of freedom types and
        /// their own slots.
        /// </summary>
        public INodalSupportBuilderFinalStep WithRotationAboutXAxisRestrained(double? springStiffness = null, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity)
        {
            if (_node == null)
            {
                throw new System.Exception($"{nameof(_node)} is not set");
            }

            DegreeOfFreedom degreeOfFreedom = _degreeOfFreedomCollectionBuilder.GetDegreeOfFreedom(_node, DegreeOfFreedomType.XRotation, assertDofsExist: false);
            _xRotationSupportCondition = BuildSupportCondition(degreeOfFreedom, springStiffness, upperPlasticLimit, lowerPlasticLimit);
            return this;
        }

        public INodalSupportBuilderFinalStep WithRotationAboutYAxisRestrained(double? springStiffness = null, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity)
        {
            if (_node == null)
            {
                throw new System.Exception($"{nameof(_node)} is not set");
            }

            DegreeOfFreedom degreeOfFreedom = _degreeOfFreedomCollectionBuilder.GetDegreeOfFreedom(_node, DegreeOfFreedomType.YRotation, assertDofsExist: false);
            _yRotationSupportCondition = BuildSupportCondition(degreeOfFreedom, springStiffness, upperPlasticLimit, lowerPlasticLimit);
            return this;
        }

        public INodalSupportBuilderFinalStep WithRotationAboutZAxisRestrained(double? springStiffness = null, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity)
        {
            if (_node == null)
            {
                throw new System.Exception($"{nameof(_node)} is not set");
            }

            DegreeOfFreedom degreeOfFreedom = _degreeOfFreedomCollectionBuilder.GetDegreeOfFreedom(_node, DegreeOfFreedomType.ZRotation, assertDofsExist: false);
            _zRotationSupportCondition = BuildSupportCondition(degreeOfFreedom, springStiffness, upperPlasticLimit, lowerPlasticLimit);
            return this;
        }

        /// <summary>
        /// Warping uses the same choice of condition type and is stored in _warpingCondition.
        /// </summary>
        public INodalSupportBuilderFinalStep WithWarpingsRestrained(double? springStiffness = null, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity)
        {
            if (_node == null)
            {
                throw new System.Exception($"{nameof(_node)} is not set");
            }

            DegreeOfFreedom degreeOfFreedom = _degreeOfFreedomCollectionBuilder.GetDegreeOfFreedom(_node, DegreeOfFreedomType.Warping, assertDofsExist: false);
            _warpingCondition = BuildSupportCondition(degreeOfFreedom, springStiffness, upperPlasticLimit, lowerPlasticLimit);
            return this;
        }

        /// <summary>
        /// Only the node is required here; a builder with no restraint calls yields a support with
        /// an empty condition list.
        /// </summary>
        public NodalSupport Build()
        {
            if (_node == null)
            {
                throw new System.Exception($"{nameof(_node)} is not set");
            }

            IEnumerable<SupportCondition> supportConditions = GetSupportConditions();
            return new NodalSupport(_node, supportConditions);
        }

        /// <summary>
        /// Only when both limits are infinite is a non-plastic type chosen; one finite limit is
        /// enough to pick a plastic type. The plastic constructors then demand upper &gt; 0 and
        /// lower &lt; 0, so upperPlasticLimit: -5 throws ArgumentOutOfRangeException. Spring
        /// stiffness is validated by the spring constructors, so 0 or NaN throws there.
        /// </summary>
        private SupportCondition BuildSupportCondition(DegreeOfFreedom degreeOfFreedom, double? springStiffness, double upperPlasticLimit, double lowerPlasticLimit)
        {
            if (springStiffness == null)
            {
                if (double.IsPositiveInfinity(upperPlasticLimit) && double.IsNegativeInfinity(lowerPlasticLimit))
                {
                    return new FixedCondition(degreeOfFreedom);
                }
                return new FixedPlasticCondition(degreeOfFreedom, upperPlasticLimit, lowerPlasticLimit);
            }

            if (double.IsPositiveInfinity(upperPlasticLimit) && double.IsNegativeInfinity(lowerPlasticLimit))
            {
                return new SpringCondition(degreeOfFreedom, springStiffness.Value);
            }

            return new PlasticSpringCondition(degreeOfFreedom, springStiffness.Value, upperPlasticLimit, lowerPlasticLimit);
        }

        /// <summary>
        /// The order is always x, y and z displacement, then x, y and z rotation, then warping,
        /// whatever order the methods were called in. The list is returned read-only.
        /// </summary>
        private IEnumerable<SupportCondition> GetSupportConditions()
        {
            List<SupportCondition> supportConditions = new List<SupportCondition>();
            if (_xDisplacementSupportCondition != null)
            {
                supportConditions.Add(_xDisplacementSupportCondition);
            }

            if (_yDisplacementSupportCondition != null)
            {
                supportConditions.Add(_yDisplacementSupportCondition);
            }

            if (_zDisplacementSupportCondition != null)
            {
                supportConditions.Add(_zDisplacementSupportCondition);
            }

            if (_xRotationSupportCondition != null)
            {
                supportConditions.Add(_xRotationSupportCondition);
            }

            if (_yRotationSupportCondition != null)
            {
                supportConditions.Add(_yRotationSupportCondition);
            }

            if (_zRotationSupportCondition != null)
            {
                supportConditions.Add(_zRotationSupportCondition);
            }

            if (_warpingCondition != null)
            {
                supportConditions.Add(_warpingCondition);
            }

            return supportConditions.AsReadOnly();
        }
    }
}

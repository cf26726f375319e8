/*
 * Step-by-step builder for a load at one node. The caller picks the node, then one force or moment
 * component with its value, optionally an eccentricity, and ends with Build or
 * BuildDestabilizingLoad. Build finds the node's unreleased degree of freedom for that component
 * and wraps the value in a one-entry vector. BuildDestabilizingLoad accepts only Y or Z forces
 * with an eccentricity and ties them to the node's unreleased X rotation.
 */
using System;
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA;

namespace MelsaBex.Library.Models.Loads
{
    public class NodalLoadBuilder : INodalLoadBuilderStep1, INodalLoadBuilderStep2, INodalLoadBuilderStep3,
                                    INodalLoadBuilderStep4, INodalLoadBuilderFinalStep
    {
        private readonly DegreeOfFreedomCollection _degreeOfFreedomCollection;

        /// <summary>
        /// Each stays null until the matching step sets it; both build methods check the values
        /// they need and throw if any is unset.
        /// </summary>
        private Node? _node;
        private double? _magnitude;
        private LoadType? _loadType;
        private double? _excentricityInLoadDirection;

        internal static INodalLoadBuilderStep1 NewBuilder(DegreeOfFreedomCollection degreeOfFreedomCollection)
        {
            return new NodalLoadBuilder(degreeOfFreedomCollection);
        }

        private NodalLoadBuilder(DegreeOfFreedomCollection degreeOfFreedomCollection)
        {
            _degreeOfFreedomCollection = degreeOfFreedomCollection;
        }

        public INodalLoadBuilderStep2 WithNode(Node node)
        {
            _node = node;
            return this;
        }

        /// <summary>
        /// Only the Y and Z forces return the third step; the X force and the three moments go
        /// straight to the final step.
        /// </summary>
        public INodalLoadBuilderStep3 WithLoadInGlobalZDirection(double load)
        {
            _magnitude = load;
            _loadType = LoadType.Fz;
            return this;
        }

        public INodalLoadBuilderStep3 WithLoadInGlobalYDirection(double load)
        {
            _magnitude = load;
            _loadType = LoadType.Fy;
            return this;
        }

        public INodalLoadBuilderFinalStep WithLoadInGlobalXDirection(double load)
        {
            _magnitude = load;
            _loadType = LoadType.Fx;
            return this;
        }

        public INodalLoadBuilderFinalStep WithMomentAboutGlobalXAxis(double moment)
        {
            _magnitude = moment;
            _loadType = LoadType.Mx;
            return this;
        }

        public INodalLoadBuilderFinalStep WithMomentAboutGlobalYAxis(double moment)
        {
            _magnitude = moment;
            _loadType = LoadType.My;
            return this;
        }

        public INodalLoadBuilderFinalStep WithMomentAboutGlobalZAxis(double moment)
        {
            _magnitude = moment;
            _loadType = LoadType.Mz;
            return this;
        }

        public INodalLoadBuilderStep4 WithEccentricityInLoadDirection(double eccentricityInLoadDirection)
        {
            _excentricityInLoadDirection = eccentricityInLoadDirection;
            return this;
        }

        /// <summary>
        /// Any eccentricity set earlier is ignored here.
        /// </summary>
        public NodalLoad Build() => new(BuildLoadVector());

        public DestabilizingNodalLoad BuildDestabilizingLoad()
        {
            // Checks run in the order load type, eccentricity, node, magnitude, and the first
            // unset one throws.
            _ = _loadType ?? throw new Exception($"{nameof(_loadType)} is not set");
            var excentricityInLoadDirection = _excentricityInLoadDirection ?? throw new Exception($"{nameof(_excentricityInLoadDirection)} is not set");
            _ = _node ?? throw new Exception($"{nameof(_node)} is not set");
            _ = _magnitude ?? throw new Exception($"{nameof(_magnitude)} is not set");
            // Only the transverse forces Fz and Fy are accepted; any other type throws an
            // exception without a message.
            if (_loadType.Value != LoadType.Fz & _loadType.Value != LoadType.Fy)
            {
                throw new Exception();
            }

            // The node needs an unreleased X rotation; without one, the eccentric load has nothing
            // to act on and the build throws.
            var rotationalDegreeOfFreedom = _degreeOfFreedomCollection.Find(item => item.Node == _node & item.Type is DegreeOfFreedomType.XRotation & !item.Released);
            if (rotationalDegreeOfFreedom is null)
            {
                throw new Exception("Model can not widtstand rotational loading");
            }

            return new DestabilizingNodalLoad(_magnitude.Value, excentricityInLoadDirection, rotationalDegreeOfFreedom);
        }

        private FEA.FEAVector BuildLoadVector()
        {
            _ = _node ?? throw new Exception($"{nameof(_node)} is not set");
            _ = _magnitude ?? throw new Exception($"{nameof(_magnitude)} is not set");
            _ = _loadType ?? throw new Exception($"{nameof(_loadType)} is not set");

            // Matches the node and the degree of freedom type mapped from the load type, skipping
            // released ones; if only a released one exists, this throws.
            var degreeOfFreedom = _degreeOfFreedomCollection.Find(item => item.Node == _node &
                                                                          !item.Released &
                                                                          item.Type == _loadType.Value.ConvertToCorrespondingDegreeOfFreedomType());
            if (degreeOfFreedom is null)
            {
                throw new Exception("The selected degree of freedom is not supported");
            }

            // Dense(1, value) makes a one-entry vector holding the magnitude, paired with a
            // one-entry collection, which matches what NodalLoad reads.
            return new(Vector<double>.Build.Dense(1, _magnitude.Value), new(new[] { degreeOfFreedom }));
        }
    }
}

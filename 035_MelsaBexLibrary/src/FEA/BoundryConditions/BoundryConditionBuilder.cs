/*
 * Collects nodal supports and a degree-of-freedom collection through chained setters, then Build
 * turns them into a BoundryConditions object. Build takes the fixed degrees of freedom from an
 * extension on the support sequence, one spring condition per ISpringCondition and one plastic
 * limit per PlasticCondition found on the supports. Both setters must be called before Build, in
 * either order, or Build throws.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.Models.Supports;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelsaBex.Library.FEA.BoundryConditions
{
    /// <summary>
    /// Builder for boundry conditions.
    /// </summary>
    internal class BoundryConditionBuilder
    {
        private IEnumerable<NodalSupport>? _nodalSupports;
        private DegreeOfFreedomCollection? _degreesOfFreedom;

        internal static BoundryConditionBuilder NewBuilder()
        {
            return new();
        }

        /// <summary>
        /// Degrees of fredmom for the matrices and vectors that the boundry conditions schould be applied. They have to be equal to the global degrees of freedom collection when building vectors and matrices.
        /// </summary>
        /// <param name="degreesOfFreedom"></param>
        /// <returns></returns>
        internal BoundryConditionBuilder WithDegreesOfFreedom(DegreeOfFreedomCollection degreesOfFreedom)
        {
            // The collection must be the one the later matrices and vectors carry, because
            // BoundryConditions throws ArgumentException when a matrix or vector's
            // DegreesOfFreedom compares unequal to it.
            _degreesOfFreedom = _degreesOfFreedom = degreesOfFreedom;
            return this;
        }

        /// <summary>
        /// The supports that the build boundry conditions will represent.
        /// </summary>
        /// <param name="nodalSupports"></param>
        /// <returns></returns>
        internal BoundryConditionBuilder WithNodalSupports(IEnumerable<NodalSupport> nodalSupports)
        {
            _nodalSupports = nodalSupports;
            return this;
        }
        /// <summary>
        /// With the constructor private, instances come only from NewBuilder.
        /// </summary>
        private BoundryConditionBuilder()
        {

        }
        /// <summary>
        /// Set of boundry conditions for matrices and vectors.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        internal BoundryConditions Build()
        {
            if(_nodalSupports is null)
            {
                throw new Exception("_nodalSupports are not set");
            }

            if (_degreesOfFreedom is null)
            {
                throw new Exception("_degreesOfFreedom are not set");
            }

            var fixedDegreeOfFreedoms = _nodalSupports.GetFixedDegreesOfFreedom();
            var springBoundryConditions = GetSpringBoundryConditions();
            var plasticReactionBoundryConditions = GetPlasticReactionBoundryConditions();            

            // The plastic load vector starts as null, so ApplyBoundryConditionsToLoadVector adds
            // nothing until a plastic limit has been handled through
            // GetBoundryConditionsWithNextPlasticBoundryCondition.
            return new BoundryConditions(_degreesOfFreedom, springBoundryConditions, fixedDegreeOfFreedoms, plasticReactionBoundryConditions, null);
        }

        /// <summary>
        /// The null checks repeat those in Build, so the method also throws when called on its own.
        /// Supports with no spring conditions add nothing; two springs on the same degree of
        /// freedom stay separate entries, and both stiffnesses are later added to the same diagonal
        /// entry.
        /// </summary>
        private IEnumerable<SpringBoundryCondition> GetSpringBoundryConditions()
        {
            if (_nodalSupports is null)
            {
                throw new Exception("_nodalSupports are not set");
            }

            if (_degreesOfFreedom is null)
            {
                throw new Exception("_degreesOfFreedom are not set");
            }

            List<SpringBoundryCondition> springBoundryCondtions = new();
            foreach (var support in _nodalSupports)
            {
                foreach (var condition in support.SupportConditions.OfType<ISpringCondition>())
                {
                    springBoundryCondtions.Add(new(condition.DegreeOfFreedom, condition.SpringStiffness));
                }
            }
            return springBoundryCondtions.AsReadOnly();
        }

        /// <summary>
        /// Each PlasticCondition becomes one entry; the PlasticReactionBoundryCondition constructor
        /// throws if both limits are null, the upper limit is negative or the lower limit is
        /// positive.
        /// </summary>
        private IEnumerable<PlasticReactionBoundryCondition> GetPlasticReactionBoundryConditions()
        {
            if (_nodalSupports is null)
            {
                throw new Exception("_nodalSupports are not set");
            }

            if (_degreesOfFreedom is null)
            {
                throw new Exception("_degreesOfFreedom are not set");
            }

            List<PlasticReactionBoundryCondition> plasticBoundryCondtions = new();
            foreach (var support in _nodalSupports)
            {
                foreach (var condition in support.SupportConditions.OfType<PlasticCondition>())
                {
                    plasticBoundryCondtions.Add(new(condition.DegreeOfFreedom, condition.UpperPlasticLimit, condition.LowerPlasticLimit));
                }
            }
            return plasticBoundryCondtions.AsReadOnly();
        }




    }
}

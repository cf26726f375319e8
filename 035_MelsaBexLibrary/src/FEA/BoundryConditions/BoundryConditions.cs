using MathNet.Numerics.LinearAlgebra;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelsaBex.Library.FEA.BoundryConditions
{
    /// <summary>
    /// Boundry conditions with respect to a set of degrees of freedom for the applicable vectors and matrices.
    /// </summary>
    internal class BoundryConditions
    {
        /// <summary>
        /// The cache is keyed by matrix instance, so a stiffness matrix must not be changed after
        /// it has been reduced, or the old result comes back.
        /// </summary>
        private readonly Dictionary<FEAMatrix, FEAMatrix> _stiffnessMatrixWithBoundryConditions = new();

        /// <summary>
        /// Boundry conditions with respect to a set of degrees of freedom for the applicable vectors and matrices.
        /// </summary>
        /// <param name="degreesOfFreedom"> The defrees of freedom for the applicable vectors and matrices. </param>
        /// <param name="springBoundryConditions"> Set of spring boundry conditions.</param>
        /// <param name="fixedDegreesOfFreedom"> Set of fixed degrees of freedom.</param>
        /// <param name="plasticReactionBoundryConditions"> Set of plastic boundry conditions.</param>
        /// <param name="plasticLoadVector"> The load vector from the applied plastic boundry conditions.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public BoundryConditions(
            DegreeOfFreedomCollection degreesOfFreedom, 
            IEnumerable<SpringBoundryCondition> springBoundryConditions, 
            IEnumerable<DegreeOfFreedom> fixedDegreesOfFreedom, 
            IEnumerable<PlasticReactionBoundryCondition> plasticReactionBoundryConditions, 
            FEAVector? plasticLoadVector)
        {
            DegreesOfFreedom = degreesOfFreedom ?? throw new ArgumentNullException(nameof(degreesOfFreedom));
            SpringBoundryConditions = springBoundryConditions ?? throw new ArgumentNullException(nameof(springBoundryConditions));
            FixedDegreesOfFreedom = fixedDegreesOfFreedom ?? throw new ArgumentNullException(nameof(fixedDegreesOfFreedom));
            PlasticReactionBoundryConditions = plasticReactionBoundryConditions ?? throw new ArgumentNullException(nameof(plasticReactionBoundryConditions));
            PlasticLoadVector = plasticLoadVector ;
        }

        private DegreeOfFreedomCollection DegreesOfFreedom { get; }
        private IEnumerable<SpringBoundryCondition> SpringBoundryConditions { get; }
        private IEnumerable<DegreeOfFreedom> FixedDegreesOfFreedom { get; }
        private IEnumerable<PlasticReactionBoundryCondition> PlasticReactionBoundryConditions { get; }
        private FEAVector? PlasticLoadVector { get; }

        /// <summary>
        /// Apply boundry condtions to a stiffness matrix.
        /// </summary>
        /// <param name="stiffnessMatrix"> The stiffness matrix.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        internal FEAMatrix ApplyBoundryConditionsToStiffnessMatrix(FEAMatrix stiffnessMatrix)
        {
            // The cache lookup runs before the freedom check, so a matrix that was reduced once is
            // never checked again.
            if(_stiffnessMatrixWithBoundryConditions.TryGetValue(stiffnessMatrix, out FEAMatrix cachedMatrix))
            {
                return cachedMatrix;
            }

            if (stiffnessMatrix.DegreesOfFreedom != DegreesOfFreedom)
            {
                throw new ArgumentException("stiffnessMatrix does not contain the expected degrees of freedom", nameof(stiffnessMatrix));
            }

            // Springs are added to the full matrix before fixed rows are removed, because the
            // spring indices point into the unreduced matrix.
            var stiffnessMatrixWithSprings = AddSpringBoundryConditionsToStiffnessMatrix(stiffnessMatrix);

            cachedMatrix = ReduceMatrix(stiffnessMatrixWithSprings);
            _stiffnessMatrixWithBoundryConditions.Add(stiffnessMatrix, cachedMatrix);
            return cachedMatrix;
        }

        /// <summary>
        /// Apply boundry condtions to a geometric stiffness matrix.
        /// </summary>
        /// <param name="geometricStiffnessMatrix"> The geometric stiffness matrix.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        internal FEAMatrix ApplyBoundryConditionsToGeometricStiffnessMatrix(FEAMatrix geometricStiffnessMatrix)
        {
            if (geometricStiffnessMatrix.DegreesOfFreedom != DegreesOfFreedom)
            {
                throw new ArgumentException("geometricStiffnessMatrix does not contain the expected degrees of freedom", nameof(geometricStiffnessMatrix));
            }

            // No springs are added here, since springs only add stiffness to the elastic stiffness
            // matrix.
            return ReduceMatrix(geometricStiffnessMatrix);
        }

        /// <summary>
        /// Apply boundry condtions to a mass matrix.
        /// </summary>
        /// <param name="massMatrix"> The mass matrix.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        internal FEAMatrix ApplyBoundryConditionsToMassMatrix(FEAMatrix massMatrix)
        {
            if (massMatrix.DegreesOfFreedom != DegreesOfFreedom)
            {
                throw new ArgumentException("massMatrix does not contain the expected degrees of freedom", nameof(massMatrix));
            }

            return ReduceMatrix(massMatrix);
        }

        /// <summary>
        /// Apply boundry condtions to a load vector.
        /// </summary>
        /// <param name="loadVector"> The load vector.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        internal virtual FEAVector ApplyBoundryConditionsToLoadVector(FEAVector loadVector)
        {
            if (loadVector.DegreesOfFreedom != DegreesOfFreedom)
            {
                throw new ArgumentException("loadVector does not contain the expected degrees of freedom", nameof(loadVector));
            }

            // Reactions from supports that have yielded are added as loads before reduction, so
            // the solve carries the limit forces the support can no longer resist.
            if(PlasticLoadVector != null)
            {
                loadVector += PlasticLoadVector;
            }

            return ReduceVector(loadVector);
        }

        /// <summary>
        /// Removes boundry condtions to a deformation vector.
        /// </summary>
        /// <param name="reducedDeformationVector"> The deformation vector.</param>
        /// <returns></returns>
        internal FEAVector RemoveBoundryConditionsFromDeformationVector(FEAVector reducedDeformationVector)
        {
            // Fixed freedoms come back as zero, because the full vector starts at zero and only
            // the reduced entries are copied in.
            return ConvertVectorToFull(reducedDeformationVector);
        }

        /// <summary>
        /// Check if a reaction vector breaks any plastic limit.
        /// </summary>
        /// <param name="reactionVector"> The reaction vector from the applicable supports.</param>
        /// <returns></returns>
        internal bool IsWithinPlasticLimit(FEAVector reactionVector)
        {
            // If no plastic limits exist, this always returns true.
            if(PlasticReactionBoundryConditions.Any(item => !item.IsWithinLimit(reactionVector[item.DegreeOfFreedom])))
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Get the new boundry conditions after a plastic limit has been reached. 
        /// </summary>
        /// <param name="reactionVector"> The reaction vector that exceeds the plastic limit.</param>
        /// <returns></returns>
        internal BoundryConditions GetBoundryConditionsWithNextPlasticBoundryCondition(FEAVector reactionVector)
        {
            // The support that exceeds its limit the most is released first; a reaction twice its
            // upper limit scores 2 and is chosen over one scoring 1.5.
            var plasticBoundryCondition = PlasticReactionBoundryConditions
                .OrderByDescending(item => item.PlasticExedanceFator(reactionVector[item.DegreeOfFreedom]))
                .First();

            
            var reaction = reactionVector[plasticBoundryCondition.DegreeOfFreedom];
            return GetBoundryConditioniWithPlasticAddition(plasticBoundryCondition, reaction);
        }

        private FEAMatrix AddSpringBoundryConditionsToStiffnessMatrix(FEAMatrix stiffnessMatrix)
        {
            Matrix<double> springStiffnessMatrix = Matrix<double>.Build.DenseOfMatrix(stiffnessMatrix.GetMatrix());
            foreach(var springBoundryCondition in SpringBoundryConditions)
            {
                // The spring stiffness is added only on the diagonal, at the freedom's global
                // index.
                springStiffnessMatrix[springBoundryCondition.DegreeOfFreedom.Index, springBoundryCondition.DegreeOfFreedom.Index] +=
                    springBoundryCondition.Stiffness;
            }
            return new FEAMatrix(springStiffnessMatrix, stiffnessMatrix.DegreesOfFreedom);
        }

        private FEAMatrix ReduceMatrix(FEAMatrix matrix)
        {
            Matrix<double> newMatrix = Matrix<double>.Build.DenseOfMatrix(matrix.GetMatrix());

            var degreesOfFreedom = matrix.DegreesOfFreedom.ToList();

            // Rows and columns are removed from the highest index down, so removing one does not
            // shift the indices still to be removed.
            foreach(var item in FixedDegreesOfFreedom.OrderByDescending(item => item.Index))
            {
                degreesOfFreedom.Remove(item);
                newMatrix = newMatrix.RemoveColumn(item.Index);
                newMatrix = newMatrix.RemoveRow(item.Index);
            }
            return new(newMatrix, new DegreeOfFreedomCollection(degreesOfFreedom));
        }

        private FEAVector ReduceVector(FEAVector vector)
        {
            // The vector is held as a one-column matrix so rows can be removed the same way as in
            // ReduceMatrix.
            Matrix<double> newVector = Matrix<double>.Build.DenseOfColumnVectors(vector.GetVector());

            var degreesOfFreedom = vector.DegreesOfFreedom.ToList();

            foreach (var item in FixedDegreesOfFreedom.OrderByDescending(item => item.Index))
            {
                degreesOfFreedom.Remove(item);
                newVector = newVector.RemoveRow(item.Index);
            }

            return new(newVector.Column(0), new DegreeOfFreedomCollection(degreesOfFreedom));
        }

        private FEAVector ConvertVectorToFull(FEAVector reducedVector)
        {            
            Vector<double> fullVector = Vector<double>.Build.Dense(DegreesOfFreedom.Count);
            foreach(var item in reducedVector.DegreesOfFreedom)
            {
                // Entries are placed by the global index of each freedom, so the reduced vector
                // must keep its freedoms from the full collection.
                fullVector[item.Index] = reducedVector[item];
            }
            
            return new(fullVector, DegreesOfFreedom);
        }

        private BoundryConditions GetBoundryConditioniWithPlasticAddition(PlasticReactionBoundryCondition plasticBoundryCondition, double reaction)
        {

            // The yielded freedom stops being fixed and loses its spring, so it has no stiffness
            // left and only carries the fixed plastic force.
            List<DegreeOfFreedom> newFixedDegreeofFreedoms = new(FixedDegreesOfFreedom);
            if (newFixedDegreeofFreedoms.Contains(plasticBoundryCondition.DegreeOfFreedom))
            {
                newFixedDegreeofFreedoms.Remove(plasticBoundryCondition.DegreeOfFreedom);
            }

            List<SpringBoundryCondition> newSpringBoundryConditions = new(SpringBoundryConditions);
            // Find returns only the first spring on this freedom, so any other springs on the same
            // freedom stay in place.
            var condionsOnSameDegreeOfFreedom = newSpringBoundryConditions.Find(item => item.DegreeOfFreedom == plasticBoundryCondition.DegreeOfFreedom);
            if (condionsOnSameDegreeOfFreedom != null)
			{
                newSpringBoundryConditions.Remove(condionsOnSameDegreeOfFreedom);
			}

            List<PlasticReactionBoundryCondition> newPlasticReactionBoundryConditions = new(PlasticReactionBoundryConditions);
            // The limit is removed so a support that has already yielded is not picked again.
            newPlasticReactionBoundryConditions.Remove(plasticBoundryCondition);
            
            Vector<double> loadVector;
            if (PlasticLoadVector is null)
            {
                loadVector = Vector<double>.Build.Dense(DegreesOfFreedom.Count);
            }
            else
            {
                // This may refer to the same storage as the current PlasticLoadVector, so the
                // addition below may change the current set as well.
                loadVector = PlasticLoadVector.GetVector();
            }
            // The load at the yielded freedom gets the limit value on the reaction's side: the
            // upper limit for a positive reaction and the lower limit for a negative one.
            loadVector[plasticBoundryCondition.DegreeOfFreedom.Index] += plasticBoundryCondition.GetPlasticReaction(reaction);
            var newPlasticReaction = new FEAVector(loadVector, DegreesOfFreedom);
            
            return new(DegreesOfFreedom, newSpringBoundryConditions, newFixedDegreeofFreedoms, newPlasticReactionBoundryConditions, newPlasticReaction);

        }
    }
}

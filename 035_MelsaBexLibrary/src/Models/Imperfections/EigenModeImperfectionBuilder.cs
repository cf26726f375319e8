/*
 * Turns an eigen-mode deformation vector into an imperfection by multiplying it with the model's
 * flexural stiffness matrix to get an equivalent load vector. WithEigenMode must be called before
 * Build, which otherwise throws.
 */
using System;
using MelsaBex.Library.FEA;

namespace MelsaBex.Library.Models.Imperfections
{
    public class EigenModeImperfectionBuilder
    {
        private FEAVector _eigenModeImperfections;

        /// <summary>
        /// Retrieves a builder instance.
        /// </summary>
        public static EigenModeImperfectionBuilder NewBuilder(FEAModel model)
        {
            return new EigenModeImperfectionBuilder(model);
        }
        
        private EigenModeImperfectionBuilder(FEAModel model)
        {
            this.Model = model;
        }

        /// <summary>
        /// Gets the FEA Model parent of the builder.
        /// </summary>
        public FEAModel Model { get; }

        internal EigenModeImperfectionBuilder WithEigenMode(FEAVector eigenModeDeformationVector)
        {
            _eigenModeImperfections = eigenModeDeformationVector;
            return this;
        }
        
        public Imperfection Build()
        {
            if (_eigenModeImperfections == null)
                throw new Exception($"Eigen mode imperfection is not set");

            var loadVector = GetLoadVector(_eigenModeImperfections);
            // The deformation part is the mode scaled by zero, so the imperfection is expressed
            // through the load vector alone.
            var imperfection = new Imperfection(loadVector.Multiply(1.0), _eigenModeImperfections.Multiply(0));
            
            return imperfection;
        }
        
        private FEAVector GetLoadVector(FEAVector deformationVector)
        {
            // The stiffness matrix is fetched when Build runs, so it reflects the model at that
            // moment, and its size must match the mode vector.
            var stiffnessMatrix = Model.GetFlexuralStiffnessMatrix();
            var loadVector = stiffnessMatrix * deformationVector;
            return loadVector;
        }
    }
}

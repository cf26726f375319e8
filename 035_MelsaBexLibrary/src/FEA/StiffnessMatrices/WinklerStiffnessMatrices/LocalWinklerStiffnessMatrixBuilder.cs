/*
 * Accumulates Winkler foundation stiffness for one element. The builder starts from an empty
 * FEAMatrix. Each WithTranslationalWinklerSupport call builds a spring matrix from the given shape
 * functions and stiffness and combines it into the running matrix, which Build returns. The
 * bending centre offsets are stored on the builder and returned fluently but take no part in the
 * matrix built here.
 */
using MelsaBex.Library.FEA.ShapeFunctions;

namespace MelsaBex.Library.FEA.StiffnessMatrices.WinklerStiffnessMatrices
{
    internal class LocalWinklerStiffnessMatrixBuilder
    {
        internal static LocalWinklerStiffnessMatrixBuilder NewBuilder()
        {
            return new LocalWinklerStiffnessMatrixBuilder();
        }
        
        private FEAMatrix _localFlexuralStiffnessMatrix = new FEAMatrix();

        private double _strongAxisesBendingCenterOffset = 0;

        private double _weakAxisBendingCenterOffset = 0;

        private LocalWinklerStiffnessMatrixBuilder()
        {
        }
        
        internal LocalWinklerStiffnessMatrixBuilder WithBendingCenterOfset(double strongAxisesBendingCenterOfset, double weakAxisBendingCenterOfset)
        {
            this._strongAxisesBendingCenterOffset = strongAxisesBendingCenterOfset;
            this._weakAxisBendingCenterOffset = weakAxisBendingCenterOfset;

            return this;
        }

        internal LocalWinklerStiffnessMatrixBuilder WithTranslationalWinklerSupport(ShapeFunction deflectionShapeFunction, double springStiffness, ShapeFunction twistingShapeFunction = null)
        {
            var translationalWinklerSupport = new TranslationalWinklerStiffnessMatrixBuilder(deflectionShapeFunction, springStiffness, twistingShapeFunction);
            // The field is reassigned with the combined result, so a second call combines its new
            // spring matrix with everything added before rather than replacing it.
            this._localFlexuralStiffnessMatrix = this._localFlexuralStiffnessMatrix
                .CombineWith(translationalWinklerSupport.GetWinkelerStiffnessMatrix());
            return this;
        }

        internal FEAMatrix Build()
        {
            return this._localFlexuralStiffnessMatrix;
        }
    }
}

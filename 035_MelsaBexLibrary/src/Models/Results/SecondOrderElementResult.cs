/*
 * Element result whose deflection and bending-moment getters interpolate a second-order
 * deformation vector. Every other getter is inherited and still reads the first-order values
 * passed to the base. The overridden getters use the same formulas, sign conventions and load
 * particulars as the base versions. Only the source of the nodal values differs, and that source
 * is this class's own private lookup.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.FEA;
using MelsaBex.Library.FEA.ShapeFunctions;
using MelsaBex.Library.Models.Loads;

namespace MelsaBex.Library.Models.Results
{
    public class SecondOrderElementResult : ElementResult
    {
        /// <summary>
        /// The first-order vector goes to the base for rotation, shear, normal force and torsion.
        /// The second-order vector, which must not be null, feeds the four overrides.
        /// </summary>
        internal SecondOrderElementResult(Element element, FEAVector firstOrderLocalDeformations, FEAVector
            secondOrderLocalDeformations, IEnumerable<ElementLoad> elementLoads,
            IEnumerable<DistributedDestabilizingElementLoad> destabilizingElementLoads)
            : base(element, firstOrderLocalDeformations, elementLoads, destabilizingElementLoads)
        {
            SecondOrderLocalDeformations = secondOrderLocalDeformations ?? throw new ArgumentNullException(nameof(secondOrderLocalDeformations));
        }

        /// <summary>
        /// Read only by this class's own GetDeformationVectorForShapeFunction.
        /// </summary>
        private FEAVector SecondOrderLocalDeformations { get; }

        public override double GetStrongAxisDeflection(double x)
        {
            if (double.IsNaN(x) || Math.Round(x, 10) < 0 || Math.Round(x, 10) > Math.Round(Element.Length, 10))
                throw new ArgumentOutOfRangeException(nameof(x), $"'{x}' is not a valid input");

            if (Element.StrongAxisDeflectionShapeFunction == null)
                return 0;
            // This call resolves to the private lookup declared in this class, so the values come
            // from the second-order vector.
            var deformationVector = GetDeformationVectorForShapeFunction(Element.StrongAxisDeflectionShapeFunction);
            var effectResult = -(deformationVector * Element.StrongAxisDeflectionShapeFunction.GetShapeFunction(x));
            foreach (var localLoad in ElementLoads)
            {
                effectResult += localLoad.GetPartikularStrongAxisDeflection(x);
            }
            return effectResult;
        }

        public override double GetStrongAxisBendingMoment(double x)
        {
            if (double.IsNaN(x) || Math.Round(x, 10) < 0 || Math.Round(x, 10) > Math.Round(Element.Length, 10))
                throw new ArgumentOutOfRangeException(nameof(x), $"'{x}' is not a valid input");

            if (Element.StrongAxisDeflectionShapeFunction == null)
                return 0;

            var deformationVector = GetDeformationVectorForShapeFunction(Element.StrongAxisDeflectionShapeFunction);
            var result = Element.Material.YoungsModulus * Element.CrossSection.StrongAxisMomentOfInertia * (deformationVector * Element.StrongAxisDeflectionShapeFunction.GetSecondDerivativeOfShapeFunction(x));
            foreach (var localLoad in ElementLoads)
            {
                result += localLoad.GetPartikularStrongAxisBendingMoment(x);
            }
            return result;
        }

        public override double GetWeakAxisDeflection(double x)
        {
            if (double.IsNaN(x) || Math.Round(x, 10) < 0 || Math.Round(x, 10) > Math.Round(Element.Length, 10))
                throw new ArgumentOutOfRangeException(nameof(x), $"'{x}' is not a valid input");

            if (Element.WeakAxisDeflectionShapeFunction == null)
                return 0;

            var deformationVector = GetDeformationVectorForShapeFunction(Element.WeakAxisDeflectionShapeFunction);
            var effectResult = -(deformationVector * Element.WeakAxisDeflectionShapeFunction.GetShapeFunction(x));
            foreach (var localLoad in ElementLoads)
            {
                effectResult += localLoad.GetPartikularWeakAxisDeflection(x);
            }
            return effectResult;
        }

        public override double GetWeakAxisBendingMoment(double x)
        {
            if (double.IsNaN(x) || Math.Round(x, 10) < 0 || Math.Round(x, 10) > Math.Round(Element.Length, 10))
                throw new ArgumentOutOfRangeException(nameof(x), $"'{x}' is not a valid input");

            if (Element.WeakAxisDeflectionShapeFunction == null)
                return 0;

            var deformationVector = GetDeformationVectorForShapeFunction(Element.WeakAxisDeflectionShapeFunction);
            var result = Element.Material.YoungsModulus * Element.CrossSection.WeakAxisMomentOfInertia * (deformationVector * Element.WeakAxisDeflectionShapeFunction.GetSecondDerivativeOfShapeFunction(x));
            foreach (var localLoad in ElementLoads)
            {
                result += localLoad.GetPartikularWeakAxisBendingMoment(x);
            }
            return result;
        }

        #region Private methods
        /// <summary>
        /// This method has the same name as the base method but is a separate private method. Only
        /// the overrides in this class call it; inherited getters such as GetStrongAxisRotation
        /// keep using the first-order vector.
        /// </summary>
        private FEAVector GetDeformationVectorForShapeFunction(ShapeFunction shapeFunction)
        {
            var VectorValues = Vector<double>.Build.Dense(shapeFunction.DegreesOfFreedom.Count);

            for (int i = 0; i < shapeFunction.DegreesOfFreedom.Count; i++)
            {
                VectorValues[i] = SecondOrderLocalDeformations[shapeFunction.DegreesOfFreedom[i]];
            }

            return new FEAVector(VectorValues, shapeFunction.DegreesOfFreedom);
        }
        #endregion
    }
}

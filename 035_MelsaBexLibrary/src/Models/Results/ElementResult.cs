/*
 * Evaluates deformations and internal forces at a position x along one solved element, measured
 * from its start and limited to the element length. Most getters check x, then take the element's
 * local deformation values for the degrees of freedom of one shape function. They combine those
 * values with the shape function or one of its derivatives at x, scale by stiffness when a force
 * is wanted, and add each element load's particular solution at x. Deflection, rotation, bending
 * and shear about one axis share that axis's deflection shape function. Elongation and normal
 * force share the elongation function, and all torsion quantities use the twist function.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.FEA;
using MelsaBex.Library.FEA.ShapeFunctions;
using MelsaBex.Library.Models.CrossSections;
using MelsaBex.Library.Models.Loads;

namespace MelsaBex.Library.Models.Results
{
    /// <summary>
    /// Pairs an element with its loads and its solved local deformations. Only the deflection and
    /// bending-moment getters are virtual, so a subclass can replace just those.
    /// </summary>
    public class ElementResult: IElementNonLinearSettings
    {
        /// <summary>
        /// Every argument must be non-null. The getters index localDeformations by each degree of
        /// freedom of the element's shape functions, so the vector must contain all of them.
        /// </summary>
        internal ElementResult(Element element, FEAVector localDeformations, IEnumerable<ElementLoad> elementLoads, IEnumerable<DistributedDestabilizingElementLoad> destabilizingElementLoads)
        {
            Element = element ?? throw new ArgumentNullException(nameof(element));
            ElementLoads = elementLoads ?? throw new ArgumentNullException(nameof(elementLoads));
            LocalDeformations = localDeformations ?? throw new ArgumentNullException(nameof(localDeformations));
            DestabilizingElementLoads = destabilizingElementLoads ?? throw new ArgumentNullException(nameof(destabilizingElementLoads));
        }
        #region Properties and Internal Memory

        public Element Element { get; }

        public IEnumerable<ElementLoad> ElementLoads { get; }

        public IEnumerable<DistributedDestabilizingElementLoad> DestabilizingElementLoads { get; }

        /// <summary>
        /// Private and read only through GetDeformationVectorForShapeFunction below, so a subclass
        /// cannot reach these values and has to keep its own vector.
        /// </summary>
        private FEAVector LocalDeformations { get; }
        #endregion

        #region Get
        public double GetElongation(double x)
        {
            // Rounding to 10 decimals absorbs floating-point noise at the end point: with Length
            // 3, x = 3.00000000001 rounds to 3 and is accepted.
            if (double.IsNaN(Math.Round(x, 10)) || x < 0 || Math.Round(x, 10) > Math.Round(Element.Length, 10))
                throw new ArgumentOutOfRangeException(nameof(x), $"'{x}' is not a valid input");
            // With no elongation shape function the result is zero and the element loads are not
            // consulted.
            if (Element.ElongationShapeFunction == null)
                return 0;

            var deformationVector = GetDeformationVectorForShapeFunction(Element.ElongationShapeFunction);
            // The FEAVector product with the shape function values at x yields a scalar that
            // interpolates the nodal values; the loads' particular parts are then added.
            var result = deformationVector * Element.ElongationShapeFunction.GetShapeFunction(x);

            foreach (var localLoad in ElementLoads)
            {
                result += localLoad.GetPartikularElongation(x);
            }

            return result;
        }

        public virtual double GetStrongAxisDeflection(double x)
        {
            if (double.IsNaN(x) || Math.Round(x, 10) < 0 || Math.Round(x, 10) > Math.Round(Element.Length, 10))
                throw new ArgumentOutOfRangeException(nameof(x), $"'{x}' is not a valid input");

            if (Element.StrongAxisDeflectionShapeFunction == null)
                return 0;

            var deformationVector = GetDeformationVectorForShapeFunction(Element.StrongAxisDeflectionShapeFunction);
            // Only the interpolated part is negated; each load's particular deflection is added
            // exactly as the load returns it.
            var effectResult = -(deformationVector * Element.StrongAxisDeflectionShapeFunction.GetShapeFunction(x));

            foreach (var localLoad in ElementLoads)
            {
                effectResult += localLoad.GetPartikularStrongAxisDeflection(x);
            }

            return effectResult;
        }

        public virtual double GetWeakAxisDeflection(double x)
        {
            if (double.IsNaN(x) || Math.Round(x, 10) < 0 || Math.Round(x, 10) > Math.Round(Element.Length, 10))
                throw new ArgumentOutOfRangeException(nameof(x), $"'{x}' is not a valid input");

            if (Element.WeakAxisDeflectionShapeFunction == null)
                return 0;

            var deformationVector = GetDeformationVectorForShapeFunction(Element.WeakAxisDeflectionShapeFunction);
            var result = -(deformationVector * Element.WeakAxisDeflectionShapeFunction.GetShapeFunction(x));

            foreach (var localLoad in ElementLoads)
            {
                result += localLoad.GetPartikularWeakAxisDeflection(x);
            }

            return result;
        }

        public double GetStrongAxisRotation(double x)
        {
            if (double.IsNaN(x) || Math.Round(x, 10) < 0 || Math.Round(x, 10) > Math.Round(Element.Length, 10))
                throw new ArgumentOutOfRangeException(nameof(x), $"'{x}' is not a valid input");

            if (Element.StrongAxisDeflectionShapeFunction == null)
                return 0;

            var deformationVector = GetDeformationVectorForShapeFunction(Element.StrongAxisDeflectionShapeFunction);
            // Rotation uses the first derivative of the deflection shape function and the same
            // sign convention as the deflection.
            var result = -(deformationVector * Element.StrongAxisDeflectionShapeFunction.GetFirstDerivateOfShapeFunction(x));

            foreach (var localLoad in ElementLoads)
            {
                result += localLoad.GetPartikularStrongAxisRotation(x);
            }

            return result;
        }

        public double GetWeakAxisRotation(double x)
        {
            if (double.IsNaN(x) || Math.Round(x, 10) < 0 || Math.Round(x, 10) > Math.Round(Element.Length, 10))
                throw new ArgumentOutOfRangeException(nameof(x), $"'{x}' is not a valid input");

            if (Element.WeakAxisDeflectionShapeFunction == null)
                return 0;

            var deformationVector = GetDeformationVectorForShapeFunction(Element.WeakAxisDeflectionShapeFunction);
            var result = -(deformationVector * Element.WeakAxisDeflectionShapeFunction.GetFirstDerivateOfShapeFunction(x));

            foreach (var localLoad in ElementLoads)
            {
                result += localLoad.GetPartikularWeakAxisRotation(x);
            }

            return result;
        }

        public virtual double GetStrongAxisBendingMoment(double x)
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

        public virtual double GetWeakAxisBendingMoment(double x)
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

        public double GetNormalForce(double x)
        {
            if (double.IsNaN(x) || Math.Round(x, 10) < 0 || Math.Round(x, 10) > Math.Round(Element.Length, 10))
                throw new ArgumentOutOfRangeException(nameof(x), $"'{x}' is not a valid input");

            if (Element.ElongationShapeFunction == null)
                return 0;
            var deformationVector = GetDeformationVectorForShapeFunction(Element.ElongationShapeFunction);
            // The normal force is E·A times the axial strain from the first derivative of the
            // elongation shape function.
            var result = Element.Material.YoungsModulus * Element.CrossSection.Area * (deformationVector * Element.ElongationShapeFunction.GetFirstDerivateOfShapeFunction(x));
            foreach (var localLoad in ElementLoads)
            {
                result += localLoad.GetPartikularNormalForce(x);
            }
            return result;
        }

        public double GetStrongAxisShearForce(double x)
        {
            if (double.IsNaN(x) || Math.Round(x, 10) < 0 || Math.Round(x, 10) > Math.Round(Element.Length, 10))
                throw new ArgumentOutOfRangeException(nameof(x), $"'{x}' is not a valid input");

            if (Element.StrongAxisDeflectionShapeFunction == null)
                return 0;

            var deformationVector = GetDeformationVectorForShapeFunction(Element.StrongAxisDeflectionShapeFunction);
            var result = Element.Material.YoungsModulus * Element.CrossSection.StrongAxisMomentOfInertia * (deformationVector * Element.StrongAxisDeflectionShapeFunction.GetThrirdDerivativeOfShapeFunction(x));

            foreach (var localLoad in ElementLoads)
            {
                result += localLoad.GetPartikularStrongAxisShearForce(x);
            }
            return result;
        }

        public double GetWeakAxisShearForce(double x)
        {
            if (double.IsNaN(x) || Math.Round(x, 10) < 0 || Math.Round(x, 10) > Math.Round(Element.Length, 10))
                throw new ArgumentOutOfRangeException(nameof(x), $"'{x}' is not a valid input");

            if (Element.WeakAxisDeflectionShapeFunction == null)
                return 0;

            var deformationVector = GetDeformationVectorForShapeFunction(Element.WeakAxisDeflectionShapeFunction);
            var result = Element.Material.YoungsModulus * Element.CrossSection.WeakAxisMomentOfInertia * (deformationVector * Element.WeakAxisDeflectionShapeFunction.GetThrirdDerivativeOfShapeFunction(x));

            foreach (var localLoad in ElementLoads)
            {
                result += localLoad.GetPartikularWeakAxisShearForce(x);
            }
            return result;
        }
        public double GetTorsion(double x)
        {
            // Both parts check x themselves, so an out-of-range x throws from the Saint-Venant
            // call before warping is computed.
            var torsion = GetSaintVenartTorsion(x);
            var warping = GetWarpingTorsion(x);

            return torsion + warping;
        }
        public double GetSaintVenartTorsion(double x)
        {
            if (double.IsNaN(x) || Math.Round(x, 10) < 0 || Math.Round(x, 10) > Math.Round(Element.Length, 10))
                throw new ArgumentOutOfRangeException(nameof(x), $"'{x}' is not a valid input");

            if (Element.TwistShapeFunction == null)
                return 0;

            var deformationVector = GetDeformationVectorForShapeFunction(Element.TwistShapeFunction);

            double result;
            // A cubic twist function gets its own branch, which dots the deformation values with
            // four coefficients built from the element length.
            if (Element.TwistShapeFunction is CubicShapeFunction shapeFunction)
            {
                var vector = Vector<double>.Build.Dense(4);
                vector[0] = -(6d / 5) / Element.Length;
                vector[1] = -0.1;
                vector[2] = +(6d / 5) / Element.Length;
                vector[3] = -0.1;

                List<DegreeOfFreedom> list = new()
                {
                    shapeFunction.DegreesOfFreedom.First(item => item.Node == Element.StartNode && item.Type == Enums.DegreeOfFreedomType.XRotation),
                    shapeFunction.DegreesOfFreedom.First(item => item.Node == Element.StartNode && item.Type == Enums.DegreeOfFreedomType.Warping),
                    shapeFunction.DegreesOfFreedom.First(item => item.Node == Element.EndNode && item.Type == Enums.DegreeOfFreedomType.XRotation),
                    shapeFunction.DegreesOfFreedom.First(item => item.Node == Element.EndNode && item.Type == Enums.DegreeOfFreedomType.Warping)
                };

                DegreeOfFreedomCollection degreeOfFreedomCollection = new(list);
                FEAVector shapeFunctionVector = new(vector, degreeOfFreedomCollection);

                // With L = 2 the coefficients are -0.6, -0.1, 0.6 and -0.1. Nothing in this
                // expression varies with x, so the branch returns the same value anywhere on the
                // element.
                result = Element.Material.ShearModulus * Element.CrossSection.TorsionalConstant * (deformationVector.GetVector() * vector);
            }
            else
            {
                // For other twist functions the torque is G·J times the rate of twist from the
                // first derivative.
                result = Element.Material.ShearModulus * Element.CrossSection.TorsionalConstant * (deformationVector * Element.TwistShapeFunction.GetFirstDerivateOfShapeFunction(x));
            }

            foreach (var localLoad in ElementLoads)
            {
                // Each particular torsion is subtracted and the total is then negated, so the net
                // result is minus the interpolated torque plus the particulars. For example, 5 and
                // a particular of 2 give 5 − 2 = 3, which is returned as −3.
                result -= localLoad.GetPartikularTorsion(x);
            }

            return -result;
        }
        public double GetWarpingTorsion(double x)
        {
            if (double.IsNaN(x) || Math.Round(x, 10) < 0 || Math.Round(x, 10) > Math.Round(Element.Length, 10))
                throw new ArgumentOutOfRangeException(nameof(x), $"'{x}' is not a valid input");

            if (Element.TwistShapeFunction == null)
                return 0;

            var result = 0d;
            // Only thin-walled cross sections carry a warping constant. Every other section gives
            // zero warping torsion, and element loads are never added here.
            if (Element.CrossSection is ThinWalledCrossSection ThinWalledCrossSection)
            {
                var deformationVector = GetDeformationVectorForShapeFunction(Element.TwistShapeFunction);
                // This is negated again on return, so the caller receives E·Iw times the third
                // derivative of the twist.
                result = -Element.Material.YoungsModulus * ThinWalledCrossSection.WarpingConstant *
                    (deformationVector * Element.TwistShapeFunction.GetThrirdDerivativeOfShapeFunction(x));
            }

            return -result;
        }
        public double GetBiMoment(double x)
        {
            if (double.IsNaN(x) || Math.Round(x, 10) < 0 || Math.Round(x, 10) > Math.Round(Element.Length, 10))
                throw new ArgumentOutOfRangeException(nameof(x), $"'{x}' is not a valid input");

            if (Element.TwistShapeFunction == null)
                return 0;

            if (Element.CrossSection is ThinWalledCrossSection ThinWalledCrossSection)
            {
                var deformationVector = GetDeformationVectorForShapeFunction(Element.TwistShapeFunction);
                // The bimoment is −E·Iw times the second derivative of the twist. Load particulars
                // are not added, and the result is zero for sections that are not thin-walled.
                return -Element.Material.YoungsModulus * ThinWalledCrossSection.WarpingConstant *
                    (deformationVector * Element.TwistShapeFunction.GetSecondDerivativeOfShapeFunction(x));
            }
            return 0;
        }
        #endregion Get

        #region Private methods

        /// <summary>
        /// Reads the stored deformation for each of the shape function's degrees of freedom, in
        /// that function's order, so the product with the shape function values pairs the terms one
        /// to one. This method is private and not virtual, so base-class getters always read the
        /// first-order vector.
        /// </summary>
        private FEAVector GetDeformationVectorForShapeFunction(ShapeFunction shapeFunction)
        {
            var VectorValues = Vector<double>.Build.Dense(shapeFunction.DegreesOfFreedom.Count);

            for (int i = 0; i < shapeFunction.DegreesOfFreedom.Count; i++)
            {
                VectorValues[i] = LocalDeformations[shapeFunction.DegreesOfFreedom[i]];
            }

            return new FEAVector(VectorValues, shapeFunction.DegreesOfFreedom);
        }
        #endregion
    }
}

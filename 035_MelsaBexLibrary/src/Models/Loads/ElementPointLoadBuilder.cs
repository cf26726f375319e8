/*
 * Builds point forces and point moments on one element through a chain of step interfaces: set the
 * element, then a magnitude with a load type, then a location, then call Build or
 * BuildDestabilizingLoad. Each setter stores its value in a nullable field on the same instance
 * and returns that instance typed as the next step, so the calls follow that order. Calling a
 * setter again overwrites the earlier value. Build picks the concrete load class from the stored
 * load type and gives it a global equivalent nodal load vector. That vector comes from the
 * element's shape functions, its condensation and its transformation matrix.
 */
using MelsaBex.Library;
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA;
using System;

namespace MelsaBex.Library.Models.Loads
{
    /// <summary>
    /// Implements every step interface itself, so each With method returns this same object under a
    /// narrower interface type.
    /// </summary>
    public class ElementPointLoadBuilder : IElementPointLoadBuilderStep1, IElementPointLoadBuilderStep2,
      IElementPointLoadBuilderStep3, IElementPointLoadBuilderStep4, IElementPointLoadBuilderStep5,
      IElementPointLoadBuilderFinalStep
    {
        /// <summary>
        /// Nullable so the build methods can tell an unset value from a real zero; each build path
        /// checks only the fields it needs.
        /// </summary>
        private Element? _element;
        private double? _forceMagnitude;
        /// <summary>
        /// Fraction of the element length measured from its start; WithLocation converts an
        /// absolute distance into this form.
        /// </summary>
        private double? _relativeLocation;
        private double? _eccentricityInLoadDirection;
        /// <summary>
        /// Set together with the magnitude; it selects both the concrete load class in Build and
        /// the shape function in GetEquivalentShapeFunction.
        /// </summary>
        private LoadType? _loadType;
        /// <summary>
        /// Only way to get an instance, since the constructor below is private.
        /// </summary>
        internal static IElementPointLoadBuilderStep1 NewBuilder()
        {
            return new ElementPointLoadBuilder();
        }

        private ElementPointLoadBuilder() { }

        public IElementPointLoadBuilderStep2 WithElement(Element element)
        {
            _element = element;
            return this;
        }

        /// <summary>
        /// Strong axis force maps to Fz, weak axis force to Fy, axial to Fx, strong axis moment to
        /// My and weak axis moment to Mz; a second call replaces both magnitude and type.
        /// </summary>
        public IElementPointLoadBuilderStep3 WithStrongAxisLoading(double load)
        {
            _forceMagnitude = load;
            _loadType = LoadType.Fz;
            return this;
        }

        public IElementPointLoadBuilderStep3 WithWeakAxisLoading(double load)
        {
            _forceMagnitude = load;
            _loadType = LoadType.Fy;
            return this;
        }

        public IElementPointLoadBuilderStep3 WithAxialLoading(double load)
        {
            _forceMagnitude = load;
            _loadType = LoadType.Fx;
            return this;
        }

        public IElementPointLoadBuilderStep3 WithStrongAxisMoment(double load)
        {
            _forceMagnitude = load;
            _loadType = LoadType.My;
            return this;
        }

        public IElementPointLoadBuilderStep3 WithWeakAxisMoment(double load)
        {
            _forceMagnitude = load;
            _loadType = LoadType.Mz;
            return this;
        }

        public IElementPointLoadBuilderStep4 WithRelativeLocation(double relativeLocation)
        {
            _relativeLocation = relativeLocation;
            return this;
        }

        /// <summary>
        /// Needs WithElement to have run first, because the element length converts the distance;
        /// e.g. length 4.0 and location 1.0 give a relative location of 0.25.
        /// </summary>
        public IElementPointLoadBuilderStep4 WithLocation(double location)
        {
            if (_element == null) throw new Exception("_element is not set");
            // Both sides are rounded to six decimals, so length 5.0 and location 5.0000004 both
            // round to 5.0 and pass, giving a relative location of about 1.0.
            if (Math.Round(_element.Length, 6) < Math.Round(location, 6)) throw new Exception("Location is outside of element");
            _relativeLocation = location / _element.Length;
            return this;
        }

        /// <summary>
        /// Only BuildDestabilizingLoad reads this value; Build ignores it.
        /// </summary>
        public IElementPointLoadBuilderFinalStep WithEccentricityInLoadDirection(double eccentricityInLoadDirection)
        {
            _eccentricityInLoadDirection = eccentricityInLoadDirection;
            return this;
        }

        /// <summary>
        /// Needs element, magnitude and location as well as the load type; a load type outside the
        /// five handled values throws NotImplementedException.
        /// </summary>
        public ElementLoad Build()
        {
            if (_loadType == null) throw new Exception("_loadType is not set");
            return (_loadType.Value) switch
            {
                LoadType.Fx => BuildAxialPointLoad(),
                LoadType.Fy => BuildWeakAxisPointLoad(),
                LoadType.Fz => BuildStrongAxisPointLoad(),
                LoadType.My => BuildStrongAxisPointMoment(),
                LoadType.Mz => BuildWeakAxisPointMoment(),
                _ => throw new NotImplementedException(),
            };
        }

        /// <summary>
        /// Ignores the load type and computes no load vector; it passes the absolute location,
        /// relative location times element length, so 0.25 on a 4.0 element gives 1.0.
        /// </summary>
        public DestabilizingElementPointLoad BuildDestabilizingLoad()
        {
            if (_element == null) throw new Exception("_element is not set");
            if (_eccentricityInLoadDirection == null) throw new Exception("_eccentricityInLoadDirection is not set");
            if (_relativeLocation == null) throw new Exception("_relativeLocation is not set");
            if (_forceMagnitude == null) throw new Exception("_forceMagnitude is not set");
            var location = _relativeLocation.Value * _element.Length;
            var element = new DestabilizingElementPointLoad(_element, (double)_forceMagnitude!, location, _eccentricityInLoadDirection!.Value);
            return element;
        }

        /// <summary>
        /// The five private builders run the same checks and differ only in the class they create;
        /// each calls GetLoadVector, which checks the same fields again.
        /// </summary>
        private ElementPointLoad BuildStrongAxisPointLoad()
        {
            if (_element == null) throw new Exception("_element is not set");
            if (_forceMagnitude == null) throw new Exception("_forceMagnitude is not set");
            if (_relativeLocation == null) throw new Exception("_relativeLocation is not set");
            var element = new StrongAxisElementPointLoad(GetLoadVector(), _element, (double)_forceMagnitude, (double)_relativeLocation);
            return element;
        }

        private ElementPointLoad BuildWeakAxisPointLoad()
        {
            if (_element == null) throw new Exception("_element is not set");
            if (_forceMagnitude == null) throw new Exception("_forceMagnitude is not set");
            if (_relativeLocation == null) throw new Exception("_relativeLocation is not set");
            var element = new WeakAxisElementPointLoad(GetLoadVector(), _element, (double)_forceMagnitude, (double)_relativeLocation);
            return element;
        }

        private ElementLoad BuildAxialPointLoad()
        {
            if (_element == null) throw new Exception("_element is not set");
            if (_forceMagnitude == null) throw new Exception("_forceMagnitude is not set");
            if (_relativeLocation == null) throw new Exception("_relativeLocation is not set");
            var element = new AxialElementPointLoad(GetLoadVector(), _element, (double)_forceMagnitude, (double)_relativeLocation);
            return element;
        }

        private ElementLoad BuildStrongAxisPointMoment()
        {
            if (_element == null) throw new Exception("_element is not set");
            if (_forceMagnitude == null) throw new Exception("_forceMagnitude is not set");
            if (_relativeLocation == null) throw new Exception("_relativeLocation is not set");
            var element = new StrongAxisElementPointMoment(GetLoadVector(), _element, (double)_forceMagnitude, (double)_relativeLocation);
            return element;
        }

        private ElementLoad BuildWeakAxisPointMoment()
        {
            if (_element == null) throw new Exception("_element is not set");
            if (_forceMagnitude == null) throw new Exception("_forceMagnitude is not set");
            if (_relativeLocation == null) throw new Exception("_relativeLocation is not set");
            var element = new WeakAxisElementPointMoment(GetLoadVector(), _element, (double)_forceMagnitude, (double)_relativeLocation);
            return element;
        }

        /// <summary>
        /// Turns the point load into equivalent nodal loads, then runs the result through the
        /// element's CondenseLocalLoadVector and ConvertLocalToGlobal.
        /// </summary>
        private FEAVector GetLoadVector()
        {
            if (_element == null) throw new Exception("_element is not set");
            if (_forceMagnitude == null) throw new Exception("_element is not set");
            if (_relativeLocation == null) throw new Exception("_element is not set");
            // Shape functions take an absolute position, so relative 0.25 on a 4.0 element gives
            // 1.0.
            var location = _relativeLocation.Value * _element.Length;
            var localDegreesOfFreedom = _element.LocalDegreesOfFreedom;
            var relevantShapeFunction = GetEquivalentShapeFunction();
            // True for both moment types, My and Mz, which switches every entry to the shape
            // function's first derivative.
            var ratationAboutStrongAxis = (_loadType == LoadType.My || _loadType == LoadType.Mz);
            var numberOfDof = relevantShapeFunction.DegreesOfFreedom.Count;
            // Sized to all local DOFs of the element, so any entry the shape function does not
            // list stays zero.
            var localLoadVector = MathNet.Numerics.LinearAlgebra.Vector<double>.Build.Dense(localDegreesOfFreedom.Count);
            for (int i = 0; i < numberOfDof; i++)
            {
                var dof = relevantShapeFunction.DegreesOfFreedom[i];
                var shapeFuncRes = ratationAboutStrongAxis ? relevantShapeFunction.GetFirstDerivateOfShapeFunction(location)[dof] : relevantShapeFunction.GetShapeFunction(location)[dof];
                // Written at the DOF's Index in the full local vector; e.g. a magnitude of 10 and
                // a shape function value of 0.5 give 5.
                localLoadVector[dof.Index] = _forceMagnitude.Value * shapeFuncRes;
            }
            var localLoadVec = new FEAVector(localLoadVector, localDegreesOfFreedom);
            // Condensation runs in local coordinates, before the conversion to global.
            var condLocalLoadVec = _element.CondenseLocalLoadVector(localLoadVec);
            var globalLoadVec = _element.TransformationMatrix.ConvertLocalToGlobal(condLocalLoadVec);
            return globalLoadVec;
        }

        /// <summary>
        /// Moments use the deflection shape function of the matching axis, My the strong axis and
        /// Mz the weak axis; a null shape function on the element throws.
        /// </summary>
        private FEA.ShapeFunctions.ShapeFunction GetEquivalentShapeFunction()
        {
            if (_element == null) throw new Exception("_element is not set");
            if (_loadType == null) throw new Exception("_loadType is not set");
            return (_loadType!.Value) switch
            {
                LoadType.Fy => _element.WeakAxisDeflectionShapeFunction ?? throw new Exception("Element is not able to deflect about weak axis"),
                LoadType.Fz => _element.StrongAxisDeflectionShapeFunction ?? throw new Exception("Element is not able to deflect about strong axis"),
                LoadType.Fx => _element.ElongationShapeFunction ?? throw new Exception("Element is not able to deflect in the normal axis"),
                LoadType.My => _element.StrongAxisDeflectionShapeFunction ?? throw new Exception("Element is not able to deflect about strong axis"),
                LoadType.Mz => _element.WeakAxisDeflectionShapeFunction ?? throw new Exception("Element is not able to deflect about weak axis"),
                _ => throw new NotImplementedException(),
            };
        }
    }
}

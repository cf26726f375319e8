/*
 * Base for a concentrated moment applied at a point along an element. The moment and deflection
 * along the element are the sum of a simply supported beam solution and a correction from the
 * equivalent end moments. RelativeLocation times Element.Length gives the load point used by the
 * formulas. Subclasses pick the axis by supplying the moment of inertia and the equivalent end
 * moments, and route these protected helpers into their own axis overrides.
 */
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA;
using System;

namespace MelsaBex.Library.Models.Loads
{
    public abstract class ElementPointMoment : ElementLoad
    {
        internal ElementPointMoment(FEAVector loadVector, Element element, double force, double relativeLocation) : base(loadVector, element)
        {
            Force = force;
            RelativeLocation = relativeLocation;
        }

        public double Force { get; }
        public double RelativeLocation { get; }

        /// <summary>
        /// Force·x/L up to the load point and −Force·(L−x)/L beyond it, a jump of Force there; e.g.
        /// L = 4, Force = 8 and relative location 0.5 give 2 at x = 1 and −2 at x = 3. The
        /// end-moment line is then added.
        /// </summary>
        protected double GetPartikularBendingMoment(double x)
        {
            var elementLength = Element.Length;
            var location = RelativeLocation * elementLength;
            var mAlongElementX = (Force / elementLength) * x;
            if(x > location) mAlongElementX = -Force * (elementLength - x) / elementLength;
            var mAlongElementAndElementLoad = mAlongElementX + GetEquivalentBendingMoment(x);
            return mAlongElementAndElementLoad;
        }

        protected double GetPartikularDeflection(double x)
        {
            var elementLength = Element.Length;
            var location = RelativeLocation * elementLength;
            var E = Element.Material.YoungsModulus;
            var I = GetMomentOfInertia();
            var deflectionAlongElementX = (1.0 / 6.0) * Force * elementLength * x *
                (1 - (Math.Pow(x / elementLength, 2)) - 3 * Math.Pow((elementLength - location) / elementLength, 2)) / (E * I);
            // Uses >= where the moment uses >, so the load point itself takes this branch; both
            // branches give the same value there, e.g. −0.1875·F/(EI) for L = 1 and location 0.25.
            if(x >= location) deflectionAlongElementX = -(1.0 / 6.0) * Force * elementLength * (elementLength - x) *
                    (1 - Math.Pow((elementLength - x) / elementLength, 2) - 3 * Math.Pow(location / elementLength, 2)) / (E * I);
            // Removes the deflection due to the equivalent end moments.
            var deflectionAlongElementAndElementLoad = deflectionAlongElementX - GetEquivalentDeflection(x);
            return deflectionAlongElementAndElementLoad;
        }

        protected double GetPartikularRotation(double x)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Slope of the bending moment above: Force/L from the simply supported part, which is the
        /// same on both sides of the load point, less the slope of the equivalent end moments.
        /// </summary>
        protected double GetPartikularShearForce(double x)
        {
            return (Force - GetEquivalentStartMoment() - GetEquivalentEndMoment()) / Element.Length;
        }

        /// <summary>
        /// Linear from the start moment at x = 0 to minus the end moment at x = L; e.g. start 3,
        /// end 1 and L = 4 give 3 at x = 0, 1 at x = 2 and −1 at x = 4.
        /// </summary>
        private double GetEquivalentBendingMoment(double x)
        {
            return GetEquivalentStartMoment() * (Element.Length - x) / Element.Length - GetEquivalentEndMoment() * x / Element.Length;
        }

        /// <summary>
        /// Each term has the factor x together with (L − x) or (L² − x²), so the correction is zero
        /// at both ends of the element.
        /// </summary>
        private double GetEquivalentDeflection(double x)
        {
            var elementLength = Element.Length;
            var E = Element.Material.YoungsModulus;
            var I = GetMomentOfInertia();
            var equivalentDeflection = ((-1 / 6d) * x *  GetEquivalentStartMoment() * (elementLength - x) * (2 * elementLength - x)) / (elementLength * E * I);
            equivalentDeflection += (1 / 6d) * x * GetEquivalentEndMoment() * (Math.Pow(elementLength, 2) - Math.Pow(x, 2)) / (elementLength * E * I);
            return equivalentDeflection;
        }

        /// <summary>
        /// Supplied per axis by subclasses; the end moments return zero where the matching rotation
        /// is released.
        /// </summary>
        protected abstract double GetMomentOfInertia();
        protected abstract double GetEquivalentStartMoment();
        protected abstract double GetEquivalentEndMoment();
    }
}

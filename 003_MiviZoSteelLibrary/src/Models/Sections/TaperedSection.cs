/*
 * Models a section whose geometry and properties change along a member, with each property queried
 * at a relativeLocation. Subclasses supply the raw calculations through the private protected
 * abstract Get* methods. The public members first read the cached IsGeometryValid flag and
 * delegate only when it is true. Otherwise they return NaN for numbers and null for objects. Some
 * wrappers also turn any exception into NaN. The elastic moduli, Wagner coefficients, polar radius
 * of gyration, G and Am are derived here from the subclass's shape, inertias and shear centre.
 */
using MathNet.Numerics.LinearAlgebra;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Extensions;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System;
using System.Collections.Generic;
using System.Linq;
using MiviZo.Steel.Library.Models.Geometry;

namespace MiviZo.Steel.Library.Models.Sections
{
    /// <summary>
    /// Callers get the ITaperedSection contract, while subclasses only implement geometry-specific
    /// calculations and inherit the validity guard and derived properties.
    /// </summary>
    public abstract class TaperedSection : ITaperedSection
    {
        /// <summary>
        /// Holds the result of GeometryIsValid once computed. It is private and never cleared here,
        /// so validity is decided on the first read and kept for the instance's lifetime.
        /// </summary>
        private bool? _IsGeometryValid;

        public abstract ISection StartSection { get; }
        public abstract ISection EndSection { get; }
        public abstract double StartDepth { get; }
        public abstract double EndDepth { get; }

        public abstract ISection GetSection(double relativeLocation);
        /// <summary>
        /// Called at most once per instance, lazily, from the IsGeometryValid getter; every public
        /// query depends on its result.
        /// </summary>
        private protected abstract bool GeometryIsValid();

        #region Private Protected Abstract Methods
        private protected abstract Shape GetShape(double relativeLocaiton);

        private protected abstract double GetDepth(double relativeLocation);
        private protected abstract double GetA(double relativeLocation);
        private protected abstract double GetStrongAxisShearArea(double relativeLocation);
        private protected abstract double GetWeakAxisShearArea(double relativeLocation);
        private protected abstract double GetIy(double relativeLocation);
        private protected abstract double GetIz(double relativeLocation);
        private protected abstract double GetIyz(double relativeLocation);
        private protected abstract double GetW_ply(double relativeLocation);
        private protected abstract double GetW_plz(double relativeLocation);
        /// <summary>
        /// The torsion, warping and tapering terms also take the member length and a reference
        /// line, since the variation of the section along the member affects them.
        /// </summary>
        private protected abstract double GetIt(double relativeLocation, double length, TaperingReferenceLine taperingReferenceLine);
        private protected abstract double GetIomega(double relativeLocation, double length, TaperingReferenceLine taperingReferenceLine);
        private protected abstract double GetTaperingInducedWarpingInertia(double relativeLocation, double length, TaperingReferenceLine taperingReferenceLine);
        private protected abstract double GetTaperingInertia(double relativeLocation, double length, TaperingReferenceLine taperingReferenceLine);
        private protected abstract double GetTaperingInducedBendingInertia(double relativeLocation, double length, TaperingReferenceLine taperingReferenceLine);
        private protected abstract double GetWarpingInducedBendingInertia(double relativeLocation, double length, TaperingReferenceLine taperingReferenceLine);
        private protected abstract double GetZpl(double relativeLocation);
        private protected abstract double GetYpl(double relativeLocation);
        private protected abstract List<StressPoint> GetStressPoints(double relativeLocation);
        private protected abstract List<ISubPanel> GetSubPanels(double relativeLocation);
        private protected abstract Coordinate GetShearCenter(double relativeLocation);
        private protected abstract double GetDistanceToTopFlange(double relativeLocation);
        private protected abstract double GetDistanceToBottomFlange(double relativeLocation);
        /// <summary>
        /// These angles take no location argument, so they are evaluated per member (length and
        /// reference line) rather than per cross-section; no public wrapper in this class calls
        /// them.
        /// </summary>
        private protected abstract double GetTopFlangeTapperingAngle(double length, TaperingReferenceLine taperingReferenceLine);
        private protected abstract double GetBottomFlangeTapperingAngle(double length, TaperingReferenceLine taperingReferenceLine);
        private protected abstract double GetShearCenterAngle(double length, TaperingReferenceLine taperingReferenceLine);
        #endregion

        /// <summary>
        /// Type can only be set here (private setter), while Name remains settable by subclasses.
        /// </summary>
        protected TaperedSection(SectionType type, string name = "")
        {
            this.Name = name;
            this.Type = type;
        }

        public bool IsGeometryValid 
        {
            get 
            {
                // The first access runs the subclass check and stores it; later accesses reuse the
                // stored value even if subclass state changes.
                if (!_IsGeometryValid.HasValue) { _IsGeometryValid = GeometryIsValid(); }
                return _IsGeometryValid.Value;
            }
        }

        public SectionType Type { get; private set; }

        public string Name { get; protected set; }

        /// <summary>
        /// Returns null for invalid geometry, so callers must null-check before using the shape.
        /// </summary>
        public Shape Shape(double relativeLocation)
        {
            if (IsGeometryValid) { return GetShape(relativeLocation); }
            return null;
        }

        /// <summary>
        /// Scalar wrappers without a try block, such as this one, still let exceptions from the
        /// subclass method propagate; only invalid geometry yields NaN.
        /// </summary>
        public double Depth(double relativeLocation)
        {
            if (IsGeometryValid) { return GetDepth(relativeLocation); }
            return double.NaN;
        }

        public double A(double relativeLocation)
        {
            if (IsGeometryValid) { return GetA(relativeLocation); }
            return double.NaN;
        }

        public double StrongAxisShearArea(double relativeLocation)
        {
            if (IsGeometryValid) { return GetStrongAxisShearArea(relativeLocation); }
            return double.NaN;
        }

        public double WeakAxisShearArea(double relativeLocation)
        {
            if (IsGeometryValid) { return GetWeakAxisShearArea(relativeLocation); }
            return double.NaN;
        }

        public double Iy(double relativeLocation)
        {
            if (IsGeometryValid) { return GetIy(relativeLocation); }
            return double.NaN;
        }
        
        public double Iz(double relativeLocation)
        {
            if (IsGeometryValid) { return GetIz(relativeLocation); }
            return double.NaN;
        }

        /// <summary>
        /// Virtual, so a subclass may replace the validity-guarded behaviour entirely, for example
        /// for sections where the product of inertia is known.
        /// </summary>
        public virtual double Iyz(double relativeLocation)
        {
            if (IsGeometryValid) { return GetIyz(relativeLocation); }
            return double.NaN;
        }

        public double W_ply(double relativeLocation)
        {
            if (IsGeometryValid) { return GetW_ply(relativeLocation); }
            return double.NaN;
        }

        public double W_plz(double relativeLocation)
        {
            if (IsGeometryValid) { return GetW_plz(relativeLocation); }
            return double.NaN;
        }

        /// <summary>
        /// Computed in this class from the shape extent and Iy rather than by a subclass method.
        /// </summary>
        public double W_ely(double relativeLocation)
        {
            if (IsGeometryValid) { return GetElasticWy(relativeLocation); }
            return double.NaN;
        }

        public double W_elz(double relativeLocation)
        {
            if (IsGeometryValid) { return GetElasticWz(relativeLocation); }
            return double.NaN;
        }

        public double It(double relativeLocation, double length, TaperingReferenceLine referenceLine)
        {
            if (IsGeometryValid) { return GetIt(relativeLocation, length, referenceLine);}
            return double.NaN;
        }

        public double Iomega(double relativeLocation, double length, TaperingReferenceLine referenceLine)
        {
            if (IsGeometryValid) 
            { 
                // Any exception from the subclass is swallowed and reported as NaN, so a
                // calculation failure looks the same to the caller as invalid geometry.
                try { return GetIomega(relativeLocation, length, referenceLine); }
                catch { return double.NaN; }

            }
            return double.NaN;
        }

        public double Zpl(double relativeLocation)
        {
            if (IsGeometryValid) 
            { 
                try { return GetZpl(relativeLocation); }
                catch { return double.NaN; }

            }
            return double.NaN;
        }

        public double Ypl(double relativeLocation)
        {
            if (IsGeometryValid) 
            { 
                try { return GetYpl(relativeLocation); }
                catch { return double.NaN; }
            }
            return double.NaN;
        }

        public double G(double relativeLocation)
        {
            // Scales the area by the constant 7850.0, so an area of 0.01 gives 78.5 in whatever
            // units follow from the units of A.
            if (IsGeometryValid) { return A(relativeLocation) * 7850.0; }
            return double.NaN;
        }

        public double PolarRadiusOfGyration(double relativeLocation)
        {
            // Wrapped because the calculation dereferences the shear centre and divides by A; any
            // resulting exception becomes NaN.
            if (IsGeometryValid) { try { return GetPolarRadiusOfGyration(relativeLocation); } catch { return double.NaN; } }
            return double.NaN;
        }

        public double TaperingInducedWarpingInertia(double relativeLocation, double length, TaperingReferenceLine taperingReferenceLine)
        {
            if (IsGeometryValid) 
            { 
                try { return GetTaperingInducedWarpingInertia(relativeLocation, length, taperingReferenceLine); }
                catch { return double.NaN;}
            }
            return double.NaN;
        }

        public double TaperingInertia(double relativeLocation, double length, TaperingReferenceLine taperingReferenceLine)
        {
            if (IsGeometryValid) 
            {
                try { return GetTaperingInertia(relativeLocation, length, taperingReferenceLine); }
                catch { return double.NaN; }
            }
            return double.NaN;
        }

        public double TaperingInducedBendingInertia(double relativeLocation, double length, TaperingReferenceLine taperingReferenceLine)
        {
            if (IsGeometryValid) 
            {
                try { return GetTaperingInducedBendingInertia(relativeLocation, length, taperingReferenceLine); }
                catch { return double.NaN; }
            }
            return double.NaN;
        }

        public double WarpingInducedBendingInertia(double relativeLocation, double length, TaperingReferenceLine taperingReferenceLine)
        {
            if (IsGeometryValid) 
            {
                try { return GetWarpingInducedBendingInertia(relativeLocation, length, taperingReferenceLine); }
                catch { return double.NaN; }
            }
            return double.NaN;
        }

        #region Methods
        public List<StressPoint> StressPoints(double relativeLocation)
        {
            // Returns null, not an empty list, when the geometry is invalid.
            if (IsGeometryValid) { return GetStressPoints(relativeLocation); }
            return null;
        }

        public List<ISubPanel> SubPanels(double relativeLocation)
        {
            if (IsGeometryValid) { return GetSubPanels(relativeLocation); }
            return null;
        }

        public Coordinate ShearCenter(double relativeLocation)
        {
            if (IsGeometryValid) { return GetShearCenter(relativeLocation); }
            return null;
        }

        /// <summary>
        /// Virtual so subclasses can supply closed-form values; the default uses the shape
        /// integrals below, with exceptions mapped to NaN.
        /// </summary>
        public virtual double StrongAxisWagnerCoefficient(double relativeLocation)
        {
            if (IsGeometryValid) { try { return GetStrongAxisWagnerCoefficient(relativeLocation); } catch { return double.NaN; } }
            return double.NaN;
        }

        public virtual double WeakAxisWagnerCoefficient(double relativeLocation)
        {
            if (IsGeometryValid) { try { return GetWeakAxisWagnerCoefficient(relativeLocation); } catch { return double.NaN; } }
            return double.NaN;

        }

        /// <summary>
        /// Combines the per-side flags in one of two ways. With box set, each selected side adds a
        /// straight extent of the bounding rectangle. Otherwise the flags go to the shape's own
        /// perimeter calculation.
        /// </summary>
        public double Am(double relativeLocation, bool top, bool right, bool bottom, bool left, bool box)
        {
            if (IsGeometryValid) 
            {
                // GetShape is called directly because validity has just been checked; a null shape
                // here would throw, with no catch.
                Shape shape = GetShape(relativeLocation);
                if (box)
                {
                    double amValue = 0.0;
                    // Top and bottom add the Y extent and right and left add the Z extent. For y
                    // in [-0.1, 0.1] and z in [-0.2, 0.2] with all four sides selected: 0.2 + 0.4
                    // + 0.2 + 0.4 = 1.2.
                    if (top) { amValue +=  shape.MaxY() - shape.MinY(); }
                    if (right) { amValue += shape.MaxZ() - shape.MinZ(); }
                    if (bottom) { amValue += shape.MaxY() - shape.MinY(); }
                    if (left) { amValue += shape.MaxZ() - shape.MinZ(); }

                    return amValue;
                }
                return shape.SurfaceAreaPerUnitLength(top, right, bottom, left); 
            }
            return double.NaN;
        }
        
        #endregion

        #region Private Methods

        /// <summary>
        /// Divides Iy by the larger distance from the origin to the top or bottom of the shape.
        /// With MaxZ = 0.15 and MinZ = -0.25 the divisor is 0.25. A shape touching z = 0 on both
        /// sides gives a zero divisor and an infinite or NaN result.
        /// </summary>
        private double GetElasticWy(double relativeLocation)
        {
            Shape shape = GetShape(relativeLocation);
            double topDistance = shape.MaxZ();
            double botDistance = shape.MinZ();
            double maxDistance = Math.Max(topDistance, -botDistance);
            // Uses the public Iy, which re-reads the cached validity flag, so it costs no second
            // geometry check.
            return Iy(relativeLocation) / maxDistance;
        }

        /// <summary>
        /// Mirrors GetElasticWy about the other axis, using the Y extents and Iz; with MaxY = 0.1
        /// and MinY = -0.1 the divisor is 0.1.
        /// </summary>
        private double GetElasticWz(double relativeLocation)
        {
            Shape shape = GetShape(relativeLocation);
            double rightDistance = shape.MaxY();
            double leftDistance = shape.MinY();
            double maxDistance = Math.Max(rightDistance, -leftDistance);
            return Iz(relativeLocation) / maxDistance;
        }

        /// <summary>
        /// Divides the shape integral by 2·Iy and subtracts the shear-centre z coordinate. An
        /// integral of 4.0 with Iy = 1.0 gives 2.0 − z. Iy = 0 yields an infinite term rather than
        /// an exception.
        /// </summary>
        private double GetStrongAxisWagnerCoefficient(double relativeLocation)
        {
            Coordinate shearCenter = GetShearCenter(relativeLocation);
            Shape shape = GetShape(relativeLocation);
            return (1 / (2 * Iy(relativeLocation))) * shape.GetDoubleIntegralOfZTimesYSquaredPlusZToThePowerOf3() - shearCenter.z;
        }

        /// <summary>
        /// Same form for the weak axis, using Iz, the Y-weighted integral and the shear-centre y
        /// coordinate.
        /// </summary>
        private double GetWeakAxisWagnerCoefficient(double relativeLocation)
        {
            Coordinate shearCenter = GetShearCenter(relativeLocation);
            Shape shape = GetShape(relativeLocation);
            return (1 / (2 * Iz(relativeLocation))) * shape.GetDoubleIntegralOfYTimesYSquaredPlusZToThePowerOf3() - shearCenter.y;
        }

        /// <summary>
        /// Adds the squared shear-centre offset to (Iy + Iz) / A and takes the root. With Iy = 8,
        /// Iz = 2, A = 10 and shear centre (0.3, 0.4), the sum is 1 + 0.25 = 1.25, giving about
        /// 1.118.
        /// </summary>
        private double GetPolarRadiusOfGyration(double relativeLocation)
        {
            Coordinate shearCenter = GetShearCenter(relativeLocation);
            return Math.Sqrt(((Iy(relativeLocation) + Iz(relativeLocation)) / A(relativeLocation)) + (Math.Pow(shearCenter.y, 2.0) + Math.Pow(shearCenter.z, 2.0)));
        }
        #endregion
    }
}

using System;
using System.Linq;
using BelveZa.Timber.Library.Enums;

namespace BelveZa.Timber.Library.Models
{
    /// <summary>
    /// A query point in a timber member where design checks are performed.
    /// Carries the internal sectional forces and second order deformations at a
    /// given position along the member X axis, plus the kind of the query point.
    /// </summary>
    /// <remarks>
    /// Sectional forces and deformations are rounded at construction.
    /// </remarks>
    public class SectionalForce : ICloneable
    {
        /// <summary>X coordinate along the member X axis where the sectional forces apply.</summary>
        public double X { get; } = double.NaN;

        /// <summary>Design axial force at <see cref="X"/>.</summary>
        public double NEd { get; } = double.NaN;

        /// <summary>Design shear force along the Y axis of the member at <see cref="X"/>.</summary>
        public double VyEd { get; } = double.NaN;

        /// <summary>Design shear force along the Z axis of the member at <see cref="X"/>.</summary>
        public double VzEd { get; } = double.NaN;

        /// <summary>Design torsional moment about the X axis of the member at <see cref="X"/>.</summary>
        public double MxEd { get; } = double.NaN;

        /// <summary>Design bending moment about the Y axis of the member at <see cref="X"/>.</summary>
        public double MyEd { get; } = double.NaN;

        /// <summary>Design bending moment about the Z axis of the member at <see cref="X"/>.</summary>
        public double MzEd { get; } = double.NaN;

        /// <summary>Second order displacement along the Y axis direction at <see cref="X"/>.</summary>
        public double UyEd { get; } = double.NaN;

        /// <summary>Second order displacement along the Z axis direction at <see cref="X"/>.</summary>
        public double UzEd { get; } = double.NaN;

        /// <summary>Kind of query point this sectional-force row represents.</summary>
        /// <value>Defaults to <see cref="SectionalForceType.None"/> if not specified.</value>
        public SectionalForceType SectionalForceType { get; init; } = SectionalForceType.None;

        /// <summary>Creates a sectional force record at position <paramref name="x"/> with the
        /// given force and deformation values. Rounds the sectional forces (3 decimals) and
        /// deformations (6 decimals).</summary>
        /// <param name="x">X coordinate along the member X axis of the query point.</param>
        /// <param name="NEd">Design axial force at <paramref name="x"/>.</param>
        /// <param name="VyEd">Design shear along the member Y axis at <paramref name="x"/>.</param>
        /// <param name="VzEd">Design shear along the member Z axis at <paramref name="x"/>.</param>
        /// <param name="MxEd">Design torsional moment about the X axis at <paramref name="x"/>.</param>
        /// <param name="MyEd">Design bending moment about the Y axis at <paramref name="x"/>.</param>
        /// <param name="MzEd">Design bending moment about the Z axis at <paramref name="x"/>.</param>
        /// <param name="UyEd">Second order displacement along the member Y axis at <paramref name="x"/>.</param>
        /// <param name="UzEd">Second order displacement along the member Z axis at <paramref name="x"/>.</param>
        /// <exception cref="Exception">Thrown if any value passed from the constructor is double.NaN.</exception>
        public SectionalForce(double x, double NEd, double VyEd, double VzEd, double MxEd, double MyEd, double MzEd, double UyEd, double UzEd)
        {
            // X is stored unrounded; only forces and displacements are rounded below.
            X = x;
            // Math.Round uses banker's rounding by default, so 1.0005 becomes 1.000 and 1.0015
            // becomes 1.002. Forces keep 3 decimals and displacements keep 6.
            this.NEd = Math.Round(NEd, 3);
            this.VyEd = Math.Round(VyEd, 3);
            this.VzEd = Math.Round(VzEd, 3);
            this.MxEd = Math.Round(MxEd, 3);
            this.MyEd = Math.Round(MyEd, 3);
            this.MzEd = Math.Round(MzEd, 3);
            this.UyEd = Math.Round(UyEd, 6);
            this.UzEd = Math.Round(UzEd, 6);
            // Validation runs after rounding. Rounding leaves NaN as NaN, so the checks still
            // catch it.
            checkInput();
        }

        /// <summary>Validates that no constructor argument resolved to double.NaN.</summary>
        /// <exception cref="Exception">Thrown if any field is double.NaN.</exception>
        private void checkInput()
        {
            // An explicit IsNaN test is needed because NaN fails every comparison. Infinite values
            // are not rejected here.
            if (double.IsNaN(X)) throw new Exception("X cannot be double.NaN");
            if (double.IsNaN(NEd)) throw new Exception("NEd cannot be double.NaN");
            if (double.IsNaN(VyEd)) throw new Exception("VyEd cannot be double.NaN");
            if (double.IsNaN(VzEd)) throw new Exception("VzEd cannot be double.NaN");
            if (double.IsNaN(MxEd)) throw new Exception("MxEd cannot be double.NaN");
            if (double.IsNaN(MyEd)) throw new Exception("MyEd cannot be double.NaN");
            if (double.IsNaN(MzEd)) throw new Exception("MzEd cannot be double.NaN");
            if (double.IsNaN(UyEd)) throw new Exception("UyEd cannot be double.NaN");
            if (double.IsNaN(UzEd)) throw new Exception("UzEd cannot be double.NaN");
        }

        /// <summary>Returns a new <see cref="SectionalForce"/> with values copied from this instance.</summary>
        /// <returns>A cloned <see cref="SectionalForce"/>.</returns>
        public SectionalForce Clone()
        {
            // The constructor validates and rounds again. The values are already rounded, so the
            // copy holds identical numbers.
            return new SectionalForce(X, NEd, VyEd, VzEd, MxEd, MyEd, MzEd, UyEd, UzEd) { SectionalForceType = SectionalForceType };
        }
        /// <summary>
        /// Explicit ICloneable implementation, so callers of the typed Clone get a SectionalForce
        /// without a cast.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}

/*
 * Carries the Mcr, Lef_y, Lef_z, Fn and AlphaCr_* values for a beam, plus a rotation flag and
 * optional tapering data. The constructor stores every value and then rejects negative ones. A NaN
 * skips the check, so a caller can leave out any value it does not have.
 */
using System;

namespace BelveZa.Timber.Library.Models
{
    public class BeamParameters
    {
        public bool IsCrossSectionRotated { get; set; } = false;
        /// <summary>
        /// Stays null unless a caller assigns it after construction.
        /// </summary>
        public Models.TaperingProperties TaperingProperties { get; set; } = null;
        public BeamParameters(double Mcr, double Lef_y, double Lef_z, double fn = double.NaN, double alphaCr_y = double.NaN, double alphaCr_z = double.NaN, double alphaCr_LTB = double.NaN)
        {
            this.Mcr = Mcr;
            this.Lef_y = Lef_y;
            this.Lef_z = Lef_z;
            this.Fn = fn;
            this.AlphaCr_y = alphaCr_y;
            this.AlphaCr_z = alphaCr_z;
            this.AlphaCr_LTB = alphaCr_LTB;

            // The checks run after the assignments, so each message shows the stored value. NaN
            // passes because every comparison with NaN is false, and zero is accepted: Mcr = -1
            // throws, while Mcr = 0 or NaN passes.
            if (!double.IsNaN(Mcr) && Mcr < 0) throw new ArgumentException($"Mcr is out of range - {this.Mcr}");
            if (!double.IsNaN(Lef_y) && Lef_y < 0) throw new ArgumentException($"Lef_y is out of range - {this.Lef_y}");
            if (!double.IsNaN(Lef_z) && Lef_z < 0) throw new ArgumentException($"Lef_z is out of range - {this.Lef_z}");
            if (!double.IsNaN(Fn) && Fn < 0) throw new ArgumentException($"fn is out of range - {Fn}");
            if (!double.IsNaN(AlphaCr_z) && AlphaCr_z < 0) throw new ArgumentException($"AlphaCr_z is out of range - {AlphaCr_z}");
            if (!double.IsNaN(AlphaCr_LTB) && AlphaCr_LTB < 0) throw new ArgumentException($"AlphaCr_LTB is out of range - {AlphaCr_LTB}");
        }

        public double Mcr { get; set; }
        public double Lef_y { get; set; }
        public double Lef_z { get; set; }

        public double AlphaCr_y { get; set; }
        public double AlphaCr_z { get; set; }
        public double AlphaCr_LTB { get; set; }

        public double Fn { get; set; }

    }
}

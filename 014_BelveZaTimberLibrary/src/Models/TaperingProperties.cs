using BelveZa.Timber.Library.Enums;

namespace BelveZa.Timber.Library.Models
{
    /// <summary>
    /// Configuration for a tapered timber member: the angle of the tapered edge and the
    /// geometric reference from which it is measured.
    /// </summary>
    public class TaperingProperties
    {
        /// <summary>Creates tapering properties with the given reference and angle.</summary>
        /// <param name="taperingAngle">Angle of the tapered edge.</param>
        /// <param name="taperingReference">Reference for the tapering angle.</param>
        public TaperingProperties(double taperingAngle, TaperingReference taperingReference)
        {
            // The angle and reference are stored as given. No range or NaN check is made.
            TaperingReference = taperingReference;
            TaperingAngle = taperingAngle;
        }

        /// <summary>Reference from which <see cref="TaperingAngle"/> is measured.</summary>
        public TaperingReference TaperingReference { get; set; }

        /// <summary>Angle of the tapered edge.</summary>
        public double TaperingAngle { get; set; }
    }
}

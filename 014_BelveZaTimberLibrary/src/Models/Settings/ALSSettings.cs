using BelveZa.Timber.Library.Enums;

namespace BelveZa.Timber.Library.Models.Settings
{
    /// <summary>
    /// Accidental limit state (ALS) design settings, currently the material partial safety factor.
    /// </summary>
    /// <remarks>
    /// When constructed from a <see cref="DesignCode"/>, the value is taken from the
    /// code's accidental material factor; otherwise the supplied value is validated.
    /// </remarks>
    public class ALSSettings
    {
        /// <summary>Builds ALS settings using the accidental material factor defined by the
        /// selected design code.</summary>
        /// <param name="designCode">Design code that supplies the accidental partial safety factor.</param>
        public ALSSettings(DesignCode designCode) : this(designCode.GammaMAcc) { }

        /// <summary>Builds ALS settings from an explicit material partial safety factor.</summary>
        /// <param name="gammaMAcc">Material partial safety factor for the accidental design situation.</param>
        /// <exception cref="ArgumentException">Thrown if <paramref name="gammaMAcc"/> is missing
        /// or not greater than zero.</exception>
        public ALSSettings(double gammaMAcc)
        {
            // The DesignCode constructor delegates here, so the code-supplied factor also passes
            // this check.
            GammaMAcc = gammaMAcc;
            // NaN must be tested explicitly because NaN <= 0 is false.
            if (double.IsNaN(GammaMAcc) || GammaMAcc <= 0)
            {
                throw new ArgumentException($"GammaM for accidental design calculation is out of range - {GammaMAcc}");
            }
        }

        /// <summary>Material partial safety factor for the accidental design situation.</summary>
        public double GammaMAcc { get; }
    }
}

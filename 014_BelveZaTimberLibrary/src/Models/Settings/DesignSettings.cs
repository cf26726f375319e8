using BelveZa.Timber.Library.Enums;

namespace BelveZa.Timber.Library.Models.Settings
{
    /// <summary>
    /// Top-level design-code settings. Bundles the design code, load duration, service class,
    /// precipitation exposure flag and the ULS / SLS / ALS / fire settings.
    /// </summary>
    public class DesignSettings
    {
        /// <summary>Selected timber design code.</summary>
        public DesignCode DesignCode { get; } = DesignCode.EuroCode;

        /// <summary>Ultimate limit state (ULS) design settings.</summary>
        public ULSSettings ULSSettings { get; }

        /// <summary>Serviceability limit state (SLS) design settings.</summary>
        public SLSSettings SLSSettings { get; }

        /// <summary>Accidental limit state (ALS) design settings.</summary>
        public ALSSettings ALSSettings { get; }

        /// <summary>Structural fire design settings; <see langword="null"/> when not given.</summary>
        public FireSettings? FireSettings { get; }

        /// <summary>Load-duration class.</summary>
        public LoadDuration LoadDuration { get; }

        /// <summary>Service class.</summary>
        public ServiceClass ServiceClass { get; }

        /// <summary>Whether the structural part is fully or partially exposed to precipitation
        /// and solar radiation.</summary>
        public bool? FullyOrPartiallyExposedToPrecipitationAndSolarRadiation { get; }

        /// <summary>Creates the design-code settings.</summary>
        /// <param name="designCode">Selected timber design code.</param>
        /// <param name="loadDuration">Load-duration class.</param>
        /// <param name="serviceClass">Service class.</param>
        /// <param name="ulsSettings">ULS settings; defaults are used when <see langword="null"/>
        /// (see <see cref="ULSSettings(DesignCode)"/>).</param>
        /// <param name="slsSettings">SLS settings; defaults with deflection checks disabled are
        /// used when <see langword="null"/>.</param>
        /// <param name="alsSettings">ALS settings; defaults are used when <see langword="null"/>
        /// (see <see cref="ALSSettings(DesignCode)"/>).</param>
        /// <param name="fireSettings">Fire settings; <see langword="null"/> when fire design checks are not requested.</param>
        /// <param name="fullyOrPartiallyExposedToPrecipitationAndSolarRadiation">Whether the
        /// structural part is fully or partially exposed to precipitation and solar radiation;
        /// <see langword="null"/> when not specified.</param>
        public DesignSettings(DesignCode designCode, LoadDuration loadDuration, ServiceClass serviceClass, ULSSettings? ulsSettings = null, SLSSettings? slsSettings = null, ALSSettings? alsSettings = null, FireSettings? fireSettings = null, bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation = null)
        {
            // DesignCode must be set before the defaults below, which read it.
            DesignCode = designCode;

            ULSSettings = ulsSettings;
            SLSSettings = slsSettings;
            ALSSettings = alsSettings;
            FireSettings = fireSettings;

            // The defaults make ULS, SLS and ALS settings never null after construction.
            // FireSettings may stay null.
            if (ULSSettings == null)
            {
                ULSSettings = new ULSSettings(DesignCode);
            }
            if (SLSSettings == null)
            {
                // The default SLS settings have their checks disabled and NaN limits, with the
                // last argument set to 1.
                SLSSettings = new SLSSettings(false, double.NaN, double.NaN, double.NaN, 1);
            }
            if (ALSSettings == null)
            {
                ALSSettings = new ALSSettings(DesignCode);
            }

            ServiceClass = serviceClass;
            LoadDuration = loadDuration;
            FullyOrPartiallyExposedToPrecipitationAndSolarRadiation = fullyOrPartiallyExposedToPrecipitationAndSolarRadiation;
        }
    }
}

using BelveZa.Concrete.Library.Enums;

namespace BelveZa.Concrete.Library.Models.Settings
{
    /// <summary>
    /// Contains session settings
    /// </summary>
    public class DesignSettings
    {
        /// <summary>
        /// Selected design code
        /// </summary>
        public DesignCode DesignCode { get; } = DesignCode.EuroCode;
        /// <summary>
        /// Defines if design should be calculated even if utilization is higher than allowed
        /// </summary>
        public bool CalculateAll { get; set; } = false;

        /// <summary>
        /// Create Design settings
        /// </summary>
        /// <param name="designCode">Selected design code (EN1992-1-1, Polish) default EN1992-1-1</param>
        /// <param name="ulsSettings">ULS calculation settings - default from design code</param>
        /// <param name="slsSettings">SLS calculation settings - default from design code</param>
        /// <param name="alsSettings">ALS calculation settings - default from design code</param>
        /// <param name="fireSettings">Fire calculation settings - default from design code</param>
        /// <param name="calculateAll">Defines if design should be calculated even  if utilization is higher than allowed - default <c>false</c></param>
        /// <param name="loadAttackPointYAxis">Load attack point in Y-axis in relation to cross-section (if shear forces are present) - default not used</param>
        /// <param name="loadAttackPointZAxis">Load attack point in Z-axis in relation to cross-section (if shear forces are present) - default not used</param>
        /// <param name="includeArchEffect">Includes arch effect for cross-sections with straight section - default not used</param>
        /// <param name="includeCombinedBendingAcc5_8_9">Includes Concrete bending capacity Acc.5.8.9 in compression/tension area- default not used</param>
        /// <param name="includeCombinedBendingAcc5_8_9Fire">Includes Concrete bending capacity Acc.5.8.9 in compression/tension area in fire - default not used</param>
        public DesignSettings(DesignCode designCode, ULSSettings? ulsSettings = null, SLSSettings? slsSettings = null, ALSSettings? alsSettings = null, FireSettings? fireSettings = null, bool calculateAll = false,
            LoadAttackPoint loadAttackPointYAxis = LoadAttackPoint.Unknown, LoadAttackPoint loadAttackPointZAxis = LoadAttackPoint.Unknown, bool includeArchEffect=false, bool includeCombinedBendingAcc5_8_9=false, bool includeCombinedBendingAcc5_8_9Fire=false)
        {
            // Settings that are passed in are stored first. The null checks below then replace the
            // missing ULS, SLS and fire settings with defaults.
            DesignCode = designCode;
            ULSSettings = ulsSettings;
            SLSSettings = slsSettings;
            ALSSettings = alsSettings;
            FireSettings = fireSettings;
            LoadAttackPointYAxis = loadAttackPointYAxis;
            LoadAttackPointZAxis = loadAttackPointZAxis;
            IncludeArchEffect = includeArchEffect;
            IncludeCombinedBendingAcc5_8_9 = includeCombinedBendingAcc5_8_9;
            IncludeCombinedBendingAcc5_8_9Fire = includeCombinedBendingAcc5_8_9Fire;
            // ULS defaults come from the design code, so ULSSettings is never null after
            // construction.
            if (ULSSettings == null)
            {
                this.ULSSettings = new ULSSettings(designCode);
            }
            if (SLSSettings == null)
            {
                // Default SLS settings use 55 % relative humidity, loading at 28 days, and include
                // creep and shrinkage. All limits stay NaN.
                this.SLSSettings = new SLSSettings(55d, 28d,true);
            }
            if (FireSettings == null)
            {
                // Default fire settings use a fire time of 3600, the EqB12_Beam method and fire on
                // all four sides.
                this.FireSettings = new FireSettings(designCode,3600,AnnexB_azMethod.EqB12_Beam);
            }
            // ALSSettings gets no default and stays null when it is not supplied.
            this.CalculateAll = calculateAll;
        }

        /// <summary>
        /// ULS calculation settings
        /// </summary>
        public ULSSettings ULSSettings { get; }

        /// <summary>
        /// SLS calculation settings
        /// </summary>
        public SLSSettings SLSSettings { get; }

        /// <summary>
        /// ALS calculation settings
        /// </summary>
        public ALSSettings? ALSSettings { get; }

        /// <summary>
        /// Fire calculation settings
        /// </summary>
        public FireSettings? FireSettings { get; }

        /// <summary>
        /// Load attack point relation to cross-section in Y-axis (if shear forces are present) - default not used
        /// </summary>
        public LoadAttackPoint LoadAttackPointYAxis { get; }
        /// <summary>
        /// Load attack point relation to cross-section in Z-axis (if shear forces are present) - default not used
        /// </summary>
        public LoadAttackPoint LoadAttackPointZAxis { get; }

        /// <summary>
        /// Includes arch effect for cross-sections with straight section
        /// </summary>
        public bool IncludeArchEffect { get; }

        /// <summary>
        /// Includes Concrete bending capacity Acc.5.8.9 in compression/tension area
        /// </summary>
        public bool IncludeCombinedBendingAcc5_8_9 { get; }

        /// <summary>
        /// Includes Concrete bending capacity Acc.5.8.9 in compression/tension area in fire
        /// </summary>
        public bool IncludeCombinedBendingAcc5_8_9Fire { get; }
    }
}

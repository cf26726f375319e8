/*
 * Gathers the design code, the limit-state settings and the lateral-torsional-buckling options
 * used by the checks. When no ULS settings are given, they are built from the design code's γM
 * factors. When no SLS settings are given, all limits default to NaN. ALS and fire settings stay
 * null when omitted.
 */
using BelveZa.Steel.Library.Enums;

namespace BelveZa.Steel.Library.Models.Settings
{
    public class DesignSettings
    {
        /// <summary>
        /// This initializer is always replaced by the constructor argument.
        /// </summary>
        public DesignCode DesignCode { get; } = DesignCode.EuroCode;

        public DesignSettings(
            DesignCode designCode,
            ULSSettings? ulsSettings = null,
            SLSSettings? slsSettings = null,
            FireSettings? fireSettings = null,
            ALSSettings? alsSettings = null,
            bool doLtbCheck = true,
            GeneralMethodCheckType generalMethodCheckType = GeneralMethodCheckType.Equation6_63,
            bool doGeneralMethodLTBCheck = false,
            bool checkStabilityWithCrossSectionChecks = false)
        {
            DesignCode = designCode;

            DoLTBCheck = doLtbCheck;

            DoGeneralMethodLTBCheck = doGeneralMethodLTBCheck;

            GeneralMethodCheckType = generalMethodCheckType;

            CheckStabilityWithCrossSectionChecks = checkStabilityWithCrossSectionChecks;

            ULSSettings = ulsSettings;
            SLSSettings = slsSettings;
            ALSSettings = alsSettings;
            FireSettings = fireSettings;

            // This throws through ULSSettings validation if the code's γM values are not positive.
            if (ULSSettings == null) ULSSettings = new ULSSettings(DesignCode);
            // With all limits NaN, the cantilever limit also stays NaN because SLSSettings only
            // derives it from a set general limit.
            if (SLSSettings == null) SLSSettings = new SLSSettings(double.NaN, double.NaN, double.NaN);
            if (SLSSettings == null) SLSSettings = new SLSSettings(double.NaN, double.NaN, double.NaN);
        }

        public bool DoLTBCheck { get; } = true;

        public bool DoGeneralMethodLTBCheck { get; } = false;
        public bool CheckStabilityWithCrossSectionChecks { get; } = false;
        public GeneralMethodCheckType GeneralMethodCheckType { get; } = GeneralMethodCheckType.Equation6_63;

        public ULSSettings ULSSettings { get; }
        public SLSSettings SLSSettings { get; }
        /// <summary>
        /// This can be null, as can FireSettings; consumers must handle the missing case.
        /// </summary>
        public ALSSettings ALSSettings { get; }
        public FireSettings FireSettings { get; }
    }
}

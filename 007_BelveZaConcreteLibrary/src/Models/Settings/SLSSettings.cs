using BelveZa.Concrete.Library.Enums;

namespace BelveZa.Concrete.Library.Models.Settings
{
    /// <summary>
    /// SLS calculation settings
    /// </summary>
    public class SLSSettings
    {
        /// <summary>
        /// Create SLS calculation settings. If no result should be set manualy to null.
        /// </summary>
        /// <param name="RH">Relative humidity in %</param>
        /// <param name="t0">Loading age of concrete in days</param>
        /// <param name="includeCreepAndShringkage">Include Creep and Shrinkage in Deflection</param>
        /// <param name="relativeStressLimit">Relative Stress Limit</param>
        /// <param name="wkLimit">Crack width limit in mm</param>
        /// <param name="relativeDeflectionLimit">Relative Deflection Limit in mm</param>
        public SLSSettings(double RH = 55, double t0 = 28, bool includeCreepAndShringkage = true, double relativeStressLimit = double.NaN, double wkLimit = double.NaN, double fnLimit = double.NaN, double relativeDeflectionLimit = double.NaN, double relativeDeflectionLimit_Cantilever = double.NaN)
        {
            // Values are stored as given without range checks. A NaN limit means that check is not
            // set.
            this.RH = RH;
            this.t0= t0;
            this.IncludeCreepAndShringkage= includeCreepAndShringkage;
            this.RelativeStressLimit = relativeStressLimit;
            this.wkLimit = wkLimit;
            this.fnLimit = fnLimit;
            this.RelativeDeflectionLimit = relativeDeflectionLimit;
            this.RelativeDeflectionLimit_Cantilever = relativeDeflectionLimit_Cantilever;
            // If only the general deflection limit is given, the cantilever limit becomes half of
            // it. For example, 0.004 gives 0.002. If both are NaN, both stay NaN.
            if (double.IsNaN(RelativeDeflectionLimit_Cantilever)&&!double.IsNaN(RelativeDeflectionLimit))
            {
                RelativeDeflectionLimit_Cantilever = RelativeDeflectionLimit / 2;
            }

        }

        /// <summary>
        /// Include Creep and Shrinkage in Deflection
        /// </summary>
        public bool IncludeCreepAndShringkage { get; } = true;

        /// <summary>
        /// Relative humidity in %
        /// </summary>
        public double RH { get; }=55;

        /// <summary>
        /// Loading age of concrete in days
        /// </summary>
        public double t0 { get; } = 28;

        /// <summary>
        /// Relative Stress Limit
        /// </summary>
        public double RelativeStressLimit { get; } = double.NaN;

        /// <summary>
        /// Crack width limit in mm
        /// </summary>
        public double wkLimit { get; } = double.NaN;
        /// <summary>
        /// Defaults to NaN when not given, like the other limits.
        /// </summary>
        public double fnLimit { get; } = double.NaN;

        /// <summary>
        /// Limiting the Relative Deflection
        /// </summary>
        public double RelativeDeflectionLimit { get; } = double.NaN;

        /// <summary>
        /// Limiting the Relative Deflection to Cantilever - automatically defined as half of RelativeDeflectionLimit when set to NaN
        /// </summary>
        public double RelativeDeflectionLimit_Cantilever { get; } = double.NaN;
    }
}

using BelveZa.Concrete.Library.Enums;

namespace BelveZa.Concrete.Library.Models.Settings
{
    /// <summary>
    /// Fire calculation settings. They expose the fire partial factors through
    /// IConcreteDesignFactors.
    /// </summary>
    public class FireSettings : IConcreteDesignFactors
    {
        /// <summary>
        /// Create Fire calculation default settings based on design code
        /// </summary>
        /// <param name="designCode">Selected design code</param>
        public FireSettings(DesignCode designCode, double fireTime, AnnexB_azMethod annexB_azMethod, bool fireLeftSide = true, bool fireBottomSide = true, bool fireRightSide = true, bool fireTopSide = true):this(fireTime, annexB_azMethod, designCode.GammaCFi, designCode.GammaCEFi, designCode.GammaSFi, fireLeftSide, fireBottomSide, fireRightSide, fireTopSide)
        {
            
        }

        /// <summary>
        /// Fire duration. The default built in DesignSettings uses 3600.
        /// </summary>
        public double FireTime { get; } = double.NaN;

        /// <summary>
        /// The partial safety factor for concrete
        /// </summary>
        public double GammaCfi { get; } = double.NaN;

        /// <summary>
        /// The partial safety factor for confined and unconfined concrete
        /// </summary>
        public double GammaCEfi { get; } = double.NaN;

        /// <summary>
        /// The partial safety factor for reinforcement steel
        /// </summary>

        public double GammaSfi { get; } = double.NaN;

        /// <summary>
        /// Fire on left cross-section side
        /// </summary>
        public bool FireLeftSide { get; }=true;

        /// <summary>
        /// Fire on bottom cross-section side
        /// </summary>
        public bool FireBottomSide { get; }=true;

        /// <summary>
        /// Fire on right cross-section side
        /// </summary>
        public bool FireRightSide { get; } = true;

        /// <summary>
        /// Fire on top cross-section 
        /// </summary>
        public bool FireTopSide { get; } = true;

        /// <summary>
        /// Create Fire calculation settings
        /// </summary>
        /// <param name="gammaCfi">The partial safety factor for concrete during fire</param>
        /// <param name="gammaCEfi">The partial safety factor for confined and unconfined concrete during fire</param>
        /// <param name="gammaSfi">The partial safety factor for reinforcement steel during fire</param>
        public FireSettings(double fireTime, AnnexB_azMethod annexB_azMethod, double gammaCfi, double gammaCEfi, double gammaSfi, bool fireLeftSide = true, bool fireBottomSide = true, bool fireRightSide = true, bool fireTopSide = true)
        {
            this.FireTime = fireTime;
            this.AnnexB_azMethod = annexB_azMethod;
            this.GammaCfi = gammaCfi;
            this.GammaCEfi = gammaCEfi;
            this.GammaSfi = gammaSfi;
            this.FireLeftSide = fireLeftSide;
            this.FireBottomSide = fireBottomSide;
            this.FireRightSide = fireRightSide;
            this.FireTopSide = fireTopSide;
            // The fire time and side flags are not validated. Only the partial factors must be
            // positive and not NaN.
            if (double.IsNaN(GammaCfi)||GammaCfi <= 0)
            {
                throw new ArgumentException($"{nameof(GammaCfi)} is out of range - {GammaCfi}");
            }
            if (double.IsNaN(GammaCEfi)|| GammaCEfi <= 0)
            {
                throw new ArgumentException($"{nameof(GammaCEfi)} is out of range - {GammaCEfi}");
            }
            if (double.IsNaN(GammaSfi) || GammaSfi <= 0)
            {
                throw new ArgumentException($"{nameof(GammaSfi)} is out of range - {GammaSfi}");
            }
        }

        public AnnexB_azMethod AnnexB_azMethod { get; }

        /// <summary>
        /// Callers that go through the interface see the fire factors in place of the normal ones.
        /// </summary>
        double IConcreteDesignFactors.GammaC => GammaCfi;

        double IConcreteDesignFactors.GammaS => GammaSfi;

        /// <summary>
        /// AlphaCC and AlphaCT are fixed at 1.0 for fire and cannot be configured.
        /// </summary>
        double IConcreteDesignFactors.AlphaCC => 1.0;

        double IConcreteDesignFactors.AlphaCT => 1.0;
    }
}

using DaldaVo.Solver.Enums;

namespace DaldaVo.Solver.Models.Settings
{
    /// <summary>
    /// Holds separate buckling settings for normal and fire design.
    /// </summary>
    public class ConcreteBucklingSettings
    {
        public ConcreteBucklingSettings(ConceteBuckling general, ConceteBuckling fire)
        {
            General = general;
            Fire = fire;
        }

        public ConceteBuckling General { get; }
        public ConceteBuckling Fire { get; }


        /// <summary>
        /// Chooses the buckling setting by stiffness type: EI34, EI0 and EIeff use General; EIt and
        /// EItII use Fire.
        /// </summary>
        internal ConceteBuckling GetConcreteBuckling(ConcreteStiffness stiffnessType)
        {
            switch (stiffnessType)
            {
                case ConcreteStiffness.EI34:
                case ConcreteStiffness.EI0:
                case ConcreteStiffness.EIeff:
                    return General;
                case ConcreteStiffness.EIt:
                case ConcreteStiffness.EItII:
                    return Fire;
                default:
                    // Any stiffness type added to the enum must be mapped here, or it throws.
                    throw new Exception("Unknown stiffnessType");
            }
        }
    }
}

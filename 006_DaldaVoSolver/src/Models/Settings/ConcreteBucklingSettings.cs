using DaldaVo.Solver.Enums;

namespace DaldaVo.Solver.Models.Settings
{
    /// <summary>
    /// Holds two concrete buckling settings, one for general use and one for fire.
    /// GetConcreteBuckling picks between them by stiffness type. Neither setting is null-checked,
    /// so the chosen one may be null.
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
        /// Chooses the buckling setting by stiffness type: ULS, SLS and ALS use General; PreFire and
        /// Fire use Fire.
        /// </summary>
        internal ConceteBuckling GetConcreteBuckling(ConcreteStiffness stiffnessType)
        {
            switch (stiffnessType)
            {
                case ConcreteStiffness.ULS:
                case ConcreteStiffness.SLS:
                case ConcreteStiffness.ALS:
                    return General;
                case ConcreteStiffness.PreFire:
                case ConcreteStiffness.Fire:
                    return Fire;
                default:
                    // An undefined ConcreteStiffness value, for example one cast from an int,
                    // throws a plain Exception here.
                    throw new Exception("Unknown stiffnessType");
            }
        }
    }
}

using DaldaVo.Solver.Enums;

namespace DaldaVo.Solver.Models.Settings
{
    /// <summary>
    /// Holds steel design inputs on top of the design code: three partial factors and a fire type.
    /// Each factor must be positive and below double.MaxValue, with NaN rejected. The checks run in
    /// order and the first failure throws ArgumentException.
    /// </summary>
    public class SteelDesignSettings : DesignSettings
    {
        public SteelDesignSettings(DesignCode designCode, double gammaM0, double gammaM1, double gammaMFire, FireType fireType):base(designCode)
        {
            if (double.IsNaN(gammaM0) || gammaM0 <= 0 || gammaM0 >= double.MaxValue)
                throw new ArgumentException($"'{gammaM0}' is not a valid input for {nameof(gammaM0)}");

            GammaM0 = gammaM0;

            if (double.IsNaN(gammaM1) || gammaM1 <= 0 || gammaM1 >= double.MaxValue)
                throw new ArgumentException($"'{gammaM1}' is not a valid input for {nameof(gammaM1)}");
            GammaM1 = gammaM1;

            if (double.IsNaN(gammaMFire) || gammaMFire <= 0 || gammaMFire >= double.MaxValue)
                throw new ArgumentException($"'{gammaMFire}' is not a valid input for {nameof(gammaMFire)}");
            // The parameter gammaMFire is stored as GammaMFireALS. FireType is not validated.
            GammaMFireALS = gammaMFire;
            FireType = fireType;
        }

        public double GammaM0 { get; }
        public double GammaM1 { get; }
        public double GammaMFireALS { get; }
        public FireType FireType { get; }
    }
}

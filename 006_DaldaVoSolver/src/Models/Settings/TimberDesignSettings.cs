using DaldaVo.Solver.Enums;
using System;

namespace DaldaVo.Solver.Models.Settings
{
    /// <summary>
    /// Holds timber design inputs on top of the design code: partial factors for glulam, solid
    /// timber, LVL and fire, plus the service class. Each factor must be positive and below
    /// double.MaxValue, with NaN rejected. The checks run in parameter order.
    /// </summary>
    public class TimberDesignSettings : DesignSettings
    {
        public TimberDesignSettings(DesignCode designCode, double gammaMGlulam, double gammaMSolid, double gammaMLVL, double gammaMFire, ServiceClass serviceClass):base(designCode)
        {
            if (double.IsNaN(gammaMGlulam) || gammaMGlulam <= 0 || gammaMGlulam >= double.MaxValue)
                throw new ArgumentException($"'{gammaMGlulam}' is not a valid input for {nameof(gammaMGlulam)}");
            GammaMGlulam = gammaMGlulam;

            if (double.IsNaN(gammaMSolid) || gammaMSolid <= 0 || gammaMSolid >= double.MaxValue)
                throw new ArgumentException($"'{gammaMSolid}' is not a valid input for {nameof(gammaMSolid)}");
            GammaMSolid = gammaMSolid;

            if (double.IsNaN(gammaMLVL) || gammaMLVL <= 0 || gammaMLVL >= double.MaxValue)
                throw new ArgumentException($"'{gammaMLVL}' is not a valid input for {nameof(gammaMLVL)}");
            GammaMLVL = gammaMLVL;

            if (double.IsNaN(gammaMFire) || gammaMFire <= 0 || gammaMFire >= double.MaxValue)
                throw new ArgumentException($"'{gammaMFire}' is not a valid input for {nameof(gammaMFire)}");
            // gammaMFire is stored as GammaMFireALS.
            GammaMFireALS = gammaMFire;

            // The service class is stored without checking.
            ServiceClass = serviceClass;
        }

        public double GammaMGlulam { get; }
        public double GammaMSolid { get; }
        public double GammaMLVL { get; }
        public double GammaMFireALS { get; }
        public ServiceClass ServiceClass { get; }
        /// <summary>
        /// Init-only and nullable. It stays null unless set in an object initializer, so readers
        /// must handle null as a third state.
        /// </summary>
        public bool? ExposedToPrecipitationAndSolarRadiation { get; init; } = null;

    }
}

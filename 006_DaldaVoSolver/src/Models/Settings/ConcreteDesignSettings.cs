/*
 * Holds concrete design inputs on top of the design code: cot theta, the partial factors and
 * relative humidity. Every factor and cot theta must be strictly positive and below
 * double.MaxValue, so NaN, zero, negatives, MaxValue and positive infinity are all rejected. The
 * base constructor sets DesignCode first. Checks then run in parameter order, and the first bad
 * value throws.
 */
using DaldaVo.Solver.Enums;

namespace DaldaVo.Solver.Models.Settings
{
    public class ConcreteDesignSettings : DesignSettings
    {
        public ConcreteDesignSettings(DesignCode designCode, double cotTheta, double gammaC, double gammaS, double gammaCALS, double gammaCFi, double gammaSFi, double gammaCE, double relativeHumidity, double gammaCEFi, double gammaCTension):base(designCode)
        {
            // Only this check throws ArgumentOutOfRangeException. The others throw
            // ArgumentException, which a catch for ArgumentException also covers.
            if (double.IsNaN(cotTheta) || cotTheta <= 0 || cotTheta >= double.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(cotTheta), $"'{cotTheta}' is not a valid input for {nameof(cotTheta)}");
            CotTheta = cotTheta;

            if (double.IsNaN(gammaC) || gammaC <= 0 || gammaC >= double.MaxValue)
                throw new ArgumentException($"'{gammaC}' is not a valid input for {nameof(gammaC)}");
            GammaC = gammaC;

            if (double.IsNaN(gammaS) || gammaS <= 0 || gammaS >= double.MaxValue)
                throw new ArgumentException($"'{gammaS}' is not a valid input for {nameof(gammaS)}");
            GammaS = gammaS;

            if (double.IsNaN(gammaCALS) || gammaCALS <= 0 || gammaCALS >= double.MaxValue)
                throw new ArgumentException($"'{gammaCALS}' is not a valid input for {nameof(gammaCALS)}");
            GammaCALS = gammaCALS;

            if (double.IsNaN(gammaCFi) || gammaCFi <= 0 || gammaCFi >= double.MaxValue)
                throw new ArgumentException($"'{gammaCFi}' is not a valid input for {nameof(gammaCFi)}");
            // The parameter gammaCFi is stored as GammaCFire.
            GammaCFire = gammaCFi;

            if (double.IsNaN(gammaSFi) || gammaSFi <= 0 || gammaSFi >= double.MaxValue)
                throw new ArgumentException($"'{gammaSFi}' is not a valid input for {nameof(gammaSFi)}");
            // gammaSFi is stored as GammaSFireALS, so the same value serves both fire and ALS.
            GammaSFireALS = gammaSFi;

            if (double.IsNaN(gammaCE) || gammaCE <= 0 || gammaCE >= double.MaxValue)
                throw new ArgumentException($"'{gammaCE}' is not a valid input for {nameof(gammaCE)}");
            GammaCE = gammaCE;

            // Humidity is a fraction from 0 to 1 inclusive. For example, 0.5 passes and 50 throws.
            if (double.IsNaN(relativeHumidity) || relativeHumidity < 0 || relativeHumidity > 1)
                throw new ArgumentException($"'{relativeHumidity}' is not a valid input for {nameof(relativeHumidity)}");
            RelativeHumidity = relativeHumidity;

            if (double.IsNaN(gammaCEFi) || gammaCEFi <= 0 || gammaCEFi >= double.MaxValue)
                throw new ArgumentException($"'{gammaCEFi}' is not a valid input for {nameof(gammaCEFi)}");
            // gammaCEFi is stored as GammaCEFireALS.
            GammaCEFireALS = gammaCEFi;

            if (double.IsNaN(gammaCTension) || gammaCTension <= 0 || gammaCTension >= double.MaxValue)
                throw new ArgumentException($"'{gammaCTension}' is not a valid input for {nameof(gammaCTension)}");
            GammaCTension = gammaCTension;
        }

        public double CotTheta { get; }
        public double GammaC { get; }
        public double GammaS { get; }
        public double GammaCALS { get; }
        public double GammaCFire { get; }
        public double GammaSFireALS { get; }
        public double GammaCE { get; }
        public double GammaCEFireALS { get; }
        public double GammaCTension { get; }
        public double RelativeHumidity { get; }
    }
}

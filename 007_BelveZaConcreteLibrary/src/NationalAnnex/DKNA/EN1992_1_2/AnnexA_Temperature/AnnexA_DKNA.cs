/*
 * Picks the DK NA temperature calculator that matches the section's runtime type, runs it once in
 * the constructor and stores the concrete grid temperatures, bar temperatures and stirrup
 * temperature it returns. Later point queries go to the same calculator, which reads the section
 * at call time, while the three stored results stay as computed at construction.
 */
using BelveZa.Concrete.Library.EN1992_1_2.AnnexA_Temperature;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.EN1992_1_2.AnnexA_Temperature
{
    /// <summary>
    /// Annex A temperatures by the DK NA section temperature calculators for rectangular, round and
    /// T-shaped sections, at the fire time of the settings. Other section types throw.
    /// </summary>
    public class AnnexA_DKNA : AnnexA
    {
        /// <summary>
        /// Only the field for the matched section type is set; the other two stay null, and
        /// SectionTemperatureCalculator returns whichever one is set.
        /// </summary>
        private readonly RectangularSectionTemperatureCalculator _rectangular;
        private readonly TShapeSectionTemperatureCalculator _tShape;
        private readonly CircularSectionTemperatureCalculator _circular;

        public AnnexA_DKNA(IConcreteSection concreteSection, FireSettings fireSettings)
        {
            switch (concreteSection)
            {
                case RectangularConcreteSection rectangular:
                    // The rectangular calculator reads the fire settings to know which faces are
                    // heated; the fire time is passed on separately as t in seconds.
                    _rectangular = new RectangularSectionTemperatureCalculator(rectangular, fireSettings, fireSettings.FireTime);
                    ConcreteTemperatures = _rectangular.CalculateConcreteTemperatures();
                    RebarTemperatures = _rectangular.CalculateRebarTemperatures();
                    StirrupTemperature = _rectangular.CalculateStirrupTemperature();
                    break;
                case CircularConcreteSection circular:
                    // The round calculator takes no fire settings, as it heats the whole
                    // circumference.
                    _circular = new CircularSectionTemperatureCalculator(circular, fireSettings.FireTime);
                    ConcreteTemperatures = _circular.CalculateConcreteTemperatures();
                    RebarTemperatures = _circular.CalculateRebarTemperatures();
                    StirrupTemperature = _circular.CalculateStirrupTemperature();
                    break;
                case TShapeConcreteSection tShape:
                    _tShape = new TShapeSectionTemperatureCalculator(tShape, fireSettings, fireSettings.FireTime);
                    ConcreteTemperatures = _tShape.CalculateConcreteTemperatures();
                    RebarTemperatures = _tShape.CalculateRebarTemperatures();
                    StirrupTemperature = _tShape.CalculateStirrupTemperature();
                    break;
                default:
                    // Any other section type stops construction here, so a finished instance
                    // always holds one calculator and filled results.
                    throw new Exception($"'{concreteSection.GetType()}' is not implemented");
            }
        }

        public override List<(double θc, double y, double z)> ConcreteTemperatures { get; }
        public override List<(double temperature, LongitudinalReinforcement reinforcement)> RebarTemperatures { get; }
        public override double StirrupTemperature { get; }

        /// <summary>
        /// y and z are in the calculator's centred coordinate system, e.g. (0, 0) is the centre of
        /// a rectangular or round section.
        /// </summary>
        public override double GetTemperatureAtPoint(double y, double z)
        {
            return SectionTemperatureCalculator.CalculateTemperatureAtPoint(y, z);
        }

        internal override ISectionTemperatureCalculator SectionTemperatureCalculator => (ISectionTemperatureCalculator)_rectangular ?? (ISectionTemperatureCalculator)_circular ?? _tShape;
    }
}

using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.EN1992_1_2.AnnexA_Temperature
{
    /// <summary>
    /// Temperatures in a round section heated all around, with the same wave as the rectangular
    /// calculator taken at the radial depth from the circumference.
    /// Local coordinates run from the bottom-left of the bounding square (0 to Diameter).
    /// </summary>
    public class CircularSectionTemperatureCalculator : ISectionTemperatureCalculator
    {
        public CircularSectionTemperatureCalculator(CircularConcreteSection concreteSection, double t)
        {
            ConcreteSection = concreteSection;
            this.t = t;
            kt = new Eq_kt_DKNA(t).kt;
        }

        public int n { get; } = 50;
        public CircularConcreteSection ConcreteSection { get; }
        public double t { get; }
        public double kt { get; }

        public double CalculateTemperatureAtPoint(double yCoor, double zCoor)
        {
            double depth = ConcreteSection.Diameter / 2 - Math.Sqrt(yCoor * yCoor + zCoor * zCoor);
            return 20 + RectangularSectionTemperatureCalculator.GetRatio(kt, depth) * 312 * Math.Log10(8 * t / 60 + 1);
        }

        /// <summary>
        /// Cell-centre nodes of an n × n grid over the bounding square that lie inside the circle.
        /// </summary>
        internal List<(double θc, double y, double z)> CalculateConcreteTemperatures()
        {
            var temperatures = new List<(double θc, double y, double z)>();
            double D = ConcreteSection.Diameter;
            for (int iy = 0; iy < n; iy++)
                for (int iz = 0; iz < n; iz++)
                {
                    double y = (iy + 0.5) * D / n, z = (iz + 0.5) * D / n;
                    if (Math.Pow(y - D / 2, 2) + Math.Pow(z - D / 2, 2) < D * D / 4)
                        temperatures.Add((CalculateTemperatureAtPoint(y - D / 2, z - D / 2), y, z));
                }
            return temperatures;
        }

        internal List<(double temperature, LongitudinalReinforcement reinforcement)> CalculateRebarTemperatures()
        {
            return ConcreteSection.LongitudinalReinforcements.Select(item => (CalculateTemperatureAtPoint(item.yPosition, item.zPosition), item)).ToList();
        }

        /// <summary>
        /// At the stirrup centre line; NaN without a stirrup.
        /// </summary>
        internal double CalculateStirrupTemperature()
        {
            if (ConcreteSection.ShearReinforcement == null) return double.NaN;
            return CalculateTemperatureAtPoint(0, ConcreteSection.Diameter / 2 - ConcreteSection.ConcreteCover - ConcreteSection.ShearReinforcement.Rebar.NominelDiameter / 2);
        }
    }
}

using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Drawings;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.EN1992_1_2.AnnexA_Temperature
{
    /// <summary>
    /// Temperatures in a rectangular section after t seconds of standard fire on the exposed faces.
    /// From each exposed face the temperature wave gives the rise ratio
    /// η = e^(-kt·x)·sin(π/2 - kt·x) at depth x (0 beyond kt·x = π/2), and the faces are combined as
    /// η = 1 - Π(1 - ηi). The temperature is θ = 20 + η·312·log10(8·t[min] + 1).
    /// Local coordinates run from the bottom-left corner: y from 0 to Width, z from 0 to Height.
    /// </summary>
    public class RectangularSectionTemperatureCalculator : ISectionTemperatureCalculator
    {
        public RectangularSectionTemperatureCalculator(
            RectangularConcreteSection concreteSection,
            FireSettings fireSettings,
            double t,
            double kt)
        {
            ConcreteSection = concreteSection;
            FireSettings = fireSettings;
            this.t = t;
            this.kt = kt;
        }

        /// <summary>
        /// Derives kt from t with Eq_kt_DKNA when the caller does not supply it.
        /// </summary>
        public RectangularSectionTemperatureCalculator(RectangularConcreteSection concreteSection, FireSettings fireSettings, double t)
            : this(concreteSection, fireSettings, t, new Eq_kt_DKNA(t).kt)
        {
        }

        /// <summary>
        /// Number of grid nodes along each side.
        /// </summary>
        public int n { get; } = 50;

        public RectangularConcreteSection ConcreteSection { get; }
        public FireSettings FireSettings { get; }
        public double t { get; }
        public double kt { get; }

        /// <summary>
        /// Temperature rise of the exposed surface, 312·log10(8·t + 1) with t in minutes.
        /// </summary>
        public double SurfaceTemperatureRise => 312 * Math.Log10(8 * t / 60 + 1);

        /// <summary>
        /// Temperature [°C] at local coordinates (y from the left face, z from the bottom face).
        /// </summary>
        public double GetTemperature(double y, double z)
        {
            double notHeated = 1;
            if (FireSettings.FireLeftSide) notHeated *= 1 - GetRatio(kt, y);
            if (FireSettings.FireRightSide) notHeated *= 1 - GetRatio(kt, ConcreteSection.Width - y);
            if (FireSettings.FireBottomSide) notHeated *= 1 - GetRatio(kt, z);
            if (FireSettings.FireTopSide) notHeated *= 1 - GetRatio(kt, ConcreteSection.Height - z);
            return 20 + (1 - notHeated) * SurfaceTemperatureRise;
        }

        internal static double GetRatio(double kt, double depth)
        {
            double kx = kt * Math.Max(depth, 0);
            if (kx >= Math.PI / 2) return 0;
            return Math.Exp(-kx) * Math.Sin(Math.PI / 2 - kx);
        }

        /// <summary>
        /// Coordinates in the section's own y/z system, with the origin at the centre.
        /// </summary>
        public double CalculateTemperatureAtPoint(double yCoor, double zCoor)
        {
            return GetTemperature(yCoor + ConcreteSection.Width / 2, zCoor + ConcreteSection.Height / 2);
        }

        /// <summary>
        /// n × n nodes at the cell centres, in local coordinates.
        /// </summary>
        internal List<(double θc, double y, double z)> CalculateConcreteTemperatures()
        {
            var temperatures = new List<(double θc, double y, double z)>();
            for (int iy = 0; iy < n; iy++)
            {
                for (int iz = 0; iz < n; iz++)
                {
                    double y = (iy + 0.5) * ConcreteSection.Width / n;
                    double z = (iz + 0.5) * ConcreteSection.Height / n;
                    temperatures.Add((GetTemperature(y, z), y, z));
                }
            }
            return temperatures;
        }

        internal List<(double temperature, LongitudinalReinforcement reinforcement)> CalculateRebarTemperatures()
        {
            return ConcreteSection.LongitudinalReinforcements.Select(item => (CalculateTemperatureAtPoint(item.yPosition, item.zPosition), item)).ToList();
        }

        /// <summary>
        /// The hottest stirrup corner; NaN without stirrups.
        /// </summary>
        internal double CalculateStirrupTemperature()
        {
            var coordinates = GetStirrupCoordinates(ConcreteSection.ShearReinforcements, ConcreteSection.Shapes);
            if (!coordinates.Any()) return double.NaN;
            return coordinates.Max(item => CalculateTemperatureAtPoint(item.Item1, item.Item2));
        }

        /// <summary>
        /// The stirrup centre-line corners in section coordinates; without stirrup objects, the
        /// corners of the drawn stirrup shapes are used.
        /// </summary>
        internal static List<(double, double)> GetStirrupCoordinates(List<RectangularShearReinforcement> shearReinforcements, List<Shape> shapes)
        {
            if (shearReinforcements != null && shearReinforcements.Any())
                return shearReinforcements.SelectMany(item => item.CenterCornerCoordinates).Select(item => (item.y, item.z)).ToList();
            return shapes.Where(item => item.ShapeType == ShapeType.ShearReinforcement).SelectMany(item => item.Lines).Select(item => (item.Start.y, item.Start.z)).ToList();
        }
    }
}

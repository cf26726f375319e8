/*
 * Extends the circular section with fire-design data: a temperature point, the fire parameter
 * table and eccentricities about both axes. It also locates the compression point on the perimeter
 * for a load angle. It can copy itself, cloning the material and reinforcement while sharing the
 * fire parameter table.
 */
using BelveZa.Concrete.Library.EN1992_1_2.Section3_2_2_Concrete;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services.GeometryService;
using System;
using System.Collections.Generic;

namespace BelveZa.Concrete.Library.Models.ConcreteSections.Fire
{
    public class CircularConcreteSectionFire : CircularConcreteSection, IConcreteSectionFire
    {
        public CircularConcreteSectionFire(
            double diameter,
            ConcreteMaterial concreteMaterial,
            List<LongitudinalReinforcement> longitudinalReinforcements,
            CircularShearReinfocement shearReinforcement,
            double temperaturePointM,
            double eccentricityY,
            double eccentricityZ,
            double concreteCover,
            double? spacingOfStirrups = null,
            Table3_1_ConcreteFireParameters concreteFireParameters = null)
            : base(diameter, concreteMaterial, longitudinalReinforcements, shearReinforcement, concreteCover, spacingOfStirrups)
        {
            TemperaturePointM = temperaturePointM;
            // Without a table, a new default Table3_1_ConcreteFireParameters is created, so the
            // property is never null.
            ConcreteFireParameters = concreteFireParameters ?? new Table3_1_ConcreteFireParameters();
            EccentricityY = eccentricityY;
            EccentricityZ = eccentricityZ;
        }

        public double TemperaturePointM { get; }

        public Table3_1_ConcreteFireParameters ConcreteFireParameters { get; }

        public double EccentricityY { get; }

        public double EccentricityZ { get; }

        public Coordinate GetPointAtMaxCompression(double loadAngle)
        {
            double R = Diameter / 2;
            // The angle is shifted by a quarter turn, so a load angle of 0 gives (0, R), the point
            // on the positive z axis. With a diameter of 0.4, that point is (0, 0.2).
            double yCoord = R * Math.Cos(loadAngle + (Math.PI / 2));
            double zCoord = R * Math.Sin(loadAngle + (Math.PI / 2));
            Coordinate corner = new Coordinate(yCoord, zCoord);
            return corner;
        }

        public override IConcreteSection Clone()
        {
            List<LongitudinalReinforcement> longitudinalReinforcementsClone = new List<LongitudinalReinforcement>();
            foreach (var item in LongitudinalReinforcements)
            {
                longitudinalReinforcementsClone.Add(item.Clone());
            }
            // The fire table instance is passed on rather than cloned, so the copy shares it with
            // the original. A null ShearReinforcement stays null.
            return new CircularConcreteSectionFire(Diameter, Material.Clone(), longitudinalReinforcementsClone, ShearReinforcement?.Clone(), TemperaturePointM, EccentricityY, EccentricityZ, ConcreteCover, SpacingOfStirrups, ConcreteFireParameters);
        }
    }
}

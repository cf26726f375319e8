/*
 * Extends the T-shaped section with fire-design data: a temperature point, the fire parameter
 * table and eccentricities about both axes. The flange, web and reinforcement geometry are passed
 * to the base section. The constructor stores the fire data after the base has set up the section.
 * A missing parameter table is replaced by a new default instance, so the property is never null.
 */
using BelveZa.Concrete.Library.EN1992_1_2.Section3_2_2_Concrete;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services.GeometryService;
using System;
using System.Collections.Generic;

namespace BelveZa.Concrete.Library.Models.ConcreteSections.Fire
{
    public class TShapeConcreteSectionFire : TShapeConcreteSection, IConcreteSectionFire
    {
        public TShapeConcreteSectionFire(
            double widthFlange, 
            double thicknessFlange, 
            double widthWeb, 
            double height, 
            ConcreteMaterial concreteMaterial, 
            List<LongitudinalReinforcement> longitudinalReinforcements, 
            List<RectangularShearReinforcement>? shearReinforcements,
            double temperaturePointM,
            double eccentricityY,
            double eccentricityZ,
            double concreteCover, 
            double? spacingOfStirrups = null,
            Table3_1_ConcreteFireParameters concreteFireParameters = null) 
            : 
            base(widthFlange, thicknessFlange, widthWeb, height, concreteMaterial, longitudinalReinforcements, shearReinforcements, concreteCover, spacingOfStirrups)
        {
            TemperaturePointM = temperaturePointM;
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
            throw new Exception("Point at max compression is not implemented for T-Sections");
        }

        public override IConcreteSection Clone()
        {
            List<LongitudinalReinforcement> longitudinalReinforcementsClone = new List<LongitudinalReinforcement>();
            foreach (var item in LongitudinalReinforcements)
            {
                longitudinalReinforcementsClone.Add(item.Clone());
            }
            // Clone copies the material and each longitudinal bar, and copies the shear
            // reinforcements through their own Clone. The cover is a plain number. The fire table
            // is handed over as the same instance, so both sections share it.
            return new TShapeConcreteSectionFire(WidthFlange, ThicknessFlange, WidthWeb, Height, Material.Clone(), longitudinalReinforcementsClone, ShearReinforcements.Clone(), TemperaturePointM, EccentricityY, EccentricityZ, ConcreteCover, SpacingOfStirrups, ConcreteFireParameters);
        }
    }
}

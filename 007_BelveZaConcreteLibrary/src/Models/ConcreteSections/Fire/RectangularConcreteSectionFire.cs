/*
 * Extends the rectangular section with fire-design data: a temperature point, the fire parameter
 * table and eccentricities about both axes. GetPointAtMaxCompression finds the most compressed
 * corner for a load angle by rotating the four corners, choosing the top-most one and rotating it
 * back. Clone copies the material, longitudinal and shear reinforcement and cover, then carries
 * the edge set across.
 */
using BelveZa.Concrete.Library.EN1992_1_2.Section3_2_2_Concrete;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services.GeometryService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.Models.ConcreteSections.Fire
{
    public class RectangularConcreteSectionFire : RectangularConcreteSection, IConcreteSectionFire
    {
        public RectangularConcreteSectionFire(
            double height,
            double width,
            ConcreteMaterial concreteMaterial,
            List<LongitudinalReinforcement> longitudinalReinforcements,
            List<RectangularShearReinforcement>? shearReinforcements,
            double temperaturePointM,
            double eccentricityY,
            double eccentricityZ,
            ConcreteCoverModel concreteCover,
            double? spacingOfStirrups = null,
            Table3_1_ConcreteFireParameters concreteFireParameters = null)
            : base(height, width, concreteMaterial, longitudinalReinforcements, shearReinforcements, concreteCover, spacingOfStirrups)
        {
            TemperaturePointM = temperaturePointM;
            // A missing table is replaced by a new default instance, so the property is never
            // null.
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
            List<Coordinate> corners = new List<Coordinate>
            {                
                new Coordinate(-Width / 2, -Height / 2),                
                new Coordinate(Width / 2, -Height / 2),                
                new Coordinate(-Width / 2, Height / 2),                
                new Coordinate(Width / 2, Height / 2),                
            };
            // Corners are rotated by the negative load angle, and the chosen one is later rotated
            // back by the positive angle, so the returned point is in the section's own axes.
            List<Coordinate> cornersRotated = corners.Select(point => point.RotatePointAround0(-loadAngle)).ToList();
            // Values are rounded to eight decimals so tiny rotation errors do not break ties. The
            // largest z wins, and among equal z the corner nearest the z axis wins. If rotating by
            // 0 leaves points unchanged, both top corners tie at angle 0, and the stable sort
            // keeps the earlier listed one, (-Width/2, Height/2).
            List<Coordinate> cornersSorted = cornersRotated.OrderByDescending(point => Math.Round(point.z, 8)).ThenBy(point => Math.Abs(Math.Round(point.y,8))).ToList();
            Coordinate corner = cornersSorted.First().RotatePointAround0(loadAngle);
            return corner;
        }

        public override IConcreteSection Clone()
        {
            List<LongitudinalReinforcement> longitudinalReinforcementsClone = new List<LongitudinalReinforcement>();
            foreach (var item in LongitudinalReinforcements)
            {
                longitudinalReinforcementsClone.Add(item.Clone());
            }
            RectangularConcreteSectionFire concreteBeamRedClone = new RectangularConcreteSectionFire(Height, Width, Material.Clone(), longitudinalReinforcementsClone, ShearReinforcements.Clone(), TemperaturePointM, EccentricityY, EccentricityZ, ConcreteCover.Clone(), SpacingOfStirrups, ConcreteFireParameters);
            // EdgeSet is not a constructor argument, so it is assigned afterwards from the
            // original as is.
            concreteBeamRedClone.EdgeSet = EdgeSet;
            return concreteBeamRedClone;
        }
    }
}

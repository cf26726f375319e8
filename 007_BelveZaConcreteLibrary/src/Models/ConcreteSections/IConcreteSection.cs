/*
 * Describes a reinforced concrete cross-section: its concrete area and outline shapes, material,
 * longitudinal and shear reinforcement, and stiffness and shear-design values, with default bodies
 * for the calculations that can be built from those members alone. Effective depth comes from
 * comparing rebar z positions with the outer shape extremes. Tension bars are chosen by where they
 * sit relative to a neutral axis measured from the top or bottom coordinate. Lever arms are
 * delegated to the section's ConcreteSectionCalculatorService, whose force result supplies Z.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Drawings;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services;
using BelveZa.Concrete.Library.Enums;

namespace BelveZa.Concrete.Library.Models.ConcreteSections
{
    public interface IConcreteSection
    {
        double Ac { get; }
        double u { get; }
        /// <summary>
        /// Derived only from Ac times a fixed factor, so implementers supply Ac and get G for free.
        /// </summary>
        public double G { get => Ac * 2545.825; }
        ConcreteMaterial Material { get; }
        bool IsGeometryValid { get; }
        string InvalidGeometryMessage { get; }
        List<Shape> Shapes { get; }
        List<Shape> GetOuterGeometryShapes();
        /// <summary>
        /// For a negative moment, d runs from the highest bar up to the lowest shape edge; for a
        /// positive moment, from the lowest bar to the highest shape edge. Example: shapes spanning
        /// z 0 to 500 with bars at 40 and 460 give 460 - 0 = 460 (negative) and 500 - 40 = 460
        /// (positive).
        /// </summary>
        public double GetMaxD(MomentValueType momentValueType)
        {
            if (momentValueType == MomentValueType.Negative)
            {
                if (LongitudinalReinforcements != null && LongitudinalReinforcements.Count > 0)
                {
                    double maxZ = LongitudinalReinforcements.Max(item => item.zPosition);
                    double minZ = Shapes.Min(item => item.GetMinZ());

                    return maxZ - minZ;
                }
            }
            else if (momentValueType == MomentValueType.Positive)
            {
                if (LongitudinalReinforcements != null && LongitudinalReinforcements.Count > 0)
                {
                    double minZ = LongitudinalReinforcements.Min(item => item.zPosition);
                    double maxZ = Shapes.Max(item => item.GetMaxZ());
                    return maxZ - minZ;
                }
            }
            // Reached both for an unhandled moment type and when the section has no longitudinal
            // reinforcement, so callers need at least one bar.
            throw new Exception("Unknown d value");
        }
        public List<double> GetMinDistanceFromLongitudinalReinforcementToEdge();
        public double GetBwShearY();
        public double GetBwShearZ();
        /// <summary>
        /// Builds a calculator for bending about the y axis (MyEd) and returns the lever arm Z from
        /// its force result; alphaCC defaults to 1.
        /// </summary>
        public double GetZForZAxisShear(
            double gammaC, double gammaS,
            double NEd, double MyEd, MomentValueType MyEdValueType, double alphaCC = 1)
        {
            var concreteSectionCalculator = ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMyBending(gammaC, gammaS, NEd, MyEd, MyEdValueType, alphaCC);
            double z = concreteSectionCalculator.GetForces().Z;
            return z;
        }
        /// <summary>
        /// Mirrors the z-axis version but uses bending about the z axis (MzEd).
        /// </summary>
        public double GetZForYAxisShear(
            double gammaC, double gammaS,
            double NEd, double MzEd, MomentValueType MzEdValueType, double alphaCC = 1)
        {
            var concreteSectionCalculator = ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMzBending(gammaC, gammaS, NEd, MzEd, MzEdValueType, alphaCC);
            double z = concreteSectionCalculator.GetForces().Z;
            return z;
        }

        public bool IsShearReinforced();

        public double GetdRebarFromTop(LongitudinalReinforcement longitudinalReinforcement);
        public double GetAslInTension(MomentValueType momentValueType, double neutralAxisDepth);
        /// <summary>
        /// Totals the Rebar.As of the bars that the explicit-geometry overload below selects as
        /// tensile.
        /// </summary>
        public double GetAslInTension(
            MomentValueType momentValueType, double neutralAxisDepth,
            Coordinate topCoordinate, Coordinate bottomCoordinate, double height)
        {
            var longitudinalReinforcements = GetLongitudinalReinforcementInTension(momentValueType, neutralAxisDepth, topCoordinate, bottomCoordinate, height);
            var As = longitudinalReinforcements.Sum(item => item.Rebar.As);
            return As;
        }
        public List<LongitudinalReinforcement> GetLongitudinalReinforcementInTension(MomentValueType momentValueType, double neutralAxisDepth);
        /// <summary>
        /// A bar counts as tensile only when it lies beyond the neutral axis on the side opposite
        /// the compression face and also inside the given height. Example, negative moment with top
        /// z 500, bottom z 0, height 500, depth 120: the limit is z 0 and the axis is at z 120, so
        /// bars above 120 are picked.
        /// </summary>
        public List<LongitudinalReinforcement> GetLongitudinalReinforcementInTension(
                    MomentValueType momentValueType, double neutralAxisDepth,
                    Coordinate topCoordinate, Coordinate bottomCoordinate, double height)
        {
            List<LongitudinalReinforcement> longitudinalReinforcement = new List<LongitudinalReinforcement>();

            if (momentValueType == MomentValueType.Negative)
            {
                double zMin = topCoordinate.z - height;

                // Bottom coordinate is z = 0, so just add neutralAxisDepth to the z coordinate of the bottom coordinate
                double xInSectionZCoordinate = bottomCoordinate.z + neutralAxisDepth;
                longitudinalReinforcement.AddRange(
                                LongitudinalReinforcements.Where(item =>
                                            item.zPosition > xInSectionZCoordinate &&
                                            item.zPosition > zMin));
            }
            else if (momentValueType == MomentValueType.Positive)
            {
                // Example, positive moment with the same geometry: zMax is 500 and the axis sits
                // at 500 - 120 = 380, so only bars below 380 are picked.
                double zMax = bottomCoordinate.z + height;

                // Bottom coordinate is z = 0, so just subtract neutralAxisDepth from the z coordinate of the top coordinate
                double xInSectionZCoordinate = topCoordinate.z - neutralAxisDepth;

                longitudinalReinforcement.AddRange(
                                LongitudinalReinforcements.Where(item =>
                                                item.zPosition < xInSectionZCoordinate &&
                                                item.zPosition < zMax));
            }
            else
            {
                // Any other moment type is rejected instead of returning an empty list.
                throw new Exception("Unknown MomentValueType");
            }
            return longitudinalReinforcement;
        }


        public double GetIcY();
        public double GetIcZ();
        public double GetIsY();
        public double GetIsZ();

        List<LongitudinalReinforcement> LongitudinalReinforcements { get; }
        double MinimumConcreteCover { get; }
        public double GetfykShear();
        /// <summary>
        /// Returns the common fyk of the stirrups, and 0 when the list is null or holds no non-null
        /// entry. Stirrups whose fyk differs from the first stirrup's cause an exception rather
        /// than the use of a mixed value.
        /// </summary>
        public double GetfykShear(List<ShearReinforcement> shearReinforcements)
        {
            if (shearReinforcements != null && shearReinforcements.Any(item => item != null))
            {
                bool materialOfStirrupsAreCorrect = shearReinforcements.TrueForAll(item => item.Material.fyk == shearReinforcements.First().Material.fyk);
                if (materialOfStirrupsAreCorrect)
                {
                    return shearReinforcements.First().Material.fyk;
                }
                else
                {
                    throw new Exception("Material of stirrups must be same for alle stirrups on section");
                }
            }
            return 0;
        }
        public double GetS();
        public double GetShearReinforcementRebarArea();
        public double GetMaxDistanceBetweenShearReinforcementLegs();
        public double GetAswZShear();
        public double GetAswYShear();
        public double GetAswTorsion();
        /// <summary>
        /// The calculator service that both lever-arm methods above use.
        /// </summary>
        public ConcreteSectionCalculatorService ConcreteSectionCalculatorService { get; }
        public global::BelveZa.Concrete.Library.Services.GeometryService.Coordinate GetPointTAccEN1992_1_2_2023(double loadAngle);
        /// <summary>
        /// Compares only neighbouring entries in list order without sorting, and keeps the sign of
        /// each difference. Example: [10, 40, 55] gives steps 30 and 15, so 30; a falling list [50,
        /// 20] gives -30. Fewer than two values throw.
        /// </summary>
        internal double FindLargestDifference(List<double> numbers)
        {
            if (numbers == null || numbers.Count < 2)
            {
                throw new ArgumentException("The input list should contain at least two elements.");
            }

            double largestDifference = double.MinValue; // Initialize with the smallest possible value

            for (int i = 1; i < numbers.Count; i++)
            {
                double difference = numbers[i] - numbers[i - 1];

                if (difference > largestDifference)
                {
                    largestDifference = difference;
                }
            }

            return largestDifference;
        }
        public List<LongitudinalReinforcement> GetPerimeterReinforcement(List<global::BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion.EffectiveWidth> effectiveWidths);
        public List<LongitudinalReinforcement> GetCornerConfinedLongitudinalReinforcement();
        public bool IsLongitudinalReinforcementCornerConfined(LongitudinalReinforcement longitudinalReinforcement);
        public bool IsLongitudinalReinforcementOnShearReinforcement(LongitudinalReinforcement longitudinalReinforcement);
        public bool IsRebarOutsideConcreteSection(LongitudinalReinforcement longitudinalReinforcement);
        public IConcreteSection Clone();
    }
}

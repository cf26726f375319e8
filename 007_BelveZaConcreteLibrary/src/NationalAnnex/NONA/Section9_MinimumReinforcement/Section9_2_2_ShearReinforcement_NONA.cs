/*
 * Gives the Norwegian minimum shear reinforcement for beams: a ratio, a longitudinal spacing limit
 * and a transverse spacing limit. Both spacing limits are based on h', the distance between the
 * centroids of the tension and compression bars. Bars are split into tension and compression sides
 * about the section's mid-height, chosen by the sign of the moment. If either side has no bars, h'
 * falls back to 0.9 times the maximum depth, and IsHPrimeFallback reports this. The geometry is
 * re-read on every call; nothing is cached.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Drawings;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Reinforcement;

namespace BelveZa.Concrete.Library.NationalAnnex.NONA.Section9_MinimumReinforcement
{
    public class Section9_2_2_ShearReinforcement_NONA : EN1992_1_1.Section9_MinimumReinforcement.Section9_2_2_ShearReinforcement
    {
        internal Section9_2_2_ShearReinforcement_NONA(IConcreteSection concreteSection, MomentValueType momentValueType) : base(concreteSection, momentValueType)
        {
        }

        /// <summary>
        /// Each access runs the whole GetHPrime computation again.
        /// </summary>
        public double hPrime => GetHPrime().Item1;

        public bool IsHPrimeFallback => GetHPrime().Item2;

        protected override double GetRhow_Min()
        {
            double fck_MPa = fck / Math.Pow(10, 6);
            double fyk_MPa = fyk / Math.Pow(10, 6);
            // For example, fck = 30 MPa and fyk = 500 MPa give 0.1 · 5.48 / 500 ≈ 0.0011.
            double rhow_Min = 0.1 * Math.Sqrt(fck_MPa) / fyk_MPa;
            return rhow_Min;
        }

        protected override double GetSl_Max()
        {
            // theta is fixed at 90 degrees. The cotangent is then effectively zero, so sl_max ≈
            // 0.6 · h'.
            double theta = Math.PI / 2;
            double x = Math.Cos(theta) / Math.Sin(theta);
            double sl_Max = 0.6 * GetHPrime().Item1 * (1 + x);
            return sl_Max;
        }

        protected override double GetSt_Max()
        {
            // The 0.6 m ceiling applies only when h' is larger than that. For example, h' = 0.40
            // gives st_max = 0.40 and sl_max ≈ 0.24.
            double st_Max = Math.Min(GetHPrime().Item1, 0.6);
            return st_Max;
        }

        private (double, bool) GetHPrime()
        {
            // 9.2(3) Beams
            double zMinAll = ConcreteSection.Shapes.Min(item => item.GetMinZ());
            double zMaxAll = ConcreteSection.Shapes.Max(item => item.GetMaxZ());

            // For each side of the section in the direction of the transverse reinforcement,
            // determine the distance between the centroids of the longitudinal reinforcement for the tensile force walls.

            double zMid = Math.Round((zMinAll + zMaxAll) / 2, 8);

            // Bars are classified by z after rounding to 8 decimals. A bar exactly at mid-height
            // falls into neither list.
            List<LongitudinalReinforcement> lvRebars = ConcreteSection.LongitudinalReinforcements.Where(item => Math.Round(item.zPosition, 8) < zMid).ToList();
            List<LongitudinalReinforcement> hvRebars = ConcreteSection.LongitudinalReinforcements.Where(item => Math.Round(item.zPosition, 8) > zMid).ToList();

            List<LongitudinalReinforcement> tensionRebars;
            List<LongitudinalReinforcement> compressionRebars;
            if (MomentValueType == MomentValueType.Positive)
            {
                tensionRebars = lvRebars;
                compressionRebars = hvRebars;
            }
            else if (MomentValueType == MomentValueType.Negative)
            {
                tensionRebars = hvRebars;
                compressionRebars = lvRebars;
            }
            else
            {
                // Any moment type other than Positive or Negative has no tension side defined
                // here, so an exception is thrown.
                throw new Exception("Unknown MomentValueType");
            }

            // If there is no rebar on the tension side or on the compression side, use fallback
            if (tensionRebars.Count == 0 || compressionRebars.Count == 0)
            {
                double hMaxForTension = ConcreteSection.GetMaxD(MomentValueType);
                // The second tuple value, true, marks that this fallback was used.
                double hPrime_Fallback = 0.9 * hMaxForTension; // Factor is from example NONA 7.3.2
                return (hPrime_Fallback, true);
            }

            // The absolute value makes h' independent of which side lies lower. For example,
            // centroids at z = 0.05 and z = 0.45 give h' = 0.40.
            double hPrime = Math.Abs(GetCentroidZ(compressionRebars) - GetCentroidZ(tensionRebars));
            return (hPrime, false);
        }

        private static double GetCentroidZ(List<LongitudinalReinforcement> reinforcements)
        {
            // This is the z-centroid weighted by bar area As. An empty list would divide by zero,
            // but the caller only passes non-empty lists.
            double sumAs = reinforcements.Sum(item => item.Rebar.As);
            double sumAsZ = reinforcements.Sum(item => item.Rebar.As * item.zPosition);
            double zCentroid = sumAsZ / sumAs;
            return zCentroid;
        }
    }
}

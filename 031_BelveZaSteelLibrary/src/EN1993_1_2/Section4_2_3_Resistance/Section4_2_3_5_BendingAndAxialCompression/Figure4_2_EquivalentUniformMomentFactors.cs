/*
 * Derives the equivalent uniform moment factors β_M for bending about y, about z and for
 * lateral-torsional buckling from a list of SectionalForce samples along the member. For each
 * axis, the end moments give β_M,ψ = 1.8 − 0.7ψ. M_Q is the largest gap between the moment diagram
 * and the straight line joining its end values, and ΔM is the moment range. These combine as β_M,ψ
 * + M_Q/ΔM · (β_M,Q − β_M,ψ), with β_M,Q fixed at 1.3, and β_M,LT is the y-axis value. The list
 * must be non-empty, because LINQ Min and Max throw InvalidOperationException on an empty
 * sequence.
 */
using BelveZa.Steel.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_5_BendingAndAxialCompression
{
    internal static class Figure4_2_EquivalentUniformMomentFactors
    {
        #region methods
        internal static double GetBetaMy(List<SectionalForce> sectionalForces)
        {
            double MQ = GetMQy(sectionalForces);

            double BetaMPsi = GetBetaMPsiY(sectionalForces);
            double BetaMQ = GetBetaMQy(sectionalForces);
            double DeltaM = GetDeltaM(sectionalForces.Select(item => item.MyEd));

            return GetBetaM(BetaMPsi, MQ, DeltaM, BetaMQ);
        }

        internal static double GetBetaMz(List<SectionalForce> sectionalForces)
        {
            double MQ = GetMQz(sectionalForces);

            double BetaMPsi = GetBetaMPsiZ(sectionalForces);
            double BetaMQ = GetBetaMQz(sectionalForces);
            double DeltaM = GetDeltaM(sectionalForces.Select(item => item.MzEd));

            return GetBetaM(BetaMPsi, MQ, DeltaM, BetaMQ);
        }

        internal static double GetBetaMLT(List<SectionalForce> sectionalForces)
        {
            // This uses the y-axis moments, so it always equals GetBetaMy for the same list.
            return GetBetaMy(sectionalForces);
        }

        /// <summary>
        /// ΔM is zero only when every moment is zero, and M_Q is then zero too, so β_M,ψ is
        /// returned rather than dividing by zero. Example: β_M,ψ 1.8, M_Q 50, ΔM 100 and β_M,Q 1.3
        /// give 1.8 + 0.5 · (−0.5) = 1.55.
        /// </summary>
        private static double GetBetaM(double BetaMPsi, double MQ, double DeltaM, double BetaMQ)
        {
            if (DeltaM != 0)
            {
                double BetaM = BetaMPsi + MQ / DeltaM * (BetaMQ - BetaMPsi);
                return BetaM;
            }
            else
            {
                double BetaM = BetaMPsi;
                return BetaM;
            }
        }

        /// <summary>
        /// When the moments take both signs, ΔM is the full span |max| + |min|; otherwise it is the
        /// largest magnitude. Example: 40 and −60 give 100, while 20 and 80 give 80.
        /// </summary>
        private static double GetDeltaM(IEnumerable<double> MValues)
        {
            double MMax = MValues.Max();
            double MMin = MValues.Min();

            double DeltaM;
            if (MMax > 0 && MMin < 0)
            {
                DeltaM = Math.Abs(MMax) + Math.Abs(MMin);
            }
            else
            {
                DeltaM = MValues.Max(item => Math.Abs(item));
            }

            return DeltaM;
        }

        private static double GetMQy(List<SectionalForce> sectionalForces)
        {
            List<(double X, double Value)> MyEd = new();

            foreach (SectionalForce item in sectionalForces)
            {
                MyEd.Add(new (item.X, item.MyEd));
            }

            return GetMQ(MyEd);
        }

        private static double GetMQz(List<SectionalForce> sectionalForces)
        {
            List<(double X, double Value)> MzEd = new();

            foreach (SectionalForce item in sectionalForces)
            {
                MzEd.Add(new (item.X, item.MzEd));
            }

            return GetMQ(MzEd);
        }

        /// <summary>
        /// The end points are taken at the smallest and largest X. When several samples share the
        /// start position, the last listed is used; at the end position, the first listed is used.
        /// </summary>
        private static double GetMQ(IEnumerable<(double X, double Value)> values)
        {
            double X0 = values.Min(item => item.X);
            double X1 = values.Max(item => item.X);
            
            (double X, double Value) Value0 = values.Where(item => item.X == X0).Last();
            (double X, double Value) Value1 = values.Where(item => item.X == X1).First();

            // Removal is by tuple equality, so any other point equal to an end tuple is dropped
            // too. If only end points remain, M_Q is zero.
            values = values.Where(item => item != Value0 && item != Value1); // clean points that have to be omitted 

            double X0_Final = Value0.X;
            double Y0_Final = Value0.Value;

            double X1_Final = Value1.X;
            double Y1_Final = Value1.Value;

            // A and B are the slope and intercept of the line through the two end samples, and M_Q
            // is the largest absolute vertical distance of any remaining sample from it. Example:
            // ends (0, 0) and (10, 100) with (5, 80) give a line value of 50 and M_Q 30.
            double A = (Y1_Final - Y0_Final) / (X1_Final - X0_Final);
            double B = Y0_Final - A * X0_Final;

            List<double> DistancesFromLine = (values.Select(item => Math.Abs(item.Value - (A * item.X + B)))).ToList();

            double MQ = DistancesFromLine.Count > 0 ? DistancesFromLine.Max() : 0;
            return MQ;
        }

        private static bool IsParabolicMDistribution(List<SectionalForce> sectionalForces)
        {      
            return true;
        }

        /// <summary>
        /// End samples are picked the same way as in GetMQ, so β_M,ψ and M_Q use identical end
        /// moments.
        /// </summary>
        private static double GetBetaMPsiY(List<SectionalForce> sectionalForces)
        {
            double X0 = sectionalForces.Min(item => item.X);
            double X1 = sectionalForces.Max(item => item.X);

            SectionalForce Force_0 = sectionalForces.Where(item => item.X == X0).Last();
            SectionalForce Force_1 = sectionalForces.Where(item => item.X == X1).First();

            return GetBetaMPsi(Force_0.MyEd, Force_1.MyEd);
        }

        private static double GetBetaMPsiZ(List<SectionalForce> sectionalForces)
        {
            double X0 = sectionalForces.Min(item => item.X);
            double X1 = sectionalForces.Max(item => item.X);

            SectionalForce Force_0 = sectionalForces.Where(item => item.X == X0).Last();
            SectionalForce Force_1 = sectionalForces.Where(item => item.X == X1).First();

            return GetBetaMPsi(Force_0.MzEd, Force_1.MzEd);
        }

        /// <summary>
        /// Ordering by magnitude makes MMax the end moment of larger absolute value, so ψ = MMin /
        /// MMax lies in [−1, 1]. With equal magnitudes, the stable sort makes MEnd the larger one.
        /// Both ends zero give ψ 0. Example: 100 and −50 give ψ −0.5.
        /// </summary>
        private static double GetBetaMPsi(double MStart, double MEnd)
        {
            List<double> values = new(){ MStart, MEnd };
            double MMax = values.OrderBy(item => Math.Abs(item)).Last();
            double MMin = values.OrderBy(item => Math.Abs(item)).First();

            double Psi;
            if (MMax == 0)
            {
                Psi = 0;
            }
            else
            {
                Psi = MMin / MMax;
            }

            return GetBetaMPsi(Psi);
        }

        private static double GetBetaMPsi(double Psi)
        {
            // A plain Exception is thrown outside [−1, 1] or on NaN. The result runs from 1.1 at ψ
            // = 1 to 2.5 at ψ = −1; ψ −0.5 gives 2.15.
            if (double.IsNaN(Psi) || Psi < -1 || Psi > 1) throw new Exception($"Psi is out of range - {Psi}");

            double BetaMPsi = (1.8 - 0.7 * Psi);
            return BetaMPsi;
        }


        private static double GetBetaMQy(List<SectionalForce> sectionalForces)
        {
            if (IsParabolicMDistribution(sectionalForces))
                return GetBetaMQParabolicDistribution();
            else
                return GetBetaMQParabolicDistribution();
        }

        private static double GetBetaMQz(List<SectionalForce> sectionalForces)
        {
            if (IsParabolicMDistribution(sectionalForces))
                return GetBetaMQParabolicDistribution();
            else
                return GetBetaMQParabolicDistribution();
        }
        
        /// <summary>
        /// This is the constant β_M,Q that GetBetaMQy and GetBetaMQz return for both axes.
        /// </summary>
        private static double GetBetaMQParabolicDistribution()
        {
            return 1.3;
        }

        private static double GetBetaMQLinearDistribution()
        {
            return 1.4;
        }
        #endregion methods
    }
}

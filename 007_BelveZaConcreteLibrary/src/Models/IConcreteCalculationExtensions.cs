/*
 * Reduces a set of concrete checks to the ones that govern. GetDesignCalculations keeps one
 * calculation for each equation number, but for beam (2000) and cantilever (2001) deflection
 * checks it keeps one for each deflection limit. In every group it prefers a calculation that was
 * not carried out over the one with the highest utilization. GetDesignCalculation then picks a
 * single governing entry from that list. The other helpers read utilization, deflection, stress or
 * crack width from it or from the whole set, and IConcreteCalulationComparer orders the
 * calculations within one equation.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section7_2_StressLimitations;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.Models
{
    public static class IConcreteCalculationExtensions
    {
        /// <summary>
        /// Calculated is true only when the input is valid and Utilization is not NaN; then the
        /// message is empty. Otherwise Utilization is NaN and the given message is returned.
        /// </summary>
        public static (bool Calculated, double Utilization, string ErrorMessage) GetCalculationParameters(this IConcreteCalculation calculation, string errorMessage)
        {
            if (calculation.ValidInput && !double.IsNaN(calculation.Utilization))
                return (true, calculation.Utilization, "");
            return (false, double.NaN, errorMessage);
        }

        /// <summary>
        /// The input is enumerated several times, so a lazily built sequence is re-evaluated on
        /// each pass.
        /// </summary>
        public static IReadOnlyList<IConcreteCalculation> GetDesignCalculations(this IEnumerable<IConcreteCalculation> allCalculations)
        {

            List<int> equationNos = allCalculations.Select(item => item.EquationNo).Distinct().ToList();


            List<IConcreteCalculation> designCalculations = new List<IConcreteCalculation>();
            // Deflection results come first and are grouped by limit rather than by equation, so a
            // beam checked against two limits keeps two entries.
            designCalculations.AddRange(allCalculations.GetDesignDeflectionBase_Equations());

            // These equations were already handled above, so removing them stops them from being
            // added a second time, once per equation.
            equationNos.Remove(2000);
            equationNos.Remove(2001);

            foreach (int eqNo in equationNos)
            {
                List<IConcreteCalculation> c_list = allCalculations.Where(item => item.EquationNo == eqNo).ToList();

                // A calculation that was not carried out wins over any utilization, so the failure
                // shows in the design result and is not hidden by a passing check.
                IConcreteCalculation c_designNotCalculated = c_list.Find(item => item.Calculated == false);

                if (c_designNotCalculated != null)
                {
                    designCalculations.Add(c_designNotCalculated);
                    continue;
                }

                // Every item here has the same EquationNo, so the ordering falls to Utilization in
                // descending order and then to |MEd|. For example, utilizations of 0.95 and 0.8
                // put 0.95 at index 0.
                c_list.Sort(new IConcreteCalulationComparer());

                IConcreteCalculation c_design = c_list[0];

                if (c_design != null)
                {
                    designCalculations.Add(c_design);
                }
                else
                {
                    throw new Exception("the relevant calculation could not be found.");
                }

            }

            return designCalculations.AsReadOnly();
        }

        /// <summary>
        /// is sorted by EquationNo -> Utillization -> MEd
        /// </summary>
        public static IConcreteCalculation GetDesignCalculation(this IEnumerable<IConcreteCalculation> allCalculations)
        {
            // A null or empty input gives null instead of an exception. GetUtilization relies on
            // this.
            if (allCalculations == null || allCalculations.Any() == false)
            {
                return null;
            }

            List<IConcreteCalculation> designCalculations = GetDesignCalculations(allCalculations).ToList();

            // The priority is: first any calculation that was not carried out, then any NaN
            // utilization, then the highest utilization. This keeps NaN out of the Max call below.
            IConcreteCalculation unCalculated = designCalculations.Find(item => item.Calculated == false);

            if (unCalculated != null)
            {
                return unCalculated;
            }

            IConcreteCalculation nanUtilization = designCalculations.Find(item => double.IsNaN(item.Utilization) == true);

            if (nanUtilization != null)
            {
                return nanUtilization;
            }


            if (designCalculations != null && designCalculations.Count > 0)
            {

                double maxUtilization = designCalculations.Max(item => item.Utilization);

                // When two results tie, the first one in list order is returned, so deflection
                // results take precedence.
                IConcreteCalculation maxDesign = designCalculations.Find(item => item.Utilization == maxUtilization);

                if (maxDesign != null)
                {
                    return maxDesign;
                }
            }

            throw new Exception("the relevant calculation could not be found.");
        }

        public static double GetUtilization(this IEnumerable<IConcreteCalculation> allCalculations)
        {
            IConcreteCalculation designCalculation = GetDesignCalculation(allCalculations);

            double? utilization = designCalculation?.Utilization;

            // Without a design calculation, for example when the input is empty, the utilization
            // is reported as 0.0.
            if(utilization.HasValue == false)
            {
                return 0.0;
            }

            return utilization.Value;


        }

        public static double? GetMaximumRelativeDeflection(this IEnumerable<IConcreteCalculation> allCalculations)
        {
            // A null input gives null throughout. A calculation that was not carried out turns the
            // whole result into NaN.
            IEnumerable<SE_DeflectionBase> designCalcs = allCalculations?.Where(item => item is SE_DeflectionBase)?.Cast<SE_DeflectionBase>();

            if(designCalcs != null && designCalcs.Any(item => item.Calculated == false))
            {
                return double.NaN;
            }

            // This takes the minimum RelativeDeflection. Casting to double? lets DefaultIfEmpty
            // add a null, and Min skips nulls, so no deflection checks gives null instead of an
            // exception.
            return designCalcs?.Select(item => item.RelativeDeflection)?.Cast<double?>()?.DefaultIfEmpty()?.Min();
        }


        public static double? GetMaxRelativeStressInReinforcement(this IEnumerable<IConcreteCalculation> allCalculations)
        {
            IEnumerable<Section7_2> designCalcs = allCalculations?.Where(item => item is Section7_2)?.Cast<Section7_2>();

            if (designCalcs != null && designCalcs.Any(item => item.Calculated == false))
            {
                return double.NaN;
            }

            // Same pattern with Max: 1.1 and 0.9 give 1.1, and an empty set gives null.
            return designCalcs?.Select(item => item.RelativeStress)?.Cast<double?>()?.DefaultIfEmpty()?.Max();
        }

        public static double? GetMaxCrackWidth(this IEnumerable<IConcreteCalculation> allCalculations)
        {
            IEnumerable<Section7_3_4> designCalcs = allCalculations?.Where(item => item is Section7_3_4)?.Cast<Section7_3_4>();

            if (designCalcs != null && designCalcs.Any(item => item.Calculated == false))
            {
                return double.NaN;
            }

            // This gives the largest crack width wk among the Section7_3_4 checks, or null when
            // there are none.
            return designCalcs?.Select(item => item.wk)?.Cast<double?>()?.DefaultIfEmpty()?.Max();
        }

        private static IReadOnlyList<IConcreteCalculation> GetDesignDeflectionBase_Equations(this IEnumerable<IConcreteCalculation> allCalculations)
        {
            // Cast throws if an item with this equation number is not of the expected type.
            // Keeping beams and cantilevers in separate lists stops them from being grouped
            // together even when their limits match.
            List<SE2000_DeflectionBeam> beamCalcs = allCalculations.Where(item => item.EquationNo == 2000).Cast<SE2000_DeflectionBeam>().ToList();

            List<SE2001_DeflectionCantilever> cantileverCalcs = allCalculations.Where(item => item.EquationNo == 2001).Cast<SE2001_DeflectionCantilever>().ToList();

            List<IConcreteCalculation> result = new List<IConcreteCalculation>();

            result.AddRange(beamCalcs.GetDesignDeflectionBase_Equations());
            result.AddRange(cantileverCalcs.GetDesignDeflectionBase_Equations());

            return result.AsReadOnly();
        }

        private static IReadOnlyList<IConcreteCalculation> GetDesignDeflectionBase_Equations(this IEnumerable<SE_DeflectionBase> allCalculations)
        {
            List<double> relativeDeflections = allCalculations.Select(item => item.RelativeDeflectionLimit).Distinct().ToList();

            List<IConcreteCalculation> designCalculations = new List<IConcreteCalculation>();

            foreach (double relativeDeflection in relativeDeflections)
            {
                // Equals, unlike ==, matches a NaN (unset) limit with itself.
                List<SE_DeflectionBase> c_list = allCalculations.Where(item => item.RelativeDeflectionLimit.Equals(relativeDeflection)).ToList();

                IConcreteCalculation c_designNotCalculated = c_list.Find(item => item.Calculated == false);

                if (c_designNotCalculated != null)
                {
                    designCalculations.Add(c_designNotCalculated);
                    continue;
                }

                // With no uncalculated items left, the governing item is the first one with the
                // largest utilization in that limit group.
                double maxUtilization = c_list.Max(item => item.Utilization);

                // Equals, unlike ==, still finds an item when maxUtilization is NaN.
                IConcreteCalculation c_design = c_list.Find(item => item.Utilization.Equals(maxUtilization));

                if (c_design != null)
                {
                    designCalculations.Add(c_design);
                }
                else
                {
                    throw new Exception("the relevant calculation could not be found.");
                }

            }

            return designCalculations.AsReadOnly();
        }
    }

    public class IConcreteCalulationComparer : IComparer<IConcreteCalculation>
    {
  
        /// <summary>
        /// sorted by EquationNo -> Utillization -> MEd
        /// </summary>
        /// <returns>3 cases are possible!</returns>
        public int Compare(IConcreteCalculation x, IConcreteCalculation y)
        {
            // Lower equation numbers sort first.
            int compEq = x.EquationNo.CompareTo(y.EquationNo);

            if (compEq != 0)
            {
                return compEq;
            }

            // The arguments are swapped so that higher utilization sorts first. For example, x =
            // 0.7 and y = 0.9 gives 1, which places y first.
            int compUti = y.Utilization.CompareTo(x.Utilization);

            if (compUti != 0)
            {
                return compUti;
            }


            // This tiebreak applies only when both items are crack-width checks. Then the larger
            // absolute moment sorts first: MEd of -120 and 80 puts -120 first.
            Section7_3_4 calc = x as Section7_3_4;

            if(calc != null && y is Section7_3_4 c_y)
            {
                int compMoment = Math.Abs(c_y.MEd).CompareTo(Math.Abs(calc.MEd));

                return compMoment;
            }

            // Any other pair with equal keys counts as equal, so their order after sorting is not
            // defined.
            return 0;
        }

    }
}

/*
 * Builds a bending-capacity calculator from a library concrete section and supplies neutral-axis
 * angles for uniaxial bending. GetConcreteSectionCalculator converts the section, its
 * reinforcement and the loads to the bending-capacity library's models. It then picks a concrete
 * stress-strain relation using GetReduceEtaFcdBy10Percent and the optional neutral-axis angle. The
 * My and Mz helpers turn the sign of a design moment into 0/180 or -90/90 degrees, which callers
 * can pass as that angle.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions.Concrete;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using CBend = BelveZa.Concrete.BendingMomentCapacity.Library;

namespace BelveZa.Concrete.Library.NeutralAxis
{
    internal static class NeutralAxisCalculator
    {
        internal static CBend.ConcreteSectionCalculator GetConcreteSectionCalculator(IConcreteSection concreteSection, double axialForce, double Mx, double My, double gammaC, double gammaS, double? neutralAxisAngleInDegrees = null, bool disregardEccentricityZ = false, bool disregardEccentricityY = false, double alphaCC = 1.0)
        {
            CBend.Models.ConcreteSection concreteSectionCBend = BendingMomentCapacityServices.ConvertConcreteSection(concreteSection);
            // Converting the reinforcement needs the converted section's YMax, so the section has
            // to be converted first.
            List<LongitudinalReinforcement> longitudinalReinforcements = BendingMomentCapacityServices.ConvertReinforcement(concreteSection.LongitudinalReinforcements, gammaS, concreteSectionCBend.GetYMax());
            var loads = BendingMomentCapacityServices.GetLoads(concreteSection, axialForce, Mx, My, true, disregardEccentricityZ, disregardEccentricityY);

            // A null angle matches neither list, so it yields true and the parabola-rectangle
            // relation below replaces the rectangular block.
            bool reduceEtaFcdBy10Percent = GetReduceEtaFcdBy10Percent(concreteSection, neutralAxisAngleInDegrees);
            IStressStrainRelations stressStrainRelation = BendingMomentCapacityServices.GetRectangularStressBlockStressStrainRelation(concreteSection.Material, gammaC, reduceEtaFcdBy10Percent, alphaCC);

            if (reduceEtaFcdBy10Percent)
            {
                // Example: alphaCC 1.0, fck 30 and gammaC 1.5 give fcd = 20 in fck's units. This
                // fcd is passed to the parabola-rectangle relation without any 10 % cut.
                double fcd = alphaCC * concreteSection.Material.fck / gammaC; 
                stressStrainRelation = new ParabolaRectangleStressStrainRelations_Figure3_3(fcd, concreteSection.Material.Epsilon_c2, concreteSection.Material.Epsilon_cu2, concreteSection.Material.n);
            }

            // Without an angle, the calculator is built by the overload that takes no angle. With
            // one, the value is passed on. Both use a new trapezoidal decomposition.
            if (neutralAxisAngleInDegrees == null) return new CBend.ConcreteSectionCalculator(concreteSectionCBend, longitudinalReinforcements, loads, stressStrainRelation, new CBend.Services.TrapezoidalDecomposition(), null);
            else return new CBend.ConcreteSectionCalculator(concreteSectionCBend, longitudinalReinforcements, loads, neutralAxisAngleInDegrees.Value, stressStrainRelation, new CBend.Services.TrapezoidalDecomposition(), null);
        }

        /// <summary>
        /// Compression strain is not symmetrical for every case of rectangular section bending
        /// acc. 3.1.7 (3)
        /// </summary>
        internal static bool GetReduceEtaFcdBy10Percent(IConcreteSection concreteSection, double? neutralAxisAngleInDegrees)
        {
            // Only exact matches count. The rectangular list covers both -90 and 270, but a value
            // off by floating-point noise falls through to true.
            var allTopBottomBending = new List<double?>() { 0, 180, 90, -90, 270 };
            var allLeftRightBending = new List<double?>() { 0, 180 };

            //there is some rounding retriction in .net, where double formated in the console shows 180 on rectangle from TopBottom Bending, but in values calculated there is small difference resulting in false negative on the following condition
            if (concreteSection is RectangularConcreteSection && allTopBottomBending.Contains(neutralAxisAngleInDegrees))
            {
                return false;
            }
            else if (concreteSection is TShapeConcreteSection && allLeftRightBending.Contains(neutralAxisAngleInDegrees))
            {
                // T sections keep the rectangular block only at 0 and 180 degrees. Every other
                // section type gets true.
                return false;
            }
            else return true;
        }


        internal static double GetNeutralAxisAngleMyBendingInDegrees(double MyEd)
        {
            // A zero moment counts as positive and maps to 0 degrees; a negative moment maps to
            // 180.
            if (MyEd >= 0)
            {
                return 0d;
            }
            else
            {
                return 180.0;
            }
        }

        internal static double GetNeutralAxisAngleMyBendingInRadians(double MyEd)
        {
            // Example: MyEd = -5 gives 180 degrees, which converts to π radians.
            return GetNeutralAxisAngleMyBendingInDegrees(MyEd) * Math.PI / 180.0;
        }

        internal static double GetNeutralAxisAngleMzBendingInDegrees(double MzEd)
        {
            // A positive or zero Mz maps to -90 degrees; a negative Mz maps to 90.
            if (MzEd >= 0)
            {
                return -90.0;
            }
            else
            {
                return 90.0;
            }
        }

        internal static double GetNeutralAxisAngleMzBendingInRadians(double MzEd)
        {
            return GetNeutralAxisAngleMzBendingInDegrees(MzEd) * Math.PI / 180.0;
        }
    }
}

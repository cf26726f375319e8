/*
 * Builds and caches section calculators for one concrete section, choosing a uniaxial or a biaxial
 * route for each load case. The full-parabola methods convert the section, reinforcement, loads
 * and stress-strain relations, then take the calculator from a moment-curvature service. The
 * linear methods go through NeutralAxisCalculator instead. All methods share one dictionary keyed
 * by a string of the method name and its inputs. Entries are never removed, so a calculator
 * reflects the section as it was when first built.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.Services;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;
using BelveZa.Concrete.Library.NeutralAxis;

namespace BelveZa.Concrete.Library.Services
{
    public class ConcreteSectionCalculatorService
    {
        /// <summary>
        /// Keys carry no section data; the cache belongs to one instance, and each instance holds
        /// one section.
        /// </summary>
        private Dictionary<string, ConcreteSectionCalculator> memoizationCache = new Dictionary<string, ConcreteSectionCalculator>();

        /// <summary>
        /// Internal, so instances are created within this library, and each is bound to one section
        /// for its lifetime.
        /// </summary>
        internal ConcreteSectionCalculatorService(IConcreteSection concreteSection)
        {
            ConcreteSection = concreteSection;
        }
        private IConcreteSection ConcreteSection { get; }

        #region FullParabola_IncludingCreep

        /// <summary>
        /// Every input, including MyEd, MzEd and phiEff, goes into the key, so each distinct load
        /// combination builds and stores its own calculator. The conversions below run only on a
        /// cache miss.
        /// </summary>
        internal ConcreteSectionCalculator GetFullParabolaConcreteSectionCalculator_IncludingCreep(double gammaC, double gammaCE, double gammaS, double NEd, double MyEd, double MzEd, double phiEff)
        {
            var funcName = "GetFullParabolaConcreteSectionCalculator_IncludingCreep";
            var input = $"{funcName}_{gammaC}_{gammaCE}_{gammaS}_{NEd}_{MyEd}_{MzEd}_{phiEff}";
            if (memoizationCache.ContainsKey(input))
            {
                return memoizationCache[input];
            }
            else
            {
                // The converted section supplies GetYMax for the reinforcement conversion, so it
                // has to be converted first.
                var concreteSection = BendingMomentCapacityServices.ConvertConcreteSection(ConcreteSection);
                var reinforcements = BendingMomentCapacityServices.ConvertReinforcement(ConcreteSection.LongitudinalReinforcements, gammaS, concreteSection.GetYMax());
                // Uses the flags true, false, false, the same as the plain full-parabola path; the
                // linear path relies on the defaults of GetLoads.
                var loads = BendingMomentCapacityServices.GetLoads(ConcreteSection, NEd, MyEd, MzEd, true, false, false);
                // phiEff is the only input not used by the plain full-parabola path; here it feeds
                // the creep variant of the stress-strain relations.
                var stressStrainRelations = BendingMomentCapacityServices.GetFullParabolaStressStrainRelations_IncludingCreep(ConcreteSection.Material, gammaC, gammaCE, phiEff);

                ConcreteSectionCalculator calculator;

                // Both uniaxial cases make the same Create call with loads.LoadAngle. Only
                // combined moments or unbalanced reinforcement reach the biaxial service, which is
                // given no angle.
                if (IsPureMyBendingAndSymmetricSection(MzEd))
                {
                    IMomentCurvatureService momentCurvatureService = IMomentCurvatureService.Create(concreteSection, reinforcements, loads, stressStrainRelations, loads.LoadAngle, new TrapezoidalDecomposition());
                    calculator = momentCurvatureService.ConcreteSectionCalculator;
                }
                else if (IsPureMzBendingAndSymmetricSection(MyEd))
                {
                    IMomentCurvatureService momentCurvatureService = IMomentCurvatureService.Create(concreteSection, reinforcements, loads, stressStrainRelations, loads.LoadAngle, new TrapezoidalDecomposition());
                    calculator = momentCurvatureService.ConcreteSectionCalculator;
                }
                else
                {
                    var momentCurvatureService = new MomentCurvatureService_Biaxial(concreteSection, reinforcements, loads, stressStrainRelations, new TrapezoidalDecomposition());
                    calculator = momentCurvatureService.ConcreteSectionCalculator;
                }
                memoizationCache[input] = calculator;
                return calculator;
            }
        }

        #endregion FullParabola_IncludingCreep

        #region FullParabola

        /// <summary>
        /// Same flow as the creep variant but without phiEff. Its key starts with a different
        /// method name, so its entries never mix with creep entries, even for equal loads.
        /// </summary>
        internal ConcreteSectionCalculator GetFullParabolaConcreteSectionCalculator(double gammaC, double gammaCE, double gammaS, double NEd, double MyEd, double MzEd)
        {
            var funcName = "GetFullParabolaConcreteSectionCalculator";
            var input = $"{funcName}_{gammaC}_{gammaCE}_{gammaS}_{NEd}_{MyEd}_{MzEd}";
            if (memoizationCache.ContainsKey(input))
            {
                return memoizationCache[input];
            }
            else
            {
                var concreteSection = BendingMomentCapacityServices.ConvertConcreteSection(ConcreteSection);
                var reinforcements = BendingMomentCapacityServices.ConvertReinforcement(ConcreteSection.LongitudinalReinforcements, gammaS, concreteSection.GetYMax());
                var loads = BendingMomentCapacityServices.GetLoads(ConcreteSection, NEd, MyEd, MzEd, true, false, false);
                var stressStrainRelations = BendingMomentCapacityServices.GetFullParabolaStressStrainRelations(ConcreteSection.Material, gammaC, gammaCE);

                ConcreteSectionCalculator calculator;

                if (IsPureMyBendingAndSymmetricSection(MzEd))
                {
                    IMomentCurvatureService momentCurvatureService = IMomentCurvatureService.Create(concreteSection, reinforcements, loads, stressStrainRelations, loads.LoadAngle, new TrapezoidalDecomposition());
                    calculator = momentCurvatureService.ConcreteSectionCalculator;
                }
                else if (IsPureMzBendingAndSymmetricSection(MyEd))
                {
                    IMomentCurvatureService momentCurvatureService = IMomentCurvatureService.Create(concreteSection, reinforcements, loads, stressStrainRelations, loads.LoadAngle, new TrapezoidalDecomposition());
                    calculator = momentCurvatureService.ConcreteSectionCalculator;
                }
                else
                {
                    var momentCurvatureService = new MomentCurvatureService_Biaxial(concreteSection, reinforcements, loads, stressStrainRelations, new TrapezoidalDecomposition());
                    calculator = momentCurvatureService.ConcreteSectionCalculator;
                }
                memoizationCache[input] = calculator;
                return calculator;
            }
        }
        #endregion FullParabola

        #region Linear Rectangle

        /// <summary>
        /// Unpacks a SectionalForce into the explicit overload, so both forms share one cache entry
        /// for equal values.
        /// </summary>
        internal ConcreteSectionCalculator GetConcreteSectionCalculator(double gammaC, double gammaS, SectionalForce sectionalForce, double alphaCC = 1.0)
        {
            return GetConcreteSectionCalculator(gammaC, gammaS, sectionalForce.NEd, sectionalForce.MyEd, sectionalForce.MzEd, sectionalForce.MyEdValueType, sectionalForce.MzEdValueType, alphaCC);
        }

        internal ConcreteSectionCalculator GetConcreteSectionCalculator(double gammaC, double gammaS, double NEd, double MyEd, double MzEd, MomentValueType myEdValueType, MomentValueType mzEdValueType, double alphaCC = 1.0)
        {
            // Loads are built before the cache lookup because the key needs their LoadAngle.
            var loads = BendingMomentCapacityServices.GetLoads(ConcreteSection, NEd, MyEd, MzEd);
            var loadAngle = loads.LoadAngle;

            var funcName = "GetConcreteSectionCalculator";
            // The key stores the load angle instead of MyEd and MzEd, so loads with the same NEd,
            // value types and angle share a calculator whatever their size.
            var input = $"{funcName}_{gammaC}_{gammaS}_{alphaCC}_{NEd}_{loadAngle}_{myEdValueType}_{mzEdValueType}";
            if (memoizationCache.ContainsKey(input))
            {
                return memoizationCache[input];
            }

            ConcreteSectionCalculator calculator;
            
            // The uniaxial helpers store their own entries under their own keys, so a miss here
            // can add two entries: one inside the helper and one below.
            if (IsPureMyBendingAndSymmetricSection(MzEd))
            {
                calculator = GetConcreteSectionCalculatorMyBending(gammaC, gammaS, NEd, MyEd, myEdValueType, alphaCC);
            }
            else if (IsPureMzBendingAndSymmetricSection(MyEd))
            {
                calculator = GetConcreteSectionCalculatorMzBending(gammaC, gammaS, NEd, MzEd, mzEdValueType, alphaCC);
            }
            else
            {
                // Passes null for the angle argument, which the uniaxial helpers fill from the
                // sign of the moment.
                calculator = NeutralAxisCalculator.GetConcreteSectionCalculator(ConcreteSection, NEd, MyEd, MzEd, gammaC, gammaS, null, alphaCC: alphaCC);
            }

            memoizationCache[input] = calculator;
            return calculator;
        }

        /// <summary>
        /// Builds a calculator for bending about y alone: MzEd is fixed at 0, and the neutral-axis
        /// angle comes from the adjusted moment.
        /// </summary>
        internal ConcreteSectionCalculator GetConcreteSectionCalculatorMyBending(double gammaC, double gammaS, double NEd, double myEd, MomentValueType MyEdValueType, double alphaCC = 1.0)
        {
            var myEd_ = myEd;

            // A zero moment has no sign, so the value type supplies one: myEd 0 with Positive
            // becomes 1, and with Negative becomes −1. Any other value type leaves 0, and
            // Math.Sign then puts 0 in the key.
            if (myEd_ == 0 && MyEdValueType == MomentValueType.Positive) myEd_ = 1;
            else if (myEd_ == 0 && MyEdValueType == MomentValueType.Negative) myEd_ = -1;

            var funcName = "GetConcreteSectionCalculatorMyBending";
            // Key leaves out the moment size, so all y-moments with the same sign, value type and
            // axial force share a calculator.
            var input = $"{funcName}_{gammaC}_{gammaS}_{alphaCC}_{NEd}_{MyEdValueType}_{Math.Sign(myEd_)}";
            if (memoizationCache.ContainsKey(input))
            {
                return memoizationCache[input];
            }
            else
            {
                var neutralLineAngle = NeutralAxisCalculator.GetNeutralAxisAngleMyBendingInDegrees(myEd_);
                // Uses the adjusted myEd_ rather than the original, so a zero input is calculated
                // as ±1.
                var calculator = NeutralAxisCalculator.GetConcreteSectionCalculator(ConcreteSection, NEd, myEd_, 0, gammaC, gammaS, neutralLineAngle, false, true, alphaCC);
                memoizationCache[input] = calculator;
                return calculator;
            }
        }

        /// <summary>
        /// Counterpart of the y helper for bending about z: MyEd is fixed at 0, and the zero-moment
        /// substitution and the sign-based key work the same way.
        /// </summary>
        internal ConcreteSectionCalculator GetConcreteSectionCalculatorMzBending(double gammaC, double gammaS, double NEd, double mzEd, MomentValueType MzEdValueType, double alphaCC = 1.0)
        {
            var mzEd_ = mzEd;

            if (mzEd_ == 0 && MzEdValueType == MomentValueType.Positive) mzEd_ = 1;
            else if (mzEd_ == 0 && MzEdValueType == MomentValueType.Negative) mzEd_ = -1;

            var funcName = "GetConcreteSectionCalculatorMzBending";
            var input = $"{funcName}_{gammaC}_{gammaS}_{alphaCC}_{NEd}_{MzEdValueType}_{Math.Sign(mzEd_)}";
            if (memoizationCache.ContainsKey(input))
            {
                return memoizationCache[input];
            }
            else
            {
                var neutralLineAngle = NeutralAxisCalculator.GetNeutralAxisAngleMzBendingInDegrees(mzEd_);
                // The two boolean arguments are true, false here, the reverse of the false, true
                // passed by the y helper.
                var calculator = NeutralAxisCalculator.GetConcreteSectionCalculator(ConcreteSection, NEd, 0, mzEd_, gammaC, gammaS, neutralLineAngle, true, false, alphaCC);
                memoizationCache[input] = calculator;
                return calculator;
            }
        }

        #endregion Linear Rectangle

        /// <summary>
        /// Returns true for bending about y on balanced bars: mzEd must be exactly 0, and the sum
        /// of yPosition × fyk × As over all bars must round to 0. Two equal bars at y = 0.1 and y =
        /// −0.1 give terms that cancel to 0, so the result is true. An empty bar list also sums to
        /// 0.
        /// </summary>
        internal bool IsPureMyBendingAndSymmetricSection(double mzEd)
        {
            var sum = ConcreteSection.LongitudinalReinforcements.Sum(item => item.yPosition * item.Material.fyk * item.Rebar.As);
            // Rounding to three decimals counts any sum smaller than 0.0005 in size as zero. Only
            // the bars are checked, not the concrete outline.
            if (mzEd == 0 && Math.Round(sum, 3) == 0)
                return true;
            else
                return false;
        }

        internal bool IsPureMzBendingAndSymmetricSection(double myEd)
        {
            // Same test using zPosition, paired with MyEd being exactly 0, for bending about z.
            var sum = ConcreteSection.LongitudinalReinforcements.Sum(item => item.zPosition * item.Material.fyk * item.Rebar.As);
            if (myEd == 0 && Math.Round(sum, 3) == 0)
                return true;
            else
                return false;
        }
    }
}

/*
 * Iteratively works out the effective cross-section of a steel section under N, My, Mz and B,
 * repeating until the effective area settles. The public Get first wraps the gross section in an
 * effective section with no effective subpanels. It then loops. The private Get reads each plate's
 * end stresses from the current section and computes reduced widths a1 and a2 through the Table
 * 4.1/4.2 and Eq. 4.2/4.3 classes. It then rebuilds an effective section on BaseSection.
 * checkCalculateAgain ends the loop once two consecutive areas agree within _tolerance.
 * checkNumberOfIterations stops a run that is still changing after twelve stored passes: it
 * accepts a two-state oscillation or throws.
 */
using BelveZa.Steel.Material.Library.Models;
using MiviZo.Steel.Library.Models.Sections;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_5.Section4_EffectiveCrossSection
{
    public class EffectiveCrossSectionGenerator
    {
        /// <summary>
        /// Results of passes that did not converge, keyed by pass index from 0 and paired with
        /// their area A. The fixed _tolerance of 0.001 is the relative area difference used both
        /// for convergence and for accepting an oscillation.
        /// </summary>
        private Dictionary<int, (IEffectiveSection section, double sectionArea)> _effectiveSections = [];

        // Tolerance = 0.1%
        private double _tolerance = 0.001;

        /// <summary>
        /// Compression is negative throughout. A plate is reduced only when at least one of its end
        /// stresses, rounded to five decimals, is below zero.
        /// </summary>
        public IEffectiveSection Get(ISection section, SteelMaterial material, double N, double My, double Mz, double B)
        {
            // The first pass starts from the gross section wrapped with an empty effective
            // subpanel list.
            var sectionToCalculate = GetEffectiveSection(section, []);
            IEffectiveSection effectiveSection = null;
            var calculateAgain = true;
            var count = 0;

            while (calculateAgain)
            {
                // Each pass reads stresses on the previous result, so the stress distribution
                // follows the latest effective geometry.
                effectiveSection = Get(sectionToCalculate, material, N, My, Mz, B);

                // Stop as soon as this pass's area is within 0.1% of the area it was computed
                // from.
                calculateAgain = checkCalculateAgain(sectionToCalculate, effectiveSection);

                if (!calculateAgain)
                    break;

                // Only non-converged results are stored; a converged one leaves the loop before
                // this line and is returned below.
                _effectiveSections[count] = (effectiveSection, effectiveSection.A);

                // Returns null until count passes 10. At count 11 it either returns a section or
                // throws, so at most twelve passes are stored.
                var tempSection = checkNumberOfIterations(count);

                if (tempSection != null)
                    return tempSection;

                // The next pass takes its stresses from this result.
                sectionToCalculate = effectiveSection;

                count++;
            }

            return effectiveSection;
        }

        /// <summary>
        /// Builds one effective section from the stresses on section. Reduced widths are attached
        /// to the matching subpanels of section.BaseSection.
        /// </summary>
        private IEffectiveSection Get(IEffectiveSection section, SteelMaterial material, double N, double My, double Mz, double B)
        {
            var effectiveSubPanels = new List<IEffectiveSubPanel>();

            // Throws when section has no subpanel list.
            checkGeometryValid(section);

            // Each subpanel yields at most one effective subpanel. AnglePart entries are skipped
            // and any other unknown type throws.
            foreach (var subPanel in section.SubPanels)
            {
                if (subPanel is InternalPart internalPart)
                {
                    var (a1, a2) = getA1AndA2(internalPart, material, N, My, Mz, B);

                    // Widths computed from the current subpanel are paired with the base section's
                    // subpanel at the same list position, checked by width and thickness.
                    var internalPartToAdd = findSubPanel(subPanel, section.SubPanels, section.BaseSection);
                    effectiveSubPanels.Add(new EffectiveInternalPart((InternalPart)internalPartToAdd, a1, a2));
                }
                else if (subPanel is OutstandFlange outstandFlange)
                {
                    var (a1, a2) = getA1AndA2(outstandFlange, material, N, My, Mz, B);

                    var outstandFlangeToAdd = findSubPanel(subPanel, section.SubPanels, section.BaseSection);
                    effectiveSubPanels.Add(new EffectiveOutstandFlange((OutstandFlange)outstandFlangeToAdd, a1, a2));
                }
                else if (subPanel is AnglePart anglePart)
                {
                    // Angle parts add nothing to effectiveSubPanels.
                    continue;
                }
                else
                {
                    throw new Exception($"Unknown subpanel - {subPanel}");
                }
            }

            // The new section is built on BaseSection with only the reduced subpanels collected
            // above.
            var effSection = GetEffectiveSection(section.BaseSection, effectiveSubPanels);

            return effSection;
        }

        /// <summary>
        /// Maps each supported concrete section type to its effective counterpart. Any other type
        /// reaches the throw below.
        /// </summary>
        private IEffectiveSection GetEffectiveSection(ISection section, List<IEffectiveSubPanel> effectiveSubPanels)
        {
            switch (section)
            {
                case ParallelFlangeISection parallelFlangeISection:
                    return new EffectiveParallelFlangeISection(parallelFlangeISection, effectiveSubPanels);

                case WeldedISection weldedISection:
                    return new EffectiveWeldedISection(weldedISection, effectiveSubPanels);

                case WeldedSinglySymmetricISection weldedSinglySymmetricISection:
                    return new EffectiveWeldedSinglySymmetricISection(weldedSinglySymmetricISection, effectiveSubPanels);

                case RectangularHollowSection rectangularHollowSection:
                    return new EffectiveRectangularHollowSection(rectangularHollowSection, effectiveSubPanels);

                case WeldedRectangularHollowSection weldedRectangularHollowSection:
                    return new EffectiveWeldedRectangularHollowSection(weldedRectangularHollowSection, effectiveSubPanels);

                case HotRolledEqualLegAngle hotRolledEqualLegAngle:
                    return new EffectiveHotRolledEqualLegAngle(hotRolledEqualLegAngle, effectiveSubPanels);

                case HotRolledParallelFlangeChannel hotRolledParallelFlangeChannel:
                    return new EffectiveHotRolledParallelFlangeChannel(hotRolledParallelFlangeChannel, effectiveSubPanels);

                case DoubleHotRolledParallelFlangeChannel doubleHotRolledParallelFlangeChannel:
                    return new EffectiveDoubleHotRolledParallelFlangeChannel(doubleHotRolledParallelFlangeChannel, effectiveSubPanels);

                case HotRolledAngle hotRolledAngle:
                    return new EffectiveHotRolledAngle(hotRolledAngle, effectiveSubPanels);

                case DoubleHotRolledAngle doubleHotRolledAngle:
                    return new EffectiveDoubleHotRolledAngle(doubleHotRolledAngle, effectiveSubPanels);

                case ColdFormedParallelFlangeChannel coldFormedParallelFlangeChannel:
                    return new EffectiveColdFormedParallelFlangeChannel(coldFormedParallelFlangeChannel, effectiveSubPanels);

                case HSQSection hsqSection:
                    return new EffectiveHSQSection(hsqSection, effectiveSubPanels);

                case HSQHSection hsqhSection:
                    return new EffectiveHSQHSection(hsqhSection, effectiveSubPanels);

                case ColdFormedAngle coldFormedAngle:
                    return new EffectiveColdFormedAngle(coldFormedAngle, effectiveSubPanels);

                case WeldedTSection weldedTsection:
                    return new EffectiveWeldedTSection(weldedTsection, effectiveSubPanels);

                case WeldedAngle weldedAngle:
                    return new EffectiveWeldedAngle(weldedAngle, effectiveSubPanels);

                case DoubleWeldedAngle doubleWeldedAngle:
                    return new EffectiveDoubleWeldedAngle(doubleWeldedAngle, effectiveSubPanels);

                case WeldedChannel weldedChannel:
                    return new EffectiveWeldedChannel(weldedChannel, effectiveSubPanels);

                case DoubleWeldedChannel doubleWeldedChannel:
                    return new EffectiveDoubleWeldedChannel(doubleWeldedChannel, effectiveSubPanels);
            }

            throw new System.Exception("Unknown section type - " + section.GetType().ToString());
        }

        private (double a1, double a2) getA1AndA2(InternalPart internalPart, SteelMaterial material, double N, double My, double Mz, double B)
        {
            var sigmaStart = internalPart.StressPoint1.SigmaX(N, My, Mz, B);
            var sigmaEnd = internalPart.StressPoint2.SigmaX(N, My, Mz, B);

            // Positive infinity is what the caller receives for a part with no compressed end.
            double a1 = double.PositiveInfinity;
            double a2 = double.PositiveInfinity;

            // Rounding keeps negligible compression such as -0.000001 from triggering a reduction.
            if (Math.Round(sigmaStart, 5) < 0 || Math.Round(sigmaEnd, 5) < 0)
            {
                // Chain: kσ and ψ from the end stresses, then ε for thickness t, then slenderness
                // λp from c and t, then ρ from Eq. 4.2, then the split of ρc into a1 and a2. A NaN
                // λp makes the ρ constructor throw.
                var kSigma = Table4_1_InternalCompressionElements.GetKSigma(sigmaStart, sigmaEnd);
                var psi = Table4_1_InternalCompressionElements.GetPsi(sigmaStart, sigmaEnd);
                var epsilon = material.GetEpsilon(internalPart.t);
                var lambdaP = new Eq_LambdaP(internalPart.c, internalPart.t, epsilon, kSigma);
                var rho = new Eq4_2_RhoInternalPart(lambdaP.LambdaP, psi);
                (a1, a2) = Table4_1_InternalCompressionElements.GetEffectiveWidths(sigmaStart, sigmaEnd, internalPart.c, psi, rho.rho);
            }

            // GetEffectiveWidths returns NaN when none of its branches applies; that case stops
            // here.
            if (double.IsNaN(a1) || double.IsNaN(a2))
            {
                throw new System.Exception("a1 or a2 cannot be NaN");
            }

            return (a1, a2);
        }

        private (double a1, double a2) getA1AndA2(OutstandFlange outstandFlange, SteelMaterial material, double N, double My, double Mz, double B)
        {
            var sigmaStart = outstandFlange.StressPoint1.SigmaX(N, My, Mz, B);
            var sigmaEnd = outstandFlange.StressPoint2.SigmaX(N, My, Mz, B);

            double a1 = double.PositiveInfinity;
            double a2 = double.PositiveInfinity;

            if (Math.Round(sigmaStart, 5) < 0 || Math.Round(sigmaEnd, 5) < 0)
            {
                var kSigma = Table4_2_OutstandCompressionElements.GetKSigma(sigmaStart, sigmaEnd);
                // ψ uses the Table 4.1 helper, which defines it the same way for outstand parts.
                // Eq. 4.3 takes no ψ, so ψ only affects kσ and the width split.
                var psi = Table4_1_InternalCompressionElements.GetPsi(sigmaStart, sigmaEnd);
                var epsilon = material.GetEpsilon(outstandFlange.t);
                var lambdaP = new Eq_LambdaP(outstandFlange.c, outstandFlange.t, epsilon, kSigma);
                var rho = new Eq4_3_RhoOutstandPart(lambdaP.LambdaP);
                (a1, a2) = Table4_2_OutstandCompressionElements.GetEffectiveWidths(sigmaStart, sigmaEnd, outstandFlange.c, psi, rho.rho);
            }

            if (double.IsNaN(a1) || double.IsNaN(a2))
            {
                throw new System.Exception("a1 or a2 cannot be NaN");
            }

            return (a1, a2);
        }

        /// <summary>
        /// Throws only when SubPanels is null, with a message chosen by IsGeometryValid. An empty
        /// list passes and produces an empty effective subpanel list.
        /// </summary>
        private void checkGeometryValid(IEffectiveSection section)
        {
            if (section.SubPanels == null)
            {
                if (!section.IsGeometryValid)
                    throw new System.Exception("Geometry is Invalid");
                else
                    throw new System.Exception("No subpanels defined in section");
            }
        }

        private ISubPanel findSubPanel(ISubPanel subPanel, List<ISubPanel> subPanels, ISection section)
        {
            ISubPanel subPanelToReturn = null;

            // == on the interface type compares references, so subPanel must be the very object
            // held in subPanels.
            var subPanelIndex = subPanels.FindIndex((item) => item == subPanel);

            if (subPanelToReturn == null && subPanelIndex >= 0)
            {
                // Precondition: subPanels and the base section's SubPanels are ordered alike,
                // position by position.
                subPanelToReturn = section.SubPanels[subPanelIndex];
            }

            // A missing index, or a base subpanel whose c or t differs, throws.
            if (subPanelToReturn == null || !equals(subPanel, subPanelToReturn))
            { throw new Exception("Subpanel was not found"); }

            return subPanelToReturn;
        }

        /// <summary>
        /// Dispatches on the first argument's type and casts the second to the same type. A pair of
        /// different kinds throws InvalidCastException; any other subpanel type throws.
        /// </summary>
        internal static bool equals(ISubPanel subPanel1, ISubPanel subPanel2)
        {
            switch (subPanel1)
            {
                case InternalPart internalPart:
                    return equals(internalPart, (InternalPart)subPanel2);

                case OutstandFlange outstandFlange:
                    return equals(outstandFlange, (OutstandFlange)subPanel2);

                default:
                    throw new Exception("Unknown subpanel part");
            }
        }

        /// <summary>
        /// Two parts match when c and t each differ by less than 1e-8 in absolute terms; nothing
        /// else is compared.
        /// </summary>
        internal static bool equals(InternalPart internalPart1, InternalPart internalPart2)
        {
            if (Math.Abs(internalPart1.c - internalPart2.c) >= 1e-8) return false;

            if (Math.Abs(internalPart1.t - internalPart2.t) >= 1e-8) return false;

            return true;
        }
        /// <summary>
        /// Same width and thickness test for outstand flanges.
        /// </summary>
        internal static bool equals(OutstandFlange outstandFlange1, OutstandFlange outstandFlange2)
        {
            if (Math.Abs(outstandFlange1.c - outstandFlange2.c) >= 1e-8) return false;

            if (Math.Abs(outstandFlange1.t - outstandFlange2.t) >= 1e-8) return false;

            return true;
        }

        private IEffectiveSection checkNumberOfIterations(int count)
        {
            // Entries count-3 to count are all present here because count is at least 11.
            if (count > 10)
            {
                // Example: stored areas 100, 90, 100.05 and 90.02 at passes 8 to 11 give ratios
                // 1.0005 and 1.0002, both within 0.001. The result is treated as flipping between
                // two states. The earliest stored section whose area exactly equals the smaller
                // value, 90.02, is returned.
                if (Math.Abs(_effectiveSections[count].sectionArea / _effectiveSections[count - 2].sectionArea - 1) < _tolerance &&
                    Math.Abs(_effectiveSections[count - 1].sectionArea / _effectiveSections[count - 3].sectionArea - 1) < _tolerance)
                    return _effectiveSections.First(item => item.Value.sectionArea == Math.Min(_effectiveSections[count].sectionArea, _effectiveSections[count - 1].sectionArea)).Value.section;
                else
                    throw new Exception($"Effective section was not found - Count = {count}");
            }

            return null;
        }

        private bool checkCalculateAgain(IEffectiveSection oldSection, IEffectiveSection newSection)
        {
            // A NaN or non-positive area on either section forces another pass. Example: old A =
            // 5000 and new A = 5004 give 1.0008, inside 0.999 to 1.001, so the loop stops. New A =
            // 4990 gives 0.998, so it continues.
            if (!double.IsNaN(newSection.A) && newSection.A > 0 && !double.IsNaN(oldSection.A) && oldSection.A > 0)
            {
                var ratio = newSection.A / oldSection.A;
                var upperValue = 1 + _tolerance;
                var lowerValue = 1 - _tolerance;

                if (newSection.A > 0 && oldSection.A > 0 && ratio >= lowerValue && ratio <= upperValue)
                {
                    return false;
                }
            }
            return true;
        }
    }
}

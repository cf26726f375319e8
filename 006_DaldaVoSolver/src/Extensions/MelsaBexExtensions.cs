/*
 * Reduces several cross sections to one representative section, and compares materials by
 * stiffness. There are three selection strategies: a per-property minimum, separate least-inertia
 * sections per axis, and the section with the smallest larger principal inertia. GetWeakest
 * evaluates two of them. Each strategy lets caller-supplied moments of inertia replace the chosen
 * ones. Each requires every input section to share the output's shear-centre offsets and Wagner
 * coefficients, and throws otherwise.
 */
using System.Linq;
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.CrossSections;
using MelsaBex.Library.Models.Loads;
using MelsaBex.Library.Models.Results;

namespace DaldaVo.Solver.Extensions
{
    internal static class MelsaBexExtensions
    {
        /// <summary>
        /// Takes the minimum of each stiffness property independently, so the result can mix values
        /// from different sections. Offsets and Wagner coefficients come from the first section.
        /// Empty input throws from Min or First.
        /// </summary>
        internal static CrossSection GetWeakest_old2(this IEnumerable<CrossSection> crossSections, double? strongAxisMomentOfIntertia = null, double? weakAxisMomentOfInertia = null)
        {
            strongAxisMomentOfIntertia ??= crossSections.Min(item => item.StrongAxisMomentOfInertia);
            weakAxisMomentOfInertia ??= crossSections.Min(item => item.WeakAxisMomentOfInertia);

            var area = crossSections.Min(item => item.Area);
            var newStrongAxisMomentOfInertia = strongAxisMomentOfIntertia.Value;
            var newWeakAxisMomentOfInertia = weakAxisMomentOfInertia.Value;
            var torsionalConstant = crossSections.Min(item => item.TorsionalConstant);
            var strongAxisShearCenterOffset = crossSections.First().StrongAxisShearCenterOffset;
            var weakAxisShearCenterOffset = crossSections.First().WeakAxisShearCenterOffset;
            var strongAxisWagnerCoefficient = crossSections.First().StrongAxisWagnerCoefficient;
            var weakAxisWagnerCoefficient = crossSections.First().WeakAxisWagnerCoefficient;
            var strongAxisShearArea = crossSections.Min(item => item.StrongAxisShearArea);
            var weakAxisShearArea = crossSections.Min(item => item.WeakAxisShearArea);
            var weakAxisBendingCenterOffset = crossSections.First().WeakAxisBendingCenterOffset;
            var strongAxisBendingCenterOffset = crossSections.First().StrongAxisBendingCenterOffset;

            var centrifugalMomentOfInertia = crossSections.Min(item => Math.Abs(item.CentrifugalMomentOfInertia));
            var output = new CrossSection(area, newStrongAxisMomentOfInertia, newWeakAxisMomentOfInertia, torsionalConstant, strongAxisShearCenterOffset, weakAxisShearCenterOffset, strongAxisWagnerCoefficient, weakAxisWagnerCoefficient, strongAxisShearArea, weakAxisShearArea);

            // Every input must match the output's shear-centre offsets and Wagner coefficients; a
            // single differing section makes the whole call throw.
            var valuesAreConsistent = !crossSections.Any(item => item.StrongAxisShearCenterOffset != output.StrongAxisShearCenterOffset) &&
                                      !crossSections.Any(item => item.WeakAxisShearCenterOffset != output.WeakAxisShearCenterOffset) &&
                                      !crossSections.Any(item => item.StrongAxisWagnerCoefficient != output.StrongAxisWagnerCoefficient) &&
                                      !crossSections.Any(item => item.WeakAxisWagnerCoefficient != output.WeakAxisWagnerCoefficient);

            if (!valuesAreConsistent) throw new Exception("Some cross section properties must be the same");

            return output;
        }

        /// <summary>
        /// Chooses the section with the least strong-axis inertia and, separately, the one with the
        /// least weak-axis inertia. Strong-axis, area and torsion properties come from the first of
        /// these, and weak-axis properties from the second.
        /// </summary>
        internal static CrossSection GetWeakest_new(this IEnumerable<CrossSection> crossSections, double? strongAxisMomentOfIntertia = null, double? weakAxisMomentOfInertia = null)
        {
            var strongestByStrongAxis = crossSections.ToList().MinBy(item => item.StrongAxisMomentOfInertia);
            var strongestByWeakAxis = crossSections.ToList().MinBy(item => item.WeakAxisMomentOfInertia);

            // MinBy on an empty list of reference types returns null, so empty input ends here
            // with an exception.
            if (strongestByStrongAxis is null || strongestByWeakAxis is null) throw new Exception("Unable to find cross section");

            strongAxisMomentOfIntertia ??= strongestByStrongAxis.StrongAxisMomentOfInertia;
            weakAxisMomentOfInertia ??= strongestByWeakAxis.WeakAxisMomentOfInertia;

            // If the two sections differ, the result combines them. The consistency check below
            // still requires every input's offsets and Wagner coefficients to equal the ones taken
            // here.
            var output = new CrossSection(
                strongestByStrongAxis.Area,
                strongAxisMomentOfIntertia.Value,
                weakAxisMomentOfInertia.Value,
                strongestByStrongAxis.TorsionalConstant,
                strongestByStrongAxis.StrongAxisShearCenterOffset,
                strongestByWeakAxis.WeakAxisShearCenterOffset,
                strongestByStrongAxis.StrongAxisWagnerCoefficient,
                strongestByWeakAxis.WeakAxisWagnerCoefficient,
                strongestByStrongAxis.StrongAxisShearArea,
                strongestByWeakAxis.WeakAxisShearArea);

            var valuesAreConsistent = !crossSections.Any(item => item.StrongAxisShearCenterOffset != output.StrongAxisShearCenterOffset) &&
                                      !crossSections.Any(item => item.WeakAxisShearCenterOffset != output.WeakAxisShearCenterOffset) &&
                                      !crossSections.Any(item => item.StrongAxisWagnerCoefficient != output.StrongAxisWagnerCoefficient) &&
                                      !crossSections.Any(item => item.WeakAxisWagnerCoefficient != output.WeakAxisWagnerCoefficient);

            if (!valuesAreConsistent) throw new Exception("Some cross section properties must be the same");

            return output;
        }

        /// <summary>
        /// Chooses the single section whose larger principal moment of inertia is smallest. For
        /// principal pairs (100, 20) and (80, 50) the maxima are 100 and 80, so the second section
        /// is chosen. All properties come from that one section.
        /// </summary>
        internal static CrossSection GetWeakest_old(this IEnumerable<CrossSection> crossSections, double? strongAxisMomentOfIntertia = null, double? weakAxisMomentOfInertia = null)
        {
            var strongest = crossSections.ToList().MinBy(item => Math.Max(item.FirstPrincipleAxisMomentOfInertia, item.SecondPrincipleAxisMomentOfInertia));

            if (strongest is null) throw new Exception("Unable to find cross section");

            strongAxisMomentOfIntertia ??= strongest.StrongAxisMomentOfInertia;
            weakAxisMomentOfInertia ??= strongest.WeakAxisMomentOfInertia;

            var output = new CrossSection(
                strongest.Area,
                strongAxisMomentOfIntertia.Value,
                weakAxisMomentOfInertia.Value,
                strongest.TorsionalConstant,
                strongest.StrongAxisShearCenterOffset,
                strongest.WeakAxisShearCenterOffset,
                strongest.StrongAxisWagnerCoefficient,
                strongest.WeakAxisWagnerCoefficient,
                strongest.StrongAxisShearArea,
                strongest.WeakAxisShearArea);

            var valuesAreConsistent = !crossSections.Any(item => item.StrongAxisShearCenterOffset != output.StrongAxisShearCenterOffset) &&
                                      !crossSections.Any(item => item.WeakAxisShearCenterOffset != output.WeakAxisShearCenterOffset) &&
                                      !crossSections.Any(item => item.StrongAxisWagnerCoefficient != output.StrongAxisWagnerCoefficient) &&
                                      !crossSections.Any(item => item.WeakAxisWagnerCoefficient != output.WeakAxisWagnerCoefficient);

            if (!valuesAreConsistent) throw new Exception("Some cross section properties must be the same");

            return output;
        }

        /// <summary>
        /// Returns the GetWeakest_old result. GetWeakest_new is also run on the same input, so an
        /// exception it throws, for example on differing offsets, still leaves this call.
        /// </summary>
        internal static CrossSection GetWeakest(this IEnumerable<CrossSection> crossSections, double? strongAxisMomentOfIntertia = null, double? weakAxisMomentOfInertia = null)
        {
            var old = GetWeakest_old(crossSections, strongAxisMomentOfIntertia: strongAxisMomentOfIntertia, weakAxisMomentOfInertia: weakAxisMomentOfInertia);
            var @new = GetWeakest_new(crossSections, strongAxisMomentOfIntertia: strongAxisMomentOfIntertia, weakAxisMomentOfInertia: weakAxisMomentOfInertia);

            return old;
        }

        /// <summary>
        /// The engine's sections are given in their principal axes (PrincipalAxisAngle is 0) with the
        /// element axis through the bending centre, so the product of inertia and the bending-centre
        /// offsets about those axes are zero.
        /// </summary>
        extension(CrossSection crossSection)
        {
            internal double CentrifugalMomentOfInertia => 0;
            internal double StrongAxisBendingCenterOffset => 0;
            internal double WeakAxisBendingCenterOffset => 0;
        }

        /// <summary>
        /// Only Young's and shear moduli are compared, each rounded to a whole number first.
        /// 210000.4 and 209999.6 both round to 210000 and count as equal, while any other material
        /// property is ignored.
        /// </summary>
        internal static bool HasEqualProperties(this MelsaBex.Library.Models.Material material1, MelsaBex.Library.Models.Material material2)
        {
            if (Math.Round(material1.YoungsModulus, 0) != Math.Round(material2.YoungsModulus, 0)) return false;
            if (Math.Round(material1.ShearModulus, 0) != Math.Round(material2.ShearModulus, 0)) return false;

            return true;
        }
    }
}

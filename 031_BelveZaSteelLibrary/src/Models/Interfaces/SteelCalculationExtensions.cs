/*
 * Reduces a collection of steel calculations first to the governing one per equation and then to a
 * single governing calculation and its utilization. GetAllDesignCalculations keeps one item per
 * equation number, or per number and limit for relative deflection checks. GetDesignCalculations
 * then prunes each check family and equation type down to the candidates ranked first by
 * utilization or by the family's governing sectional force. GetDesignCalculation picks one item
 * from what remains, and GetUtilization reads its value. Each step calls the one before it, so
 * every call recomputes the chain from the raw input.
 */
namespace BelveZa.Steel.Library.Models.Interfaces
{
    public static class SteelCalculationExtensions
    {
        /// <summary>
        /// Deflection checks are grouped by equation number and limit, so one equation with two
        /// limits produces two entries. These groups come first, in ascending equation order. The
        /// remaining calculations follow, grouped by equation number in order of first appearance.
        /// </summary>
        public static IReadOnlyList<ISteelCalculation> GetAllDesignCalculations(this IEnumerable<ISteelCalculation> allCalculations)
        {
            List<ISteelCalculation> allDesignCalculations = [];

            foreach (IGrouping<(int EquationNo, double LimitValue), IRelativeDeflectionCheck> limitGroup in allCalculations
                .OfType<IRelativeDeflectionCheck>()
                .GroupBy(item => (item.EquationNo, item.RelativeDeflectionLimit))
                .OrderBy(group => group.Key.EquationNo))
            {
                // The cast turns the group into the list type that Governing takes. GroupBy never
                // yields an empty group, so Max always has input.
                allDesignCalculations.Add(Governing(limitGroup.Cast<ISteelCalculation>().ToList()));
            }

            foreach (IGrouping<int, ISteelCalculation> group in allCalculations
                .Where(item => item is not IRelativeDeflectionCheck)
                .GroupBy(item => item.EquationNo))
            {
                allDesignCalculations.Add(Governing(group.ToList()));
            }

            return allDesignCalculations.AsReadOnly();
        }

        public static IReadOnlyList<ISteelCalculation> GetDesignCalculations(this IEnumerable<ISteelCalculation> allCalculations)
        {
            List<ISteelCalculation> allDesignCalculations = GetAllDesignCalculations(allCalculations).ToList();
            // The removals are made on a copy because IrrelevantEquations reads the unchanged
            // allDesignCalculations to count the entries for each equation number.
            List<ISteelCalculation> designCalculations = [.. allDesignCalculations];

            // Calculations whose Family is None form no group here.
            foreach (IGrouping<(Enums.CheckFamily Family, Enums.EquationType Type), ISteelCalculation> group in allDesignCalculations
                .Where(item => item.Family != Enums.CheckFamily.None)
                .GroupBy(item => (item.Family, item.EquationType)))
            {
                foreach (ISteelCalculation item in IrrelevantEquations(group.ToList(), allDesignCalculations, GoverningForce(group.Key.Family)))
                {
                    designCalculations.Remove(item);
                }
            }

            return designCalculations;
        }

        public static ISteelCalculation? GetDesignCalculation(this IEnumerable<ISteelCalculation> allCalculations)
        {
            List<ISteelCalculation> designCalculations = GetDesignCalculations(allCalculations).ToList();
            // Only participating items count. An uncalculated item is returned before a NaN
            // utilization, and a NaN one before any finite maximum, so a missing or invalid result
            // cannot be hidden behind a lower utilization.
            designCalculations = designCalculations.FindAll(item => item.ParticipatesInGoverning);
            ISteelCalculation? calculation = designCalculations.Find(item => item.Calculated == false);
            if (calculation != null) return calculation;

            ISteelCalculation? nan = designCalculations.Find(item => double.IsNaN(item.Utilization));
            if (nan != null) return nan;

            if (designCalculations is not null && designCalculations.Count > 0)
            {
                // NaN items have already been returned above, so == compares finite values and
                // finds the first item at the maximum.
                double maxUtilization = designCalculations.Max(item => item.Utilization);
                ISteelCalculation? maxEquation = designCalculations.Find(item => item.Utilization == maxUtilization);
                if (maxEquation != null)
                {
                    return maxEquation;
                }
            }
            else if (allCalculations.ToList().TrueForAll(item => item.ParticipatesInGoverning == false))
            {
                return null;
            }

            throw new Exception("the relevant calculation could not be found.");
        }
        public static double GetUtilization(this IEnumerable<ISteelCalculation> allCalculations)
        {
            ISteelCalculation? gov = GetDesignCalculation(allCalculations);
            var version = gov?.Utilization;
            // A null governing calculation gives a utilization of 0.
            return version ?? 0;
        }

        /// <summary>
        /// Returns NaN if any deflection check is uncalculated, otherwise the smallest
        /// RelativeDeflection. Min gives null when there are no deflection checks.
        /// </summary>
        public static double? GetMaximumRelativeDeflection(this IEnumerable<ISteelCalculation> allCalculations)
        {
            // A null input passes through the null-conditional operators and gives null.
            IEnumerable<IRelativeDeflectionCheck>? relativeDeflectionChecks = allCalculations?.OfType<IRelativeDeflectionCheck>();
            if (relativeDeflectionChecks != null &&
                relativeDeflectionChecks.Any(item => item.Calculated == false))
            {
                return double.NaN;
            }

            return relativeDeflectionChecks?.Min(item => (double?)item.RelativeDeflection);
        }

        /// <summary>
        /// Picks an uncalculated candidate if there is one, else the first with the highest
        /// utilization. Max returns NaN only when every utilization is NaN, and Equals then matches
        /// the first NaN item.
        /// </summary>
        private static ISteelCalculation Governing(List<ISteelCalculation> candidates)
        {
            ISteelCalculation? calculation = candidates.Find(item => item.Calculated == false);
            if (calculation != null) return calculation;

            double maxUtilization = candidates.Max(item => item.Utilization);
            return candidates.Find(item => item.Utilization.Equals(maxUtilization))
                   ?? throw new Exception("the relevant calculation could not be found.");
        }

        /// <summary>
        /// Maps each check family to the force used to rank candidates in IrrelevantEquations.
        /// Families not listed reach the default arm and throw.
        /// </summary>
        private static SectionalForceType GoverningForce(Enums.CheckFamily family)
        {
            return family switch
            {
                Enums.CheckFamily.Tension or Enums.CheckFamily.Compression
                or Enums.CheckFamily.BucklingY or Enums.CheckFamily.BucklingZ
                or Enums.CheckFamily.TorsionalBuckling => SectionalForceType.NEd,

                Enums.CheckFamily.BendingY or Enums.CheckFamily.BendingAndShear or Enums.CheckFamily.LTB => SectionalForceType.MyEd,

                Enums.CheckFamily.BendingZ => SectionalForceType.MzEd,

                Enums.CheckFamily.ShearY => SectionalForceType.VyEd,

                Enums.CheckFamily.ShearZ => SectionalForceType.VzEd,

                Enums.CheckFamily.BendingAndAxial or Enums.CheckFamily.BendingAndCompression => SectionalForceType.NEd_MyEd_MzEd,

                Enums.CheckFamily.ElasticStress => SectionalForceType.All,

                _ => throw new Exception($"No governing sectional force is defined for check family {family}."),
            };
        }

        /// <summary>
        /// Candidates come from the family's equation numbers in ascending order. An equation
        /// number is accepted only if it occurs exactly once among all design calculations, so
        /// repeated numbers are never returned and never removed. The returned list is every
        /// candidate except the top item of each ranking.
        /// </summary>
        private static IReadOnlyList<ISteelCalculation> IrrelevantEquations(List<ISteelCalculation> familyMembers, List<ISteelCalculation> allDesignCalculation, SectionalForceType sectionalForceType)
        {
            List<ISteelCalculation> activeDesigns = [];

            foreach (int equationNumber in familyMembers.Select(item => item.EquationNo).Distinct().OrderBy(equationNo => equationNo))
            {
                List<ISteelCalculation> steelCalculations = allDesignCalculation.FindAll(item => item.EquationNo == equationNumber);
                // Each accepted item must share the section Id of those already accepted, so once
                // the first candidate is in, candidates from other sections are skipped.
                if (steelCalculations.Count == 1
                    && (activeDesigns.Any() == false || activeDesigns.TrueForAll(item => item.BeamSection.Section.Id == steelCalculations.First().BeamSection.Section.Id)))
                {
                    activeDesigns.Add(steelCalculations.First());
                }
            }

            IOrderedEnumerable<ISteelCalculation>? first;
            IOrderedEnumerable<ISteelCalculation>? second;
            switch (sectionalForceType)
            {
                case SectionalForceType.NEd:
                {
                    first = OrderByUtilizationAndSectionalForce(activeDesigns, item => item.BeamSection.SectionalForce.NEd);
                    second = OrderBySectionalForceAndUtilization(activeDesigns, item => item.BeamSection.SectionalForce.NEd);
                    break;
                }
                case SectionalForceType.VyEd:
                {
                    first = OrderByUtilizationAndSectionalForce(activeDesigns, item => item.BeamSection.SectionalForce.VyEd);
                    second = OrderBySectionalForceAndUtilization(activeDesigns, item => item.BeamSection.SectionalForce.VyEd);
                    break;
                }
                case SectionalForceType.VzEd:
                {
                    first = OrderByUtilizationAndSectionalForce(activeDesigns, item => item.BeamSection.SectionalForce.VzEd);
                    second = OrderBySectionalForceAndUtilization(activeDesigns, item => item.BeamSection.SectionalForce.VzEd);
                    break;
                }
                case SectionalForceType.MyEd:
                {
                    first = OrderByUtilizationAndSectionalForce(activeDesigns, item => item.BeamSection.SectionalForce.MyEd);
                    second = OrderBySectionalForceAndUtilization(activeDesigns, item => item.BeamSection.SectionalForce.MyEd);
                    break;
                }
                case SectionalForceType.MzEd:
                {
                    first = OrderByUtilizationAndSectionalForce(activeDesigns, item => item.BeamSection.SectionalForce.MzEd);
                    second = OrderBySectionalForceAndUtilization(activeDesigns, item => item.BeamSection.SectionalForce.MzEd);
                    break;
                }
                case SectionalForceType.NEd_MyEd_MzEd:
                {
                    first = OrderByUtilizationAndSectionalForce(activeDesigns, item => Math.Abs(item.BeamSection.SectionalForce.NEd) + Math.Abs(item.BeamSection.SectionalForce.MyEd) + Math.Abs(item.BeamSection.SectionalForce.MzEd));
                    // Combined-force families use only one ranking, so one candidate survives.
                    second = null;
                    break;
                }
                case SectionalForceType.All:
                {
                    first = OrderByUtilizationAndSectionalForce(activeDesigns, item => Math.Abs(item.BeamSection.SectionalForce.NEd)
                                                                                                      + Math.Abs(item.BeamSection.SectionalForce.MyEd) + Math.Abs(item.BeamSection.SectionalForce.MzEd)
                                                                                                      + Math.Abs(item.BeamSection.SectionalForce.VzEd) + Math.Abs(item.BeamSection.SectionalForce.VyEd) + Math.Abs(item.BeamSection.SectionalForce.MxEd));
                    second = null;
                    break;
                }
                default: throw new Exception("Unknown sectional force type");
            }

            List<ISteelCalculation> irrelevantEquations = new();
            irrelevantEquations.AddRange(activeDesigns);

            // Example for NEd: utilizations 0.8, 0.8 and 0.5 with NEd 100, 200 and 300. The first
            // ranking ties at 0.8 and keeps the item with 200, the second keeps the item with 300,
            // so only the item with 100 is returned. If both rankings pick the same item, the
            // second Remove finds nothing.
            if (first is not null && first!.Any()) irrelevantEquations.Remove(first!.First());
            if (second is not null && second!.Any()) irrelevantEquations.Remove(second!.First());

            return irrelevantEquations;
        }

        private static IOrderedEnumerable<ISteelCalculation> OrderByUtilizationAndSectionalForce(IEnumerable<ISteelCalculation> equations, Func<ISteelCalculation, double> sectionalForceFunc)
        {
            // NaN ranks first because true sorts above false in descending order. Rounding to 8
            // decimals makes near-equal utilizations tie, so the absolute force breaks the tie.
            return equations.OrderByDescending(item => double.IsNaN(item.Utilization))
                .ThenByDescending(item => Math.Round(item.Utilization, 8))
                .ThenByDescending(item => Math.Round(Math.Abs(sectionalForceFunc.Invoke(item)), 8));
        }

        private static IOrderedEnumerable<ISteelCalculation> OrderBySectionalForceAndUtilization(IEnumerable<ISteelCalculation> equations, Func<ISteelCalculation, double> sectionalForceFunc)
        {
            // Ranks by absolute force first, so the item with the largest force is kept even when
            // its utilization is lower.
            return equations.OrderByDescending(item => Math.Round(Math.Abs(sectionalForceFunc.Invoke(item)), 8))
                .ThenByDescending(item => double.IsNaN(item.Utilization))
                .ThenByDescending(item => Math.Round(item.Utilization, 8));
        }
    }
}

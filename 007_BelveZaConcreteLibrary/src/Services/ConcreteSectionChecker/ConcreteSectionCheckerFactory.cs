/*
 * Chooses the checker for a section type and gathers the beam sections it will check from one or
 * two collections of designer results. GetBeamSections keeps either every model or only those with
 * a load combination. It yields each kept designer's BeamSections as one inner list, and Create
 * passes that nested list to the Create method of the checker for the given type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelveZa.Concrete.Library.EN1992_1_1.Section8_2_SpacingOfBars;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;


namespace BelveZa.Concrete.Library.Services.ConcreteSectionChecker
{
    public static class ConcreteSectionCheckerFactory
    {
        /// <summary>
        /// Single-collection form, which passes null as the second collection.
        /// </summary>
        public static IConcreteSectionChecker Create(BelveZaerWithLoadCombinationsCollection designer1, DesignCode designCode, double gammaS, double gammaC, ConcreteSectionType type)
        {
            return Create(designer1, null, designCode, gammaS, gammaC, type);

        }

        /// <summary>
        /// Any ConcreteSectionType value other than the four handled cases throws, so a new type
        /// needs its own case here.
        /// </summary>
        public static IConcreteSectionChecker Create(BelveZaerWithLoadCombinationsCollection designer1, BelveZaerWithLoadCombinationsCollection? designer2, DesignCode designCode, double gammaS, double gammaC, ConcreteSectionType type)
        {
            var beamSectionsList = GetBeamSections(designer1, designer2);

            switch (type)
            {
                case ConcreteSectionType.Beam:
                    return ConcreteSectionCheckerBeam.Create(beamSectionsList, designCode, gammaS, gammaC);

                case ConcreteSectionType.Slab:
                    return ConcreteSectionCheckerSolidSlabs.Create(beamSectionsList, designCode, gammaS, gammaC);

                case ConcreteSectionType.Column:
                    return ConcreteSectionCheckerColumn.Create(beamSectionsList, designCode, gammaS, gammaC);

                case ConcreteSectionType.Wall:
                    return ConcreteSectionCheckerWall.Create(beamSectionsList, designCode, gammaS, gammaC);

                default:
                    {
                        throw new Exception($"Unknown ConcreteSectionType - {type}");
                    }
            }

        }

        public static List<List<BeamSection>> GetBeamSections(BelveZaerWithLoadCombinationsCollection designer1)
        {
            return GetBeamSections(designer1, null);

        }

        /// <summary>
        /// Whether to filter is decided from designer1 alone. If none of its models has a
        /// LoadCombination, all models of both collections are kept; if at least one has, models
        /// without one are dropped from both. For example, designer1 with models {combination,
        /// none} and designer2 with {none} yields one inner list. The order is designer1 then
        /// designer2, and the checkers keep that order when they flatten the lists.
        /// </summary>
        public static List<List<BeamSection>> GetBeamSections(BelveZaerWithLoadCombinationsCollection designer1, BelveZaerWithLoadCombinationsCollection? designer2)
        {
            List<List<BeamSection>> beamSectionsList = new List<List<BeamSection>>();

            List<BelveZaAndLoadCombinationModel> belveZaAndLoadCombinationModelList = new List<BelveZaAndLoadCombinationModel>();

            var isFavourableReduced = designer1.Any(item => item.LoadCombination != null) == false;
            if (isFavourableReduced == true)
            {
                belveZaAndLoadCombinationModelList.AddRange(designer1);
                if (designer2 != null) belveZaAndLoadCombinationModelList.AddRange(designer2);
            }
            else
            {
                belveZaAndLoadCombinationModelList.AddRange(designer1.Where(item => item.LoadCombination != null));
                if (designer2 != null) belveZaAndLoadCombinationModelList.AddRange(designer2.Where(item => item.LoadCombination != null));
            }

            var designerList = new List<BelveZaer>();
            // Each kept model contributes exactly one inner list, so the outer list has one entry
            // per kept model.
            designerList.AddRange(belveZaAndLoadCombinationModelList.Select(item => item.BelveZaer));
            foreach (var designer in designerList)
            {
                beamSectionsList.Add(designer.BeamSections);
            }

            return beamSectionsList;

        }






    }
}

/*
 * Holds the standard steel sections offered to the UI and answers name lookups against the
 * selected catalog. One shared instance is created when the class is first used. Its constructor
 * limits a SectionService to a fixed set of section types and fills StandardSections and
 * SectionOptions. SetSectionCatalogForStandardSections later refills both lists from a chosen
 * catalog.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Sections;
using MiviZo.Steel.Library.Extensions;
using System;
using System.Collections.Generic;
using System.Windows;
using MiviZo.Steel.Library.Services;
using MiviZo.Steel.Library.Data;

namespace MiviZo.Steel.DesktopUI.Library.Services
{
    public class SteelService
    {
        #region Singleton

        private static SteelService _instance = new SteelService();

        private readonly SectionService _sectionService;

        public static SteelService GetInstance()
        {
            if (_instance == null)
            {
                _instance = new SteelService();
            }

            return _instance;
        }
        #endregion

        /// <summary>
        /// Catalog used for name lookups. It starts as All until a catalog is set.
        /// </summary>
        private SectionCatalog _currentSectionCatalog = SectionCatalog.All;

        internal List<string> SectionOptions { get; } = new List<string>();
        internal List<ISection> StandardSections { get; } = new List<ISection>();

        private SteelService()
        {
            _sectionService = new SectionService
            {
                AllowedTypes = new List<Type>()
                {
                    typeof(ColdFormedParallelFlangeChannel),
                    typeof(ColdFormedRectangularHollowSection),
                    typeof(ColdFormedSquareHollowSection),
                    typeof(FlatBar),
                    typeof(HotRolledCircularHollowSection),
                    typeof(HotRolledEqualLegAngle),
                    typeof(HotRolledAngle),
                    typeof(HotRolledParallelFlangeChannel),
                    typeof(HotRolledRectangularHollowSection),
                    typeof(HotRolledSquareHollowSection),
                    typeof(ParallelFlangeISection),
                    typeof(RoundBar),
                    typeof(TaperedFlangeChannel),
                    typeof(TaperedFlangeISection),
                    typeof(WeldedChannel),
                    typeof(WeldedISection),
                    typeof(WeldedRectangularHollowSection),
                    typeof(WeldedSquareHollowSection),
                    typeof(WeldedSinglySymmetricISection)
                }
            };
            // Each section data set adds all its sections. SectionOptions is then filled from
            // StandardSections in the same order, so a name's index matches its section's index.
            _sectionService.All.ForEach(item => { StandardSections.AddRange(item.All); });
            StandardSections.ForEach(item => SectionOptions.Add(item.Name));
        }

        internal void SetSectionCatalogForStandardSections(SectionCatalog sectionCatalog)
        {
            _currentSectionCatalog = sectionCatalog;
            // Both lists are cleared and refilled in place rather than replaced, so any holder of
            // a reference to them sees the new contents. Sections are refilled before names so the
            // index match holds.
            StandardSections.Clear();
            _sectionService.GetAllSectionData(sectionCatalog).ForEach(item => { StandardSections.AddRange(item.All); });
            SectionOptions.Clear();
            StandardSections.ForEach(item => SectionOptions.Add(item.Name));
        }

        internal ISection GetSteelSection(string steelSectionName)
        {
            return _sectionService.GetSection(steelSectionName, _currentSectionCatalog);
        }

        /// <summary>
        /// A name counts as valid only if the current catalog returns a section for it. The check
        /// depends on the catalog last set, not on the StandardSections list.
        /// </summary>
        internal bool IsValidSteelSection(string steelSectionName)
        {
            return GetSteelSection(steelSectionName) != null;
        }
    }
}

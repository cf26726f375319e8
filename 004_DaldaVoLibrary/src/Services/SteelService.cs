/*
 * Provides one shared steel section service that looks up sections by name and keeps
 * SectionOptions, the list of section names in the current section catalog. The constructor limits
 * the section service to a set of section types and then builds the list. Changing the catalog
 * refills that same list object, so callers holding a reference see the new names. Names come from
 * a fixed set of section data groups, and each group is kept only if it belongs to the current
 * catalog.
 */
using System.Linq.Expressions;
using DaldaVo.Library.Adapters;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Materials.Steel;

using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Sections;
using MiviZo.Steel.Library.Services;

namespace DaldaVo.Library.Services;

public class SteelService
{
    private static readonly SteelService _instance = new SteelService();

    private readonly SectionService _sectionService = new SectionService();
    private readonly BelveZa.Steel.Material.Library.Services.SteelMaterialServices _steelMaterialServices = new BelveZa.Steel.Material.Library.Services.SteelMaterialServices();

    /// <summary>
    /// Starts as All, so SectionOptions is populated for all catalogs until a different catalog is
    /// set.
    /// </summary>
    private SectionCatalog _currentSectionCatalog = SectionCatalog.All;

    public List<string> SectionOptions { get; }

    private SteelService()
    {
        // Replaces the instance from the field initializer. It must run before GetSectionOptions,
        // which reads _sectionService.
        _sectionService = new SectionService()
        {
            AllowedTypes = [
                typeof(ColdFormedParallelFlangeChannel),
                typeof(ColdFormedRectangularHollowSection),
                typeof(ColdFormedSquareHollowSection),
                typeof(FlatBar),
                typeof(HotRolledCircularHollowSection),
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
            ]
        };

        SectionOptions = GetSectionOptions();
    }

    public static SteelService GetInstance()
    {
        return _instance;
    }

    public void SetSectionCatalogForStandardSections(SectionCatalog sectionCatalog)
    {
        // Setting the catalog that is already current does nothing, so the list is not rebuilt.
        if (_currentSectionCatalog == sectionCatalog)
            return;

        _currentSectionCatalog = sectionCatalog;

        // Cleared and refilled in place rather than replaced, because SectionOptions has no setter
        // and other code may hold the list.
        SectionOptions.Clear();
        SectionOptions.AddRange(GetSectionOptions());
    }

    public MiviZo.Steel.Library.Models.Sections.ISection? GetSteelSection(string sectionName)
    {
        return _sectionService.GetSection(sectionName);
    }

    public bool IsValidSteelSection(string sectionName)
    {
        // A section name is valid exactly when GetSection finds a section for it.
        if (GetSteelSection(sectionName) is not null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private List<string> GetSectionOptions()
    {
        var output = new List<string>();
        // Each group that passes IsInCatalog adds every section name in its All collection. Groups
        // are added in the order they are listed in AllRelevantSectionData.
        AllRelevantSectionData().Where(x => IsInCatalog(x, _currentSectionCatalog)).SelectMany(item => item.All).ToList().ForEach(item => output.Add(item.Name));
        return output;
    }

    private static bool IsInCatalog(MiviZo.Steel.Library.Data.ISectionData sectionData, SectionCatalog sectionCatalog)
    {
        // None excludes every group that has catalog data and every group without it, which leaves
        // SectionOptions empty.
        if (sectionCatalog == SectionCatalog.None)
        {
            return false;
        }

        if (sectionData is MiviZo.Steel.Library.Data.ISectionCatalogData sectionCatalogData)
        {
            // Catalogs is tested as bit flags: a group passes when it shares any bit with the
            // requested catalog. Groups without catalog data are kept for any catalog except None.
            return (sectionCatalogData.Catalogs & sectionCatalog) != 0;
        }
        return true;

    }

    private List<MiviZo.Steel.Library.Data.ISectionData> AllRelevantSectionData()
    {
        List<MiviZo.Steel.Library.Data.ISectionData> output = new();
        // Each collection expression wraps one data group as a single element. The order of these
        // calls sets the order of SectionOptions.
        output.AddRange([_sectionService.ParallelFlangeISections]);
        output.AddRange([_sectionService.TaperedFlangeISections]);

        output.AddRange([_sectionService.HotRolledSquareHollowSections]);
        output.AddRange([_sectionService.HotRolledSquareHollowSectionsTibnor]);

        output.AddRange([_sectionService.ColdFormedSquareHollowSections]);
        output.AddRange([_sectionService.ColdFormedSquareHollowSectionsTibnor]);

        output.AddRange([_sectionService.HotRolledRectangularHollowSections]);
        output.AddRange([_sectionService.HotRolledRectangularHollowSectionsTibnor]);

        output.AddRange([_sectionService.ColdFormedRectangularHollowSections]);
        output.AddRange([_sectionService.ColdFormedRectangularHollowSectionsTibnor]);
        output.AddRange([_sectionService.RoundBars]);

        return output;
    }
}

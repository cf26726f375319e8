/*
 * Section lookup draws on data sets held by the service, filtered twice: All drops any data set
 * with no allowed section, and GetAllSectionData keeps those in the requested catalogue.
 * GetSection searches those data sets first, then the parametric parsers, then the double-section
 * parsers against each remaining data set. Each stage returns its first allowed hit. The name
 * parsers get the name alone, so they run whatever catalogue is chosen.
 */
using MiviZo.Steel.Library.Data;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.Library.Services;

/// <summary>
/// Finds steel sections by name: first among the catalogue sections of the data sets, then by
/// reading the name as a parametric section ("I 300/200/10/14/10/8/H", "RHS 300/150/10/15/10/H",
/// ...), then as a double section built on a catalogue section ("2x UPE200/10"). When AllowedTypes
/// is set, only sections of those types are offered and found.
/// </summary>
public class SectionService
{
    /// <summary>
    /// Null allows every type. Otherwise a section's exact runtime type must be in the list, so a
    /// subclass of a listed type is not allowed.
    /// </summary>
    public List<Type>? AllowedTypes { get; set; }

    /// <summary>
    /// Each data set is created once per service and reused by every lookup through All.
    /// </summary>
    public ParallelFlangeISectionData ParallelFlangeISections { get; } = new();
    public TaperedFlangeISectionData TaperedFlangeISections { get; } = new();
    public ParallelFlangeChannelData ParallelFlangeChannels { get; } = new();
    public TaperedFlangeChannelData TaperedFlangeChannels { get; } = new();
    public HotRolledEqualLegAngleData HotRolledEqualLegAngles { get; } = new();
    public TaperedTSectionData TaperedTSections { get; } = new();
    public HotRolledSquareHollowSectionData HotRolledSquareHollowSections { get; } = new();
    public HotRolledSquareHollowSectionDataTibnor HotRolledSquareHollowSectionsTibnor { get; } = new();
    public ColdFormedSquareHollowSectionData ColdFormedSquareHollowSections { get; } = new();
    public ColdFormedSquareHollowSectionDataTibnor ColdFormedSquareHollowSectionsTibnor { get; } = new();
    public HotRolledRectangularHollowSectionData HotRolledRectangularHollowSections { get; } = new();
    public HotRolledRectangularHollowSectionDataTibnor HotRolledRectangularHollowSectionsTibnor { get; } = new();
    public ColdFormedRectangularHollowSectionData ColdFormedRectangularHollowSections { get; } = new();
    public ColdFormedRectangularHollowSectionDataTibnor ColdFormedRectangularHollowSectionsTibnor { get; } = new();
    public RoundBarData RoundBars { get; } = new();

    /// <summary>
    /// Every data set whose sections are of an allowed type.
    /// </summary>
    public List<ISectionData> All =>
        new List<ISectionData>
        {
            ParallelFlangeISections, TaperedFlangeISections, ParallelFlangeChannels, TaperedFlangeChannels,
            HotRolledEqualLegAngles, TaperedTSections,
            HotRolledSquareHollowSections, HotRolledSquareHollowSectionsTibnor,
            ColdFormedSquareHollowSections, ColdFormedSquareHollowSectionsTibnor,
            HotRolledRectangularHollowSections, HotRolledRectangularHollowSectionsTibnor,
            ColdFormedRectangularHollowSections, ColdFormedRectangularHollowSectionsTibnor,
            RoundBars,
        }.Where(item => item.All.Any(IsAllowed)).ToList();

    /// <summary>
    /// The allowed data sets of the catalogue; a data set without catalogue information belongs to
    /// every catalogue but None.
    /// </summary>
    public List<ISectionData> GetAllSectionData(SectionCatalog sectionCatalog)
    {
        // A data set matches if its catalogue flags share any bit with the request. None gives an
        // empty list, so the catalogue search and the double sections find nothing, but the
        // parametric parsers still run.
        return All.Where(item => sectionCatalog != SectionCatalog.None
            && (item is not ISectionCatalogData catalogData || (catalogData.Catalogs & sectionCatalog) != 0)).ToList();
    }

    public ISection? GetSection(string name) => GetSection(name, SectionCatalog.All);

    public ISection? GetSection(string name, SectionCatalog sectionCatalog)
    {
        var sectionData = GetAllSectionData(sectionCatalog);

        // The name match ignores case. The order of All decides which data set wins if two hold
        // the same name, since only the first match is returned.
        var section = sectionData.SelectMany(item => item.All).FirstOrDefault(item => string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase));
        if (section is not null)
            return section;

        // The parsers are tried in list order. A parser whose section is of a type that is not
        // allowed does not end the search; the next parser still gets the name. The shown parsers
        // return null on a wrong prefix or part count, so for example "U 150/100/8/10/12/5/H" is
        // only accepted by the channel parser.
        foreach (var parse in ParametricSections)
        {
            section = parse(name);
            if (section is not null && IsAllowed(section))
                return section;
        }

        // The parser loop is outside the data set loop, so parser order comes before data set
        // order when both could match.
        foreach (var parse in DoubleSectionsOnStandardSections)
        {
            foreach (var data in sectionData)
            {
                section = parse(name, data);
                if (section is not null && IsAllowed(section))
                    return section;
            }
        }

        // Null means no stage found an allowed section for the name.
        return null;
    }

    private bool IsAllowed(ISection section) => AllowedTypes is null || AllowedTypes.Contains(section.GetType());

    /// <summary>
    /// List order decides the result only when two parsers accept the same name. The double
    /// sections listed here are parsed from their full dimensions.
    /// </summary>
    private static readonly List<Func<string, ISection?>> ParametricSections =
    [
        ParallelFlangeISection.GetSection, TaperedFlangeISection.GetSection, WeldedISection.GetSection,
        WeldedSinglySymmetricISection.GetSection, HSQSection.GetSection, HSQHSection.GetSection,
        HotRolledParallelFlangeChannel.GetSection, TaperedFlangeChannel.GetSection, WeldedChannel.GetSection,
        ColdFormedParallelFlangeChannel.GetSection, HotRolledAngle.GetSection, HotRolledEqualLegAngle.GetSection,
        WeldedAngle.GetSection, ColdFormedAngle.GetSection, TaperedTSection.GetSection, WeldedTSection.GetSection,
        HotRolledRectangularHollowSection.GetSection, HotRolledSquareHollowSection.GetSection,
        ColdFormedRectangularHollowSection.GetSection, ColdFormedSquareHollowSection.GetSection,
        WeldedRectangularHollowSection.GetSection, WeldedSquareHollowSection.GetSection,
        HotRolledCircularHollowSection.GetSection, RoundBar.GetSection, FlatBar.GetSection,
        DoubleHotRolledAngle.GetSection, DoubleHotRolledEqualLegAngle.GetSection, DoubleHotRolledParallelFlangeChannel.GetSection,
        DoubleTaperedFlangeChannel.GetSection, DoubleWeldedAngle.GetSection, DoubleWeldedChannel.GetSection,
    ];

    /// <summary>
    /// Each parser is handed one data set at a time, in which it looks up the single section the
    /// double section is built on.
    /// </summary>
    private static readonly List<Func<string, ISectionData, ISection?>> DoubleSectionsOnStandardSections =
    [
        DoubleHotRolledAngle.GetSectionByStandardSection, DoubleHotRolledEqualLegAngle.GetSectionByStandardSection,
        DoubleHotRolledParallelFlangeChannel.GetSectionByStandardSection, DoubleTaperedFlangeChannel.GetSectionByStandardSection,
    ];
}

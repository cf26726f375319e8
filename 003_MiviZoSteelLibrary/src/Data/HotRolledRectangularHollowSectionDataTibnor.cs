/*
 * Supplies a fixed catalogue of hot-rolled rectangular hollow sections, each built from five
 * numeric dimensions and a designation label. Callers reach it through two interfaces. One gives
 * the catalogue value the whole set belongs to. The other gives the sections themselves as a
 * freshly built list on every read. The class has no fields and no shared state, so the two
 * members can be read in any order and any number of times.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.Library.Data;

/// <summary>
/// The class implements both interfaces so one object can answer which catalogue it represents and
/// which sections it holds. Adding a section means adding one constructor call to the list below;
/// nothing else in the class needs to change.
/// </summary>
public class HotRolledRectangularHollowSectionDataTibnor : ISectionCatalogData, ISectionData
{
    /// <summary>
    /// Returns the same single enum value on every read, so every section in the list is tagged
    /// with one catalogue and none carries its own catalogue value.
    /// </summary>
    public SectionCatalog Catalogs => SectionCatalog.Tibnor;

    public List<ISection> All => new()
    {
        new HotRolledRectangularHollowSection(0.05, 0.03, 0.004, 0.006, 0.004, "RHS50x30x4.0/H"),
        new HotRolledRectangularHollowSection(0.06, 0.04, 0.003, 0.0045, 0.003, "RHS60x40x3.0/H"),
        new HotRolledRectangularHollowSection(0.06, 0.04, 0.004, 0.006, 0.004, "RHS60x40x4.0/H"),
        new HotRolledRectangularHollowSection(0.07, 0.04, 0.004, 0.006, 0.004, "RHS70x40x4.0/H"),
        new HotRolledRectangularHollowSection(0.08, 0.04, 0.004, 0.006, 0.004, "RHS80x40x4.0/H"),
        new HotRolledRectangularHollowSection(0.08, 0.04, 0.005, 0.0075, 0.005, "RHS80x40x5.0/H"),
        new HotRolledRectangularHollowSection(0.09, 0.05, 0.0036, 0.0054, 0.0036, "RHS90x50x3.6/H"),
        new HotRolledRectangularHollowSection(0.09, 0.05, 0.004, 0.006, 0.004, "RHS90x50x4.0/H"),
        new HotRolledRectangularHollowSection(0.09, 0.05, 0.005, 0.0075, 0.005, "RHS90x50x5.0/H"),
        new HotRolledRectangularHollowSection(0.1, 0.05, 0.003, 0.0045, 0.003, "RHS100x50x3.0/H"),
        new HotRolledRectangularHollowSection(0.1, 0.05, 0.004, 0.006, 0.004, "RHS100x50x4.0/H"),
        new HotRolledRectangularHollowSection(0.1, 0.05, 0.005, 0.0075, 0.005, "RHS100x50x5.0/H"),
        new HotRolledRectangularHollowSection(0.1, 0.05, 0.0056, 0.008400000000000001, 0.0056, "RHS100x50x5.6/H"),
        new HotRolledRectangularHollowSection(0.1, 0.05, 0.0063, 0.00945, 0.0063, "RHS100x50x6.3/H"),
        new HotRolledRectangularHollowSection(0.1, 0.05, 0.008, 0.012, 0.008, "RHS100x50x8.0/H"),
        new HotRolledRectangularHollowSection(0.1, 0.06, 0.0036, 0.0054, 0.0036, "RHS100x60x3.6/H"),
        new HotRolledRectangularHollowSection(0.1, 0.06, 0.004, 0.006, 0.004, "RHS100x60x4.0/H"),
        new HotRolledRectangularHollowSection(0.1, 0.06, 0.005, 0.0075, 0.005, "RHS100x60x5.0/H"),
        new HotRolledRectangularHollowSection(0.1, 0.06, 0.0056, 0.008400000000000001, 0.0056, "RHS100x60x5.6/H"),
        new HotRolledRectangularHollowSection(0.1, 0.06, 0.0063, 0.00945, 0.0063, "RHS100x60x6.3/H"),
        new HotRolledRectangularHollowSection(0.12, 0.06, 0.0036, 0.0054, 0.0036, "RHS120x60x3.6/H"),
        new HotRolledRectangularHollowSection(0.12, 0.06, 0.004, 0.006, 0.004, "RHS120x60x4.0/H"),
        new HotRolledRectangularHollowSection(0.12, 0.06, 0.005, 0.0075, 0.005, "RHS120x60x5.0/H"),
        new HotRolledRectangularHollowSection(0.12, 0.06, 0.0063, 0.00945, 0.0063, "RHS120x60x6.3/H"),
        new HotRolledRectangularHollowSection(0.12, 0.08, 0.004, 0.006, 0.004, "RHS120x80x4.0/H"),
        new HotRolledRectangularHollowSection(0.12, 0.08, 0.005, 0.0075, 0.005, "RHS120x80x5.0/H"),
        new HotRolledRectangularHollowSection(0.12, 0.08, 0.0063, 0.00945, 0.0063, "RHS120x80x6.3/H"),
        new HotRolledRectangularHollowSection(0.12, 0.08, 0.008, 0.012, 0.008, "RHS120x80x8.0/H"),
        new HotRolledRectangularHollowSection(0.14, 0.07, 0.004, 0.006, 0.004, "RHS140x70x4.0/H"),
        new HotRolledRectangularHollowSection(0.14, 0.07, 0.005, 0.0075, 0.005, "RHS140x70x5.0/H"),
        new HotRolledRectangularHollowSection(0.14, 0.07, 0.0063, 0.00945, 0.0063, "RHS140x70x6.3/H"),
        new HotRolledRectangularHollowSection(0.14, 0.08, 0.004, 0.006, 0.004, "RHS140x80x4.0/H"),
        new HotRolledRectangularHollowSection(0.14, 0.08, 0.0063, 0.00945, 0.0063, "RHS140x80x6.3/H"),
        new HotRolledRectangularHollowSection(0.15, 0.1, 0.005, 0.0075, 0.005, "RHS150x100x5.0/H"),
        new HotRolledRectangularHollowSection(0.15, 0.1, 0.0063, 0.00945, 0.0063, "RHS150x100x6.3/H"),
        new HotRolledRectangularHollowSection(0.15, 0.1, 0.008, 0.012, 0.008, "RHS150x100x8.0/H"),
        new HotRolledRectangularHollowSection(0.15, 0.1, 0.01, 0.015, 0.01, "RHS150x100x10.0/H"),
        new HotRolledRectangularHollowSection(0.16, 0.08, 0.004, 0.006, 0.004, "RHS160x80x4.0/H"),
        new HotRolledRectangularHollowSection(0.16, 0.08, 0.005, 0.0075, 0.005, "RHS160x80x5.0/H"),
        new HotRolledRectangularHollowSection(0.16, 0.08, 0.0063, 0.00945, 0.0063, "RHS160x80x6.3/H"),
        new HotRolledRectangularHollowSection(0.16, 0.08, 0.008, 0.012, 0.008, "RHS160x80x8.0/H"),
        new HotRolledRectangularHollowSection(0.16, 0.08, 0.01, 0.015, 0.01, "RHS160x80x10.0/H"),
        new HotRolledRectangularHollowSection(0.16, 0.09, 0.005, 0.0075, 0.005, "RHS160x90x5.0/H"),
        new HotRolledRectangularHollowSection(0.16, 0.09, 0.0070999999999999995, 0.01065, 0.0070999999999999995, "RHS160x90x7.1/H"),
        new HotRolledRectangularHollowSection(0.16, 0.09, 0.008, 0.012, 0.008, "RHS160x90x8.0/H"),
        new HotRolledRectangularHollowSection(0.18, 0.1, 0.0056, 0.008400000000000001, 0.0056, "RHS180x100x5.6/H"),
        new HotRolledRectangularHollowSection(0.18, 0.1, 0.0063, 0.00945, 0.0063, "RHS180x100x6.3/H"),
        new HotRolledRectangularHollowSection(0.18, 0.1, 0.008, 0.012, 0.008, "RHS180x100x8.0/H"),
        new HotRolledRectangularHollowSection(0.18, 0.1, 0.01, 0.015, 0.01, "RHS180x100x10.0/H"),
        new HotRolledRectangularHollowSection(0.2, 0.1, 0.005, 0.0075, 0.005, "RHS200x100x5.0/H"),
        new HotRolledRectangularHollowSection(0.2, 0.1, 0.0063, 0.00945, 0.0063, "RHS200x100x6.3/H"),
        new HotRolledRectangularHollowSection(0.2, 0.1, 0.008, 0.012, 0.008, "RHS200x100x8.0/H"),
        new HotRolledRectangularHollowSection(0.2, 0.1, 0.01, 0.015, 0.01, "RHS200x100x10.0/H"),
        new HotRolledRectangularHollowSection(0.2, 0.1, 0.0125, 0.01875, 0.0125, "RHS200x100x12.5/H"),
        new HotRolledRectangularHollowSection(0.2, 0.12, 0.0063, 0.00945, 0.0063, "RHS200x120x6.3/H"),
        new HotRolledRectangularHollowSection(0.2, 0.12, 0.008, 0.012, 0.008, "RHS200x120x8.0/H"),
        new HotRolledRectangularHollowSection(0.2, 0.12, 0.01, 0.015, 0.01, "RHS200x120x10.0/H"),
        new HotRolledRectangularHollowSection(0.22, 0.12, 0.0063, 0.00945, 0.0063, "RHS220x120x6.3/H"),
        new HotRolledRectangularHollowSection(0.22, 0.12, 0.008, 0.012, 0.008, "RHS220x120x8.0/H"),
        new HotRolledRectangularHollowSection(0.22, 0.12, 0.01, 0.015, 0.01, "RHS220x120x10.0/H"),
        new HotRolledRectangularHollowSection(0.25, 0.15, 0.0063, 0.00945, 0.0063, "RHS250x150x6.3/H"),
        new HotRolledRectangularHollowSection(0.25, 0.15, 0.008, 0.012, 0.008, "RHS250x150x8.0/H"),
        new HotRolledRectangularHollowSection(0.25, 0.15, 0.01, 0.015, 0.01, "RHS250x150x10.0/H"),
        new HotRolledRectangularHollowSection(0.25, 0.15, 0.0125, 0.01875, 0.0125, "RHS250x150x12.5/H"),
        new HotRolledRectangularHollowSection(0.26, 0.14, 0.0063, 0.00945, 0.0063, "RHS260x140x6.3/H"),
        new HotRolledRectangularHollowSection(0.26, 0.14, 0.008, 0.012, 0.008, "RHS260x140x8.0/H"),
        new HotRolledRectangularHollowSection(0.3, 0.2, 0.0063, 0.00945, 0.0063, "RHS300x200x6.3/H"),
        new HotRolledRectangularHollowSection(0.3, 0.2, 0.008, 0.012, 0.008, "RHS300x200x8.0/H"),
        new HotRolledRectangularHollowSection(0.3, 0.2, 0.01, 0.015, 0.01, "RHS300x200x10.0/H"),
        new HotRolledRectangularHollowSection(0.3, 0.2, 0.0125, 0.01875, 0.0125, "RHS300x200x12.5/H"),
        new HotRolledRectangularHollowSection(0.3, 0.2, 0.016, 0.024, 0.016, "RHS300x200x16.0/H"),
        new HotRolledRectangularHollowSection(0.4, 0.2, 0.01, 0.015, 0.01, "RHS400x200x10.0/H"),
        new HotRolledRectangularHollowSection(0.4, 0.2, 0.0125, 0.01875, 0.0125, "RHS400x200x12.5/H"),
        new HotRolledRectangularHollowSection(0.4, 0.2, 0.016, 0.024, 0.016, "RHS400x200x16.0/H"),
        new HotRolledRectangularHollowSection(0.45, 0.25, 0.01, 0.015, 0.01, "RHS450x250x10.0/H"),
        new HotRolledRectangularHollowSection(0.45, 0.25, 0.0125, 0.01875, 0.0125, "RHS450x250x12.5/H"),
        new HotRolledRectangularHollowSection(0.45, 0.25, 0.016, 0.024, 0.016, "RHS450x250x16.0/H"),
    };
}

/*
 * Provides a fixed catalog of cold-formed rectangular hollow sections through the
 * ISectionCatalogData interface, and tags them with the Tibnor catalog value. Each entry is built
 * from four numbers plus a designation string. The first two numbers are the outer sizes from the
 * designation in millimetres divided by 1000, so "RHS50x30x2.5/C" gets 0.05 and 0.03. The third
 * number is the wall thickness from the designation, so 2.5 becomes 0.0025. Catalog-level code can
 * read the Catalogs tag to know where the entries came from, and read All to get the sections
 * themselves.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.Library.Data;

/// <summary>
/// Holds no fields or state. Both members are getters that return the same content on every read,
/// so an instance can be created freely and used in any order.
/// </summary>
public class ColdFormedRectangularHollowSectionDataTibnor : ISectionCatalogData
{
    /// <summary>
    /// Fixed to a single Tibnor value no matter which entries All returns. Any section added to the
    /// list below is reported under this catalog without further changes.
    /// </summary>
    public SectionCatalog Catalogs => SectionCatalog.Tibnor;

    /// <summary>
    /// The getter is expression-bodied with a collection expression, so each read builds a new List
    /// and new section objects. Callers can add, remove or reorder items without changing what
    /// later reads return. The cost is that every read allocates every entry again, so callers that
    /// read it often may want to keep the result. The entries are sorted by the first size, then
    /// the second size, then thickness, for example 100x40 comes before 100x50, and 100x50x3.0
    /// comes before 100x50x4.0. A new size should go in at its sorted place if that order matters
    /// to readers. The fourth argument equals the thickness for walls up to 6 mm. For 8 and 10 mm
    /// walls it is 1.5 times the thickness, so 0.008 gives 0.012 and 0.01 gives 0.015. For 12.5 mm
    /// walls it is twice the thickness, so 0.0125 gives 0.025. A new entry should follow the same
    /// rule for its wall thickness.
    /// </summary>
    public List<ISection> All =>
        [
            new ColdFormedRectangularHollowSection(0.05, 0.03, 0.0025, 0.0025, "RHS50x30x2.5/C"),
            new ColdFormedRectangularHollowSection(0.05, 0.03, 0.003, 0.003, "RHS50x30x3.0/C"),
            new ColdFormedRectangularHollowSection(0.05, 0.03, 0.004, 0.004, "RHS50x30x4.0/C"),
            new ColdFormedRectangularHollowSection(0.06, 0.04, 0.003, 0.003, "RHS60x40x3.0/C"),
            new ColdFormedRectangularHollowSection(0.06, 0.04, 0.004, 0.004, "RHS60x40x4.0/C"),
            new ColdFormedRectangularHollowSection(0.06, 0.04, 0.005, 0.005, "RHS60x40x5.0/C"),
            new ColdFormedRectangularHollowSection(0.08, 0.04, 0.003, 0.003, "RHS80x40x3.0/C"),
            new ColdFormedRectangularHollowSection(0.08, 0.04, 0.004, 0.004, "RHS80x40x4.0/C"),
            new ColdFormedRectangularHollowSection(0.08, 0.04, 0.005, 0.005, "RHS80x40x5.0/C"),
            new ColdFormedRectangularHollowSection(0.08, 0.06, 0.004, 0.004, "RHS80x60x4.0/C"),
            new ColdFormedRectangularHollowSection(0.09, 0.05, 0.004, 0.004, "RHS90x50x4.0/C"),
            new ColdFormedRectangularHollowSection(0.09, 0.05, 0.005, 0.005, "RHS90x50x5.0/C"),
            new ColdFormedRectangularHollowSection(0.1, 0.04, 0.004, 0.004, "RHS100x40x4.0/C"),
            new ColdFormedRectangularHollowSection(0.1, 0.05, 0.003, 0.003, "RHS100x50x3.0/C"),
            new ColdFormedRectangularHollowSection(0.1, 0.05, 0.004, 0.004, "RHS100x50x4.0/C"),
            new ColdFormedRectangularHollowSection(0.1, 0.05, 0.005, 0.005, "RHS100x50x5.0/C"),
            new ColdFormedRectangularHollowSection(0.1, 0.05, 0.006, 0.006, "RHS100x50x6.0/C"),
            new ColdFormedRectangularHollowSection(0.1, 0.06, 0.004, 0.004, "RHS100x60x4.0/C"),
            new ColdFormedRectangularHollowSection(0.1, 0.06, 0.005, 0.005, "RHS100x60x5.0/C"),
            new ColdFormedRectangularHollowSection(0.1, 0.06, 0.006, 0.006, "RHS100x60x6.0/C"),
            new ColdFormedRectangularHollowSection(0.1, 0.08, 0.004, 0.004, "RHS100x80x4.0/C"),
            new ColdFormedRectangularHollowSection(0.12, 0.06, 0.004, 0.004, "RHS120x60x4.0/C"),
            new ColdFormedRectangularHollowSection(0.12, 0.06, 0.005, 0.005, "RHS120x60x5.0/C"),
            new ColdFormedRectangularHollowSection(0.12, 0.06, 0.006, 0.006, "RHS120x60x6.0/C"),
            new ColdFormedRectangularHollowSection(0.12, 0.08, 0.004, 0.004, "RHS120x80x4.0/C"),
            new ColdFormedRectangularHollowSection(0.12, 0.08, 0.005, 0.005, "RHS120x80x5.0/C"),
            new ColdFormedRectangularHollowSection(0.12, 0.08, 0.006, 0.006, "RHS120x80x6.0/C"),
            new ColdFormedRectangularHollowSection(0.12, 0.08, 0.008, 0.012, "RHS120x80x8.0/C"),
            new ColdFormedRectangularHollowSection(0.14, 0.07, 0.004, 0.004, "RHS140x70x4.0/C"),
            new ColdFormedRectangularHollowSection(0.14, 0.07, 0.005, 0.005, "RHS140x70x5.0/C"),
            new ColdFormedRectangularHollowSection(0.14, 0.08, 0.004, 0.004, "RHS140x80x4.0/C"),
            new ColdFormedRectangularHollowSection(0.14, 0.08, 0.006, 0.006, "RHS140x80x6.0/C"),
            new ColdFormedRectangularHollowSection(0.15, 0.1,  0.004, 0.004, "RHS150x100x4.0/C"),
            new ColdFormedRectangularHollowSection(0.15, 0.1,  0.005, 0.005, "RHS150x100x5.0/C"),
            new ColdFormedRectangularHollowSection(0.15, 0.1,  0.006, 0.006, "RHS150x100x6.0/C"),
            new ColdFormedRectangularHollowSection(0.15, 0.1, 0.008, 0.012, "RHS150x100x8.0/C"),
            new ColdFormedRectangularHollowSection(0.15, 0.1,  0.01,  0.015, "RHS150x100x10.0/C"),
            new ColdFormedRectangularHollowSection(0.16, 0.08, 0.004, 0.004, "RHS160x80x4.0/C"),
            new ColdFormedRectangularHollowSection(0.16, 0.08, 0.005, 0.005, "RHS160x80x5.0/C"),
            new ColdFormedRectangularHollowSection(0.16, 0.08, 0.006, 0.006, "RHS160x80x6.0/C"),
            new ColdFormedRectangularHollowSection(0.16, 0.08, 0.008, 0.012, "RHS160x80x8.0/C"),
            new ColdFormedRectangularHollowSection(0.18, 0.1,  0.006, 0.006, "RHS180x100x6.0/C"),
            new ColdFormedRectangularHollowSection(0.18, 0.1,  0.008, 0.012, "RHS180x100x8.0/C"),
            new ColdFormedRectangularHollowSection(0.18, 0.1,  0.01,  0.015, "RHS180x100x10.0/C"),
            new ColdFormedRectangularHollowSection(0.2,  0.1,  0.005, 0.005, "RHS200x100x5.0/C"),
            new ColdFormedRectangularHollowSection(0.2,  0.1,  0.006, 0.006, "RHS200x100x6.0/C"),
            new ColdFormedRectangularHollowSection(0.2,  0.1,  0.008, 0.012, "RHS200x100x8.0/C"),
            new ColdFormedRectangularHollowSection(0.2,  0.1,  0.01,  0.015, "RHS200x100x10.0/C"),
            new ColdFormedRectangularHollowSection(0.2, 0.1, 0.0125, 0.025, "RHS200x100x12.5/C"),
            new ColdFormedRectangularHollowSection(0.2, 0.12, 0.006, 0.006, "RHS200x120x6.0/C"),
            new ColdFormedRectangularHollowSection(0.2, 0.12, 0.008, 0.012, "RHS200x120x8.0/C"),
            new ColdFormedRectangularHollowSection(0.2, 0.12, 0.01, 0.015, "RHS200x120x10.0/C"),
            new ColdFormedRectangularHollowSection(0.25, 0.15, 0.006, 0.006, "RHS250x150x6.0/C"),
            new ColdFormedRectangularHollowSection(0.25, 0.15, 0.008, 0.012, "RHS250x150x8.0/C"),
            new ColdFormedRectangularHollowSection(0.25, 0.15, 0.01, 0.015, "RHS250x150x10.0/C"),
            new ColdFormedRectangularHollowSection(0.25, 0.15, 0.0125, 0.025, "RHS250x150x12.5/C"),
            new ColdFormedRectangularHollowSection(0.3, 0.2, 0.006, 0.006, "RHS300x200x6.0/C"),
            new ColdFormedRectangularHollowSection(0.3, 0.2, 0.008, 0.012, "RHS300x200x8.0/C"),
            new ColdFormedRectangularHollowSection(0.3, 0.2, 0.01, 0.015, "RHS300x200x10.0/C"),
            new ColdFormedRectangularHollowSection(0.3, 0.2, 0.0125, 0.025, "RHS300x200x12.5/C"),
            new ColdFormedRectangularHollowSection(0.4, 0.2, 0.006, 0.006, "RHS400x200x6.0/C"),
            new ColdFormedRectangularHollowSection(0.4, 0.2, 0.008, 0.012, "RHS400x200x8.0/C"),
            new ColdFormedRectangularHollowSection(0.4, 0.2, 0.01, 0.015, "RHS400x200x10.0/C"),
            new ColdFormedRectangularHollowSection(0.4, 0.2, 0.0125, 0.025, "RHS400x200x12.5/C"),
        ];
}

/*
 * Holds a fixed table of cold-formed rectangular hollow sections, each exposed as a property that
 * builds a new ColdFormedRectangularHollowSection from four lengths in metres and a display label.
 * The All property gathers these properties into one list for callers that work through the
 * ISectionCatalogData interface, and Catalogs tags the whole set with a single catalog value.
 * Nothing is cached, so each read of a section property or of All allocates new objects, and no
 * shared state exists between calls.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.Library.Data
{
    /// <summary>
    /// Implements ISectionCatalogData purely as data, with no fields or logic beyond building
    /// section objects on demand.
    /// </summary>
    public class ColdFormedRectangularHollowSectionData : ISectionCatalogData
    {
        /// <summary>
        /// The internal constructor means only code in this assembly can create the data set, so
        /// outside callers reach it through whatever the library exposes rather than by new.
        /// </summary>
        internal ColdFormedRectangularHollowSectionData() { }

        /// <summary>
        /// Every section here reports the same catalog, so a caller filtering by catalog gets
        /// either all of this list or none of it.
        /// </summary>
        public SectionCatalog Catalogs => SectionCatalog.TekniskStaabi;

        /// <summary>
        /// Builds a fresh list on every read by calling each named property, so each call also
        /// yields new section instances; changing the returned list or its items has no effect on
        /// later calls, and two reads never share references. Order runs by height, then width,
        /// then wall thickness, for example 100x50 before 100x60 and 300x200 before 400x200. A
        /// property added below shows up here only if it is also written into this list.
        /// </summary>
        public List<ISection> All => [ RHS40x20x2C, RHS50x30x2_5C, RHS50x30x3C, RHS50x30x4C, RHS60x40x2_5C, RHS60x40x3C, RHS60x40x4C, RHS70x50x3C, RHS70x50x4C, RHS70x50x5C, RHS80x40x3C, RHS80x40x4C, RHS80x40x5C, RHS90x50x3C, RHS90x50x4C, RHS90x50x5C, RHS100x50x3C, RHS100x50x4C, RHS100x50x5C, RHS100x50x6C, RHS100x60x3C, RHS100x60x4C, RHS100x60x5C, RHS100x60x6C, RHS100x80x4C, RHS100x80x5C, RHS120x60x4C, RHS120x60x5C, RHS120x60x6C, RHS120x80x4C, RHS120x80x5C, RHS120x80x6C, RHS120x80x8C, RHS140x80x4C, RHS140x80x5C, RHS140x80x6C, RHS150x100x5C, RHS150x100x6C, RHS150x100x8C, RHS150x100x10C, RHS160x80x5C, RHS160x80x6C, RHS160x80x8C, RHS180x100x5C, RHS180x100x6C, RHS180x100x8C, RHS200x100x5C, RHS200x100x6C, RHS200x100x8C, RHS200x100x10C, RHS200x100x12C, RHS200x120x5C, RHS200x120x6C, RHS200x120x8C, RHS250x150x6C, RHS250x150x8C, RHS250x150x10C, RHS250x150x12C, RHS300x100x6C, RHS300x100x8C, RHS300x100x10C, RHS300x200x6C, RHS300x200x8C, RHS300x200x10C, RHS300x200x12C, RHS400x200x8C, RHS400x200x12_5C, RHS400x300x16C ];

        /// <summary>
        /// The arguments follow the label scaled from millimetres to metres: 40 becomes 0.040, 20
        /// becomes 0.020 and the 2 mm wall becomes 0.002, followed by a fourth length and the label
        /// text. For walls up to 6 mm the fourth length equals the wall thickness, as here with
        /// 0.002 and 0.002.
        /// </summary>
        public ColdFormedRectangularHollowSection RHS40x20x2C => new (0.040, 0.020, 0.002, 0.002, "RHS40x20x2.0/C");
        /// <summary>
        /// Half-millimetre walls keep both decimals in metres, so 2.5 mm is written 0.0025, and the
        /// label prints the thickness with one decimal.
        /// </summary>
        public ColdFormedRectangularHollowSection RHS50x30x2_5C => new (0.050, 0.030, 0.0025, 0.0025, "RHS50x30x2.5/C");
        public ColdFormedRectangularHollowSection RHS50x30x3C => new (0.050, 0.030, 0.003, 0.003, "RHS50x30x3.0/C");
        public ColdFormedRectangularHollowSection RHS50x30x4C => new (0.050, 0.030, 0.004, 0.004, "RHS50x30x4.0/C");
        public ColdFormedRectangularHollowSection RHS60x40x2_5C => new (0.060, 0.040, 0.0025, 0.0025, "RHS60x40x2.5/C");
        public ColdFormedRectangularHollowSection RHS60x40x3C => new (0.060, 0.040, 0.003, 0.003, "RHS60x40x3.0/C");
        public ColdFormedRectangularHollowSection RHS60x40x4C => new (0.060, 0.040, 0.004, 0.004, "RHS60x40x4.0/C");
        public ColdFormedRectangularHollowSection RHS70x50x3C => new (0.070, 0.050, 0.003, 0.003, "RHS70x50x3.0/C");
        public ColdFormedRectangularHollowSection RHS70x50x4C => new (0.070, 0.050, 0.004, 0.004, "RHS70x50x4.0/C");
        public ColdFormedRectangularHollowSection RHS70x50x5C => new (0.070, 0.050, 0.005, 0.005, "RHS70x50x5.0/C");
        public ColdFormedRectangularHollowSection RHS80x40x3C => new (0.080, 0.040, 0.003, 0.003, "RHS80x40x3.0/C");
        public ColdFormedRectangularHollowSection RHS80x40x4C => new (0.080, 0.040, 0.004, 0.004, "RHS80x40x4.0/C");
        public ColdFormedRectangularHollowSection RHS80x40x5C => new (0.080, 0.040, 0.005, 0.005, "RHS80x40x5.0/C");
        public ColdFormedRectangularHollowSection RHS90x50x3C => new (0.090, 0.050, 0.003, 0.003, "RHS90x50x3.0/C");
        public ColdFormedRectangularHollowSection RHS90x50x4C => new (0.090, 0.050, 0.004, 0.004, "RHS90x50x4.0/C");
        public ColdFormedRectangularHollowSection RHS90x50x5C => new (0.090, 0.050, 0.005, 0.005, "RHS90x50x5.0/C");
        public ColdFormedRectangularHollowSection RHS100x50x3C => new (0.100, 0.050, 0.003, 0.003, "RHS100x50x3.0/C");
        public ColdFormedRectangularHollowSection RHS100x50x4C => new (0.100, 0.050, 0.004, 0.004, "RHS100x50x4.0/C");
        public ColdFormedRectangularHollowSection RHS100x50x5C => new (0.100, 0.050, 0.005, 0.005, "RHS100x50x5.0/C");
        public ColdFormedRectangularHollowSection RHS100x50x6C => new (0.100, 0.050, 0.006, 0.006, "RHS100x50x6.0/C");
        public ColdFormedRectangularHollowSection RHS100x60x3C => new (0.100, 0.060, 0.003, 0.003, "RHS100x60x3.0/C");
        public ColdFormedRectangularHollowSection RHS100x60x4C => new (0.100, 0.060, 0.004, 0.004, "RHS100x60x4.0/C");
        public ColdFormedRectangularHollowSection RHS100x60x5C => new (0.100, 0.060, 0.005, 0.005, "RHS100x60x5.0/C");
        public ColdFormedRectangularHollowSection RHS100x60x6C => new (0.100, 0.060, 0.006, 0.006, "RHS100x60x6.0/C");
        public ColdFormedRectangularHollowSection RHS100x80x4C => new (0.100, 0.080, 0.004, 0.004, "RHS100x80x4.0/C");
        public ColdFormedRectangularHollowSection RHS100x80x5C => new (0.100, 0.080, 0.005, 0.005, "RHS100x80x5.0/C");
        public ColdFormedRectangularHollowSection RHS120x60x4C => new (0.120, 0.060, 0.004, 0.004, "RHS120x60x4.0/C");
        public ColdFormedRectangularHollowSection RHS120x60x5C => new (0.120, 0.060, 0.005, 0.005, "RHS120x60x5.0/C");
        public ColdFormedRectangularHollowSection RHS120x60x6C => new (0.120, 0.060, 0.006, 0.006, "RHS120x60x6.0/C");
        public ColdFormedRectangularHollowSection RHS120x80x4C => new (0.120, 0.080, 0.004, 0.004, "RHS120x80x4.0/C");
        public ColdFormedRectangularHollowSection RHS120x80x5C => new (0.120, 0.080, 0.005, 0.005, "RHS120x80x5.0/C");
        public ColdFormedRectangularHollowSection RHS120x80x6C => new (0.120, 0.080, 0.006, 0.006, "RHS120x80x6.0/C");
        /// <summary>
        /// From an 8 mm wall upward the fourth length is no longer equal to the thickness: here
        /// 0.008 gives 0.012, that is 1.5 times the wall.
        /// </summary>
        public ColdFormedRectangularHollowSection RHS120x80x8C => new (0.120, 0.080, 0.008, 0.012, "RHS120x80x8.0/C");
        public ColdFormedRectangularHollowSection RHS140x80x4C => new (0.140, 0.080, 0.004, 0.004, "RHS140x80x4.0/C");
        public ColdFormedRectangularHollowSection RHS140x80x5C => new (0.140, 0.080, 0.005, 0.005, "RHS140x80x5.0/C");
        public ColdFormedRectangularHollowSection RHS140x80x6C => new (0.140, 0.080, 0.006, 0.006, "RHS140x80x6.0/C");
        public ColdFormedRectangularHollowSection RHS150x100x5C => new (0.150, 0.100, 0.005, 0.005, "RHS150x100x5.0/C");
        public ColdFormedRectangularHollowSection RHS150x100x6C=> new (0.150, 0.100, 0.006, 0.006, "RHS150x100x6.0/C");
        public ColdFormedRectangularHollowSection RHS150x100x8C => new (0.150, 0.100, 0.008, 0.012, "RHS150x100x8.0/C");
        /// <summary>
        /// A 10 mm wall follows the same 1.5 ratio, 0.010 giving 0.015.
        /// </summary>
        public ColdFormedRectangularHollowSection RHS150x100x10C => new (0.150, 0.100, 0.010, 0.015, "RHS150x100x10.0/C");
        public ColdFormedRectangularHollowSection RHS160x80x5C => new (0.160, 0.080, 0.005, 0.005, "RHS160x80x5.0/C");
        public ColdFormedRectangularHollowSection RHS160x80x6C => new (0.160, 0.080, 0.006, 0.006, "RHS160x80x6.0/C");
        public ColdFormedRectangularHollowSection RHS160x80x8C => new (0.160, 0.080, 0.008, 0.012, "RHS160x80x8.0/C");
        public ColdFormedRectangularHollowSection RHS180x100x5C => new (0.180, 0.100, 0.005, 0.005, "RHS180x100x5.0/C");
        public ColdFormedRectangularHollowSection RHS180x100x6C => new (0.180, 0.100, 0.006, 0.006, "RHS180x100x6.0/C");
        public ColdFormedRectangularHollowSection RHS180x100x8C => new (0.180, 0.100, 0.008, 0.012, "RHS180x100x8.0/C");
        public ColdFormedRectangularHollowSection RHS200x100x5C => new (0.200, 0.100, 0.005, 0.005, "RHS200x100x5.0/C");
        public ColdFormedRectangularHollowSection RHS200x100x6C => new (0.200, 0.100, 0.006, 0.006, "RHS200x100x6.0/C");
        public ColdFormedRectangularHollowSection RHS200x100x8C => new (0.200, 0.100, 0.008, 0.012, "RHS200x100x8.0/C");
        public ColdFormedRectangularHollowSection RHS200x100x10C => new (0.200, 0.100, 0.010, 0.015, "RHS200x100x10.0/C");
        /// <summary>
        /// At 12 mm the ratio becomes 2, so 0.012 gives 0.024, and the same doubling holds for the
        /// 12.5 mm and 16 mm entries further down.
        /// </summary>
        public ColdFormedRectangularHollowSection RHS200x100x12C => new (0.200, 0.100, 0.012, 0.024, "RHS200x100x12.0/C");        
        public ColdFormedRectangularHollowSection RHS200x120x5C => new (0.200, 0.120, 0.005, 0.005, "RHS200x120x5.0/C");
        public ColdFormedRectangularHollowSection RHS200x120x6C => new (0.200, 0.120, 0.006, 0.006, "RHS200x120x6.0/C");
        public ColdFormedRectangularHollowSection RHS200x120x8C => new (0.200, 0.120, 0.008, 0.012, "RHS200x120x8.0/C");
        /// <summary>
        /// Each of these expression-bodied properties is re-evaluated on every access, so comparing
        /// two reads of the same property by reference gives false, while their values match.
        /// </summary>
        public ColdFormedRectangularHollowSection RHS250x150x6C => new (0.250, 0.150, 0.006, 0.006, "RHS250x150x6.0/C");
        public ColdFormedRectangularHollowSection RHS250x150x8C => new (0.250, 0.150, 0.008, 0.012, "RHS250x150x8.0/C");
        public ColdFormedRectangularHollowSection RHS250x150x10C => new (0.250, 0.150, 0.010, 0.015, "RHS250x150x10.0/C");
        public ColdFormedRectangularHollowSection RHS250x150x12C => new (0.250, 0.150, 0.012, 0.024, "RHS250x150x12.0/C");
        public ColdFormedRectangularHollowSection RHS300x100x6C => new (0.300, 0.100, 0.006, 0.006, "RHS300x100x6.0/C");
        public ColdFormedRectangularHollowSection RHS300x100x8C => new (0.300, 0.100, 0.008, 0.012, "RHS300x100x8.0/C");
        public ColdFormedRectangularHollowSection RHS300x100x10C => new (0.300, 0.100, 0.010, 0.015, "RHS300x100x10.0/C");
        public ColdFormedRectangularHollowSection RHS300x200x6C => new (0.300, 0.200, 0.006, 0.006, "RHS300x200x6.0/C");
        public ColdFormedRectangularHollowSection RHS300x200x8C => new (0.300, 0.200, 0.008, 0.012, "RHS300x200x8.0/C");
        public ColdFormedRectangularHollowSection RHS300x200x10C => new (0.300, 0.200, 0.010, 0.015, "RHS300x200x10.0/C");
        public ColdFormedRectangularHollowSection RHS300x200x12C => new (0.300, 0.200, 0.012, 0.024, "RHS300x200x12.0/C");
        public ColdFormedRectangularHollowSection RHS400x200x8C => new (0.400, 0.200, 0.008, 0.012, "RHS400x200x8.0/C");
        /// <summary>
        /// The member name uses an underscore where the label uses a point, because 12.5 cannot
        /// appear in an identifier; the wall 0.0125 doubled gives 0.025.
        /// </summary>
        public ColdFormedRectangularHollowSection RHS400x200x12_5C => new (0.400, 0.200, 0.0125, 0.025, "RHS400x200x12.5/C");
        /// <summary>
        /// The largest entry, with the thickest wall, gives 0.016 doubled to 0.032 for the fourth
        /// length and the label RHS400x300x16.0/C, and it closes the height-ordered list in All.
        /// </summary>
        public ColdFormedRectangularHollowSection RHS400x300x16C=> new (0.400, 0.300, 0.016, 0.032, "RHS400x300x16.0/C");
    }
}

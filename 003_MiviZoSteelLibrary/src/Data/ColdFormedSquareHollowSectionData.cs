/*
 * Supplies two fixed catalogues of cold-formed square hollow sections. Each catalogue is exposed
 * through ISectionCatalogData as a catalogue tag plus a list of ISection objects. The first class
 * keeps one expression-bodied property per section and builds its list from those properties,
 * while the second builds its list inline from constructor calls. Nothing is stored or cached:
 * every read of a property or of All constructs new objects, so calls can come in any order.
 * Lengths are passed in metres while the name strings give millimetres, and both lists run from
 * the smallest size up, with thinner walls first within a size.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models;
using MiviZo.Steel.Library.Models.Sections;
using System.Collections.Generic;

namespace MiviZo.Steel.Library.Data
{
    /// <summary>
    /// Catalogue tagged TekniskStaabi whose sections can also be reached one by one through named
    /// properties, so code can take, for example, SHS100x5C directly instead of searching All by
    /// name.
    /// </summary>
    public class ColdFormedSquareHollowSectionData : ISectionCatalogData
    {
        /// <summary>
        /// The internal constructor lets only code in this assembly create the catalogue. It holds
        /// no fields, so every instance gives the same data.
        /// </summary>
        internal ColdFormedSquareHollowSectionData() { }
        /// <summary>
        /// Tags which catalogue this list belongs to. The Tibnor class below returns a different
        /// tag for an overlapping but not identical set of sizes.
        /// </summary>
        public SectionCatalog Catalogs => SectionCatalog.TekniskStaabi;
        /// <summary>
        /// A new List is built on each read by calling each named property below, so each call
        /// returns new section objects. A caller can add to or remove from the result without
        /// changing what the next call returns, but two calls never give the same instances. A
        /// section added as a property appears in All only if it is also written into this
        /// initializer.
        /// </summary>
        public List<ISection> All => new()
        {
            SHS20x2C, SHS25x2_5C, SHS25x3C, SHS30x2_5C, SHS30x3C, SHS40x2_5C, SHS40x3C, SHS40x4C, SHS50x3C, SHS50x4C, SHS50x5C, SHS60x3C, SHS60x4C, SHS60x5C, SHS70x3C, SHS70x4C, SHS70x5C, SHS80x3C, SHS80x4C, SHS80x5C, SHS80x6C, SHS90x3C, SHS90x4C, SHS90x5C, SHS90x6C, SHS100x3C, SHS100x4C, SHS100x5C, SHS100x6C, SHS100x8C, SHS120x4C, SHS120x5C, SHS120x6C, SHS120x8C, SHS140x5C, SHS140x6C, SHS140x8C, SHS150x5C, SHS150x6C, SHS150x8C, SHS150x10C, SHS200x6C, SHS200x8C, SHS200x10C, SHS200x12C, SHS250x8C, SHS250x10C, SHS250x12C, SHS300x10C, SHS300x12C, SHS400x16C
        };


        /// <summary>
        /// The first value matches the 20 in the name and the second the 2.0, each divided by 1000,
        /// so 0.02 and 0.002 are metres. Up to a 6 mm wall the third value equals the second.
        /// </summary>
        public ColdFormedSquareHollowSection SHS20x2C => new ColdFormedSquareHollowSection(0.02, 0.002, 0.002, "SHS20x2.0/C");
       
        /// <summary>
        /// The name string keeps the decimal (2.5), while the property name uses an underscore
        /// because a dot cannot appear in a C# identifier.
        /// </summary>
        public ColdFormedSquareHollowSection SHS25x2_5C => new ColdFormedSquareHollowSection(0.025, 0.0025, 0.0025, "SHS25x2.5/C");
        public ColdFormedSquareHollowSection SHS25x3C => new ColdFormedSquareHollowSection(0.025, 0.003, 0.003, "SHS25x3.0/C");

        public ColdFormedSquareHollowSection SHS30x2_5C => new ColdFormedSquareHollowSection(0.03, 0.0025, 0.0025, "SHS30x2.5/C");
        public ColdFormedSquareHollowSection SHS30x3C => new ColdFormedSquareHollowSection(0.03, 0.003, 0.003, "SHS30x3.0/C");

        public ColdFormedSquareHollowSection SHS40x2_5C => new ColdFormedSquareHollowSection(0.04, 0.0025, 0.0025, "SHS40x2.5/C");
        public ColdFormedSquareHollowSection SHS40x3C => new ColdFormedSquareHollowSection(0.04, 0.003, 0.003, "SHS40x3.0/C");
        public ColdFormedSquareHollowSection SHS40x4C => new ColdFormedSquareHollowSection(0.04, 0.004, 0.004, "SHS40x4.0/C");

        public ColdFormedSquareHollowSection SHS50x3C => new ColdFormedSquareHollowSection(0.05, 0.003, 0.003, "SHS50x3.0/C");
        public ColdFormedSquareHollowSection SHS50x4C => new ColdFormedSquareHollowSection(0.05, 0.004, 0.004, "SHS50x4.0/C");
        public ColdFormedSquareHollowSection SHS50x5C => new ColdFormedSquareHollowSection(0.05, 0.005, 0.005, "SHS50x5.0/C");

        public ColdFormedSquareHollowSection SHS60x3C => new ColdFormedSquareHollowSection(0.06, 0.003, 0.003, "SHS60x3.0/C");
        public ColdFormedSquareHollowSection SHS60x4C => new ColdFormedSquareHollowSection(0.06, 0.004, 0.004, "SHS60x4.0/C");
        public ColdFormedSquareHollowSection SHS60x5C => new ColdFormedSquareHollowSection(0.06, 0.005, 0.005, "SHS60x5.0/C");

        public ColdFormedSquareHollowSection SHS70x3C => new ColdFormedSquareHollowSection(0.07, 0.003, 0.003, "SHS70x3.0/C");
        public ColdFormedSquareHollowSection SHS70x4C => new ColdFormedSquareHollowSection(0.07, 0.004, 0.004, "SHS70x4.0/C");
        public ColdFormedSquareHollowSection SHS70x5C => new ColdFormedSquareHollowSection(0.07, 0.005, 0.005, "SHS70x5.0/C");

        public ColdFormedSquareHollowSection SHS80x3C => new ColdFormedSquareHollowSection(0.08, 0.003, 0.003, "SHS80x3.0/C");
        public ColdFormedSquareHollowSection SHS80x4C => new ColdFormedSquareHollowSection(0.08, 0.004, 0.004, "SHS80x4.0/C");
        public ColdFormedSquareHollowSection SHS80x5C => new ColdFormedSquareHollowSection(0.08, 0.005, 0.005, "SHS80x5.0/C");
        public ColdFormedSquareHollowSection SHS80x6C => new ColdFormedSquareHollowSection(0.08, 0.006, 0.006, "SHS80x6.0/C");

        public ColdFormedSquareHollowSection SHS90x3C => new ColdFormedSquareHollowSection(0.09, 0.003, 0.003, "SHS90x3.0/C");
        public ColdFormedSquareHollowSection SHS90x4C => new ColdFormedSquareHollowSection(0.09, 0.004, 0.004, "SHS90x4.0/C");
        public ColdFormedSquareHollowSection SHS90x5C => new ColdFormedSquareHollowSection(0.09, 0.005, 0.005, "SHS90x5.0/C");
        public ColdFormedSquareHollowSection SHS90x6C => new ColdFormedSquareHollowSection(0.09, 0.006, 0.006, "SHS90x6.0/C");

        public ColdFormedSquareHollowSection SHS100x3C => new ColdFormedSquareHollowSection(0.1, 0.003, 0.003, "SHS100x3.0/C");
        public ColdFormedSquareHollowSection SHS100x4C => new ColdFormedSquareHollowSection(0.1, 0.004, 0.004, "SHS100x4.0/C");
        public ColdFormedSquareHollowSection SHS100x5C => new ColdFormedSquareHollowSection(0.1, 0.005, 0.005, "SHS100x5.0/C");
        public ColdFormedSquareHollowSection SHS100x6C => new ColdFormedSquareHollowSection(0.1, 0.006, 0.006, "SHS100x6.0/C");
        /// <summary>
        /// From an 8 mm wall on, the third value is no longer equal to the thickness: here 0.008
        /// times 1.5 gives 0.012.
        /// </summary>
        public ColdFormedSquareHollowSection SHS100x8C => new ColdFormedSquareHollowSection(0.1, 0.008, 0.012, "SHS100x8.0/C");

        public ColdFormedSquareHollowSection SHS120x4C => new ColdFormedSquareHollowSection(0.12, 0.004, 0.004, "SHS120x4.0/C");
        public ColdFormedSquareHollowSection SHS120x5C => new ColdFormedSquareHollowSection(0.12, 0.005, 0.005, "SHS120x5.0/C");
        public ColdFormedSquareHollowSection SHS120x6C => new ColdFormedSquareHollowSection(0.12, 0.006, 0.006, "SHS120x6.0/C");
        public ColdFormedSquareHollowSection SHS120x8C => new ColdFormedSquareHollowSection(0.12, 0.008, 0.012, "SHS120x8.0/C");

        public ColdFormedSquareHollowSection SHS140x5C => new ColdFormedSquareHollowSection(0.14, 0.005, 0.005, "SHS140x5.0/C");
        public ColdFormedSquareHollowSection SHS140x6C => new ColdFormedSquareHollowSection(0.14, 0.006, 0.006, "SHS140x6.0/C");
        public ColdFormedSquareHollowSection SHS140x8C => new ColdFormedSquareHollowSection(0.14, 0.008, 0.012, "SHS140x8.0/C");

        public ColdFormedSquareHollowSection SHS150x5C => new ColdFormedSquareHollowSection(0.15, 0.005, 0.005, "SHS150x5.0/C");
        public ColdFormedSquareHollowSection SHS150x6C => new ColdFormedSquareHollowSection(0.15, 0.006, 0.006, "SHS150x6.0/C");
        public ColdFormedSquareHollowSection SHS150x8C => new ColdFormedSquareHollowSection(0.15, 0.008, 0.012, "SHS150x8.0/C");
        /// <summary>
        /// The 10 mm wall follows the same 1.5 factor: 0.01 times 1.5 gives 0.015.
        /// </summary>
        public ColdFormedSquareHollowSection SHS150x10C => new ColdFormedSquareHollowSection(0.15, 0.01, 0.015, "SHS150x10.0/C");

        public ColdFormedSquareHollowSection SHS200x6C => new ColdFormedSquareHollowSection(0.2, 0.006, 0.006, "SHS200x6.0/C");
        public ColdFormedSquareHollowSection SHS200x8C => new ColdFormedSquareHollowSection(0.2, 0.008, 0.012, "SHS200x8.0/C");
        public ColdFormedSquareHollowSection SHS200x10C => new ColdFormedSquareHollowSection(0.2, 0.01, 0.015, "SHS200x10.0/C"); 
        /// <summary>
        /// At 12 mm the factor becomes 2: 0.012 gives 0.024. The 16 mm section further down gives
        /// 0.032 in the same way.
        /// </summary>
        public ColdFormedSquareHollowSection SHS200x12C => new ColdFormedSquareHollowSection(0.2, 0.012, 0.024, "SHS200x12.0/C");

        public ColdFormedSquareHollowSection SHS250x8C => new ColdFormedSquareHollowSection(0.25, 0.008, 0.012, "SHS250x8.0/C");
        public ColdFormedSquareHollowSection SHS250x10C => new ColdFormedSquareHollowSection(0.25, 0.01, 0.015, "SHS250x10.0/C");
        public ColdFormedSquareHollowSection SHS250x12C => new ColdFormedSquareHollowSection(0.25, 0.012, 0.024, "SHS250x12.0/C");

        public ColdFormedSquareHollowSection SHS300x10C => new ColdFormedSquareHollowSection(0.3, 0.01, 0.015, "SHS300x10.0/C");
        public ColdFormedSquareHollowSection SHS300x12C => new ColdFormedSquareHollowSection(0.3, 0.012, 0.024, "SHS300x12.0/C");

        /// <summary>
        /// Largest size in this catalogue and the last entry in All. Its 0.016 thickness doubles to
        /// 0.032 for the third value.
        /// </summary>
        public ColdFormedSquareHollowSection SHS400x16C => new ColdFormedSquareHollowSection(0.4, 0.016, 0.032, "SHS400x16.0/C");
    }


    /// <summary>
    /// Second catalogue, tagged Tibnor, with no named properties. Its sections can only be reached
    /// through All, for example by matching the name string.
    /// </summary>
    public class ColdFormedSquareHollowSectionDataTibnor : ISectionCatalogData
    {
        /// <summary>
        /// Differs from the first class only in this tag and in the list contents. Code that groups
        /// or filters by catalogue tells the two apart through this value.
        /// </summary>
        public SectionCatalog Catalogs => SectionCatalog.Tibnor;
        /// <summary>
        /// As in the list above, a new List with new sections is created on every read. It keeps
        /// the same third-value pattern: equal to the thickness up to 6 mm, 1.5 times for 8 and 10
        /// mm, and twice for 12.5 mm (0.0125 gives 0.025). It also keeps the same ascending order.
        /// Its sizes differ, though: it adds widths such as 160, 180 and 220 and walls of 12.5 mm,
        /// and has no 20 mm or 400 mm section. Names repeat those of the first catalogue where
        /// sizes match, so a name alone does not show which catalogue a section came from.
        /// </summary>
        public List<ISection> All => new()
        {
            new ColdFormedSquareHollowSection(0.025, 0.003, 0.003, "SHS25x3.0/C"),

            new ColdFormedSquareHollowSection(0.03, 0.003, 0.003, "SHS30x3.0/C"),

            new ColdFormedSquareHollowSection(0.04, 0.0025, 0.0025, "SHS40x2.5/C"),
            new ColdFormedSquareHollowSection(0.04, 0.003, 0.003, "SHS40x3.0/C"),
            new ColdFormedSquareHollowSection(0.04, 0.004, 0.004, "SHS40x4.0/C"),

            new ColdFormedSquareHollowSection(0.05, 0.003, 0.003, "SHS50x3.0/C"),
            new ColdFormedSquareHollowSection(0.05, 0.004, 0.004, "SHS50x4.0/C"),
            new ColdFormedSquareHollowSection(0.05, 0.005, 0.005, "SHS50x5.0/C"),
            
            new ColdFormedSquareHollowSection(0.06, 0.003, 0.003, "SHS60x3.0/C"),
            new ColdFormedSquareHollowSection(0.06, 0.004, 0.004, "SHS60x4.0/C"),
            new ColdFormedSquareHollowSection(0.06, 0.005, 0.005, "SHS60x5.0/C"),

            new ColdFormedSquareHollowSection(0.07, 0.003, 0.003, "SHS70x3.0/C"),
            new ColdFormedSquareHollowSection(0.07, 0.004, 0.004, "SHS70x4.0/C"),
            new ColdFormedSquareHollowSection(0.07, 0.005, 0.005, "SHS70x5.0/C"),

            new ColdFormedSquareHollowSection(0.08, 0.003, 0.003, "SHS80x3.0/C"),
            new ColdFormedSquareHollowSection(0.08, 0.004, 0.004, "SHS80x4.0/C"),
            new ColdFormedSquareHollowSection(0.08, 0.005, 0.005, "SHS80x5.0/C"),
            new ColdFormedSquareHollowSection(0.08, 0.006, 0.006, "SHS80x6.0/C"),

            new ColdFormedSquareHollowSection(0.09, 0.003, 0.003, "SHS90x3.0/C"),
            new ColdFormedSquareHollowSection(0.09, 0.004, 0.004, "SHS90x4.0/C"),
            new ColdFormedSquareHollowSection(0.09, 0.005, 0.005, "SHS90x5.0/C"),
            new ColdFormedSquareHollowSection(0.09, 0.006, 0.006, "SHS90x6.0/C"),

            new ColdFormedSquareHollowSection(0.1, 0.003, 0.003, "SHS100x3.0/C"),
            new ColdFormedSquareHollowSection(0.1, 0.004, 0.004, "SHS100x4.0/C"),
            new ColdFormedSquareHollowSection(0.1, 0.005, 0.005, "SHS100x5.0/C"),
            new ColdFormedSquareHollowSection(0.1, 0.006, 0.006, "SHS100x6.0/C"),
            new ColdFormedSquareHollowSection(0.1, 0.008, 0.012, "SHS100x8.0/C"),

            new ColdFormedSquareHollowSection(0.12, 0.004, 0.004, "SHS120x4.0/C"),
            new ColdFormedSquareHollowSection(0.12, 0.005, 0.005, "SHS120x5.0/C"),
            new ColdFormedSquareHollowSection(0.12, 0.006, 0.006, "SHS120x6.0/C"),
            new ColdFormedSquareHollowSection(0.12, 0.008, 0.012, "SHS120x8.0/C"),
            new ColdFormedSquareHollowSection(0.12, 0.010, 0.015, "SHS120x10.0/C"),

            new ColdFormedSquareHollowSection(0.14, 0.005, 0.005, "SHS140x5.0/C"),
            new ColdFormedSquareHollowSection(0.14, 0.006, 0.006, "SHS140x6.0/C"),
            new ColdFormedSquareHollowSection(0.14, 0.008, 0.012, "SHS140x8.0/C"),
            new ColdFormedSquareHollowSection(0.14, 0.010, 0.015, "SHS140x10.0/C"),

            new ColdFormedSquareHollowSection(0.15, 0.005, 0.005, "SHS150x5.0/C"),
            new ColdFormedSquareHollowSection(0.15, 0.006, 0.006, "SHS150x6.0/C"),
            new ColdFormedSquareHollowSection(0.15, 0.008, 0.012, "SHS150x8.0/C"),
            new ColdFormedSquareHollowSection(0.15, 0.010, 0.015, "SHS150x10.0/C"),

            new ColdFormedSquareHollowSection(0.16, 0.006, 0.006, "SHS160x6.0/C"),
            new ColdFormedSquareHollowSection(0.16, 0.008, 0.012, "SHS160x8.0/C"),
            new ColdFormedSquareHollowSection(0.16, 0.010, 0.015, "SHS160x10.0/C"),

            new ColdFormedSquareHollowSection(0.18, 0.006, 0.006, "SHS180x6.0/C"),
            new ColdFormedSquareHollowSection(0.18, 0.008, 0.012, "SHS180x8.0/C"),
            new ColdFormedSquareHollowSection(0.18, 0.010, 0.015, "SHS180x10.0/C"),

            new ColdFormedSquareHollowSection(0.2, 0.005, 0.005, "SHS200x5.0/C"),
            new ColdFormedSquareHollowSection(0.2, 0.006, 0.006, "SHS200x6.0/C"),
            new ColdFormedSquareHollowSection(0.2, 0.008, 0.012, "SHS200x8.0/C"),
            new ColdFormedSquareHollowSection(0.2, 0.010, 0.015, "SHS200x10.0/C"),
            new ColdFormedSquareHollowSection(0.2, 0.0125, 0.025, "SHS200x12.5/C"),

            new ColdFormedSquareHollowSection(0.22, 0.010, 0.015, "SHS220x10.0/C"),

            new ColdFormedSquareHollowSection(0.25, 0.006, 0.006, "SHS250x6.0/C"),
            new ColdFormedSquareHollowSection(0.25, 0.008, 0.012, "SHS250x8.0/C"),
            new ColdFormedSquareHollowSection(0.25, 0.010, 0.015, "SHS250x10.0/C"),
            new ColdFormedSquareHollowSection(0.25, 0.0125, 0.025, "SHS250x12.5/C"),

            new ColdFormedSquareHollowSection(0.3, 0.010, 0.015, "SHS300x10.0/C"),
            new ColdFormedSquareHollowSection(0.3, 0.0125, 0.025, "SHS300x12.5/C"),
        };
        /// <summary>
        /// Public, unlike the first catalogue's internal constructor, so code outside this assembly
        /// can create this catalogue directly. It sets nothing, because all data comes from the All
        /// initializer.
        /// </summary>
        public ColdFormedSquareHollowSectionDataTibnor() { }
    }
}

/*
 * Supplies a fixed catalog of hot-rolled square hollow steel sections, each built on demand from
 * four numbers and a label. Every named property constructs a fresh HotRolledSquareHollowSection
 * on each read. All gathers all sixty of them into a new List<ISection>, ordered by side and then
 * thickness. Catalogs tags the whole set with one SectionCatalog value. No state is kept between
 * calls, so members can be read in any order and nothing needs initializing first.
 */
namespace MiviZo.Steel.Library.Data;

using Models.Sections;
using Enums;

/// <summary>
/// Implements both interfaces with getters only; the class has no fields, so every instance yields
/// the same data.
/// </summary>
public class HotRolledSquareHollowSectionData : ISectionCatalogData, ISectionData
{
    /// <summary>
    /// Being internal, this parameterless constructor stops code outside the assembly from creating
    /// instances with new. Inside the assembly any code may construct one, and because the class
    /// holds no state, separate instances behave alike.
    /// </summary>
    internal HotRolledSquareHollowSectionData() { }

    /// <summary>
    /// Returns one fixed enum member for the whole set rather than a value per section, so every
    /// entry in All is reported under the same catalog.
    /// </summary>
    public SectionCatalog Catalogs { get { return SectionCatalog.TekniskStaabi; } }

    /// <summary>
    /// Builds a new list on every read, so a caller that adds or removes items changes only its own
    /// copy; the section objects inside are new too, since each entry calls its property getter.
    /// The list is kept in step with the properties by hand: a property left out here is still
    /// reachable by name but absent from enumeration. At present each of the sixty properties
    /// appears once, sorted by side and then wall thickness, so SHS150x12_5H sits between
    /// SHS150x10H and SHS150x16H.
    /// </summary>
    public List<ISection> All {
        get {
            // The collection expression converts each HotRolledSquareHollowSection element to
            // ISection, which compiles only because that type is convertible to ISection.
            return
            [
                SHS20x2H,
                SHS40x3H,
                SHS40x4H,
                SHS40x5H,
                SHS50x3H,
                SHS50x4H,
                SHS50x5H,
                SHS60x3H,
                SHS60x4H,
                SHS60x5H,
                SHS70x3H,
                SHS70x4H,
                SHS70x5H,
                SHS80x3H,
                SHS80x4H,
                SHS80x5H,
                SHS80x6H,
                SHS90x4H,
                SHS90x5H,
                SHS90x6H,
                SHS90x8H,
                SHS100x4H,
                SHS100x5H,
                SHS100x6H,
                SHS100x8H,
                SHS100x10H,
                SHS120x5H,
                SHS120x6H,
                SHS120x8H,
                SHS120x10H,
                SHS140x5H,
                SHS140x6H,
                SHS140x8H,
                SHS140x10H,
                SHS150x5H,
                SHS150x6H,
                SHS150x8H,
                SHS150x10H,
                SHS150x12_5H,
                SHS150x16H,
                SHS160x5H,
                SHS160x6H,
                SHS160x8H,
                SHS160x10H,
                SHS180x5H,
                SHS180x6_3H,
                SHS180x8H,
                SHS180x10H,
                SHS200x5H,
                SHS200x6_3H,
                SHS200x8H,
                SHS200x10H,
                SHS200x12_5H,
                SHS200x16H,
                SHS250x6_3H,
                SHS250x8H,
                SHS250x10H,
                SHS250x12_5H,
                SHS300x10H,
                SHS400x20H,
            ];
        }
    }

    /// <summary>
    /// Every section getter follows one pattern. The first argument is the label's side divided by
    /// 1000, and the second is the label's thickness divided by 1000, so SHS20x2.0 gives .020 and
    /// .002. The third argument is always 1.5 times the second (.002 gives .003), and the fourth
    /// always equals the second. The string is the label with one decimal on the thickness and a /H
    /// suffix.
    /// </summary>
    public HotRolledSquareHollowSection SHS20x2H { get { return new HotRolledSquareHollowSection(.020, .002, .003, .002, "SHS20x2.0/H"); } }

    public HotRolledSquareHollowSection SHS40x3H { get { return new HotRolledSquareHollowSection(.040, .003, .0045, .003, "SHS40x3.0/H"); } }

    public HotRolledSquareHollowSection SHS40x4H { get { return new HotRolledSquareHollowSection(.040, .004, .006, .004, "SHS40x4.0/H"); } }

    public HotRolledSquareHollowSection SHS40x5H { get { return new HotRolledSquareHollowSection(.040, .005, .0075, .005, "SHS40x5.0/H"); } }

    public HotRolledSquareHollowSection SHS50x3H { get { return new HotRolledSquareHollowSection(.050, .003, .0045, .003, "SHS50x3.0/H"); } }

    public HotRolledSquareHollowSection SHS50x4H { get { return new HotRolledSquareHollowSection(.050, .004, .006, .004, "SHS50x4.0/H"); } }

    public HotRolledSquareHollowSection SHS50x5H { get { return new HotRolledSquareHollowSection(.050, .005, .0075, .005, "SHS50x5.0/H"); } }

    public HotRolledSquareHollowSection SHS60x3H { get { return new HotRolledSquareHollowSection(.060, .003, .0045, .003, "SHS60x3.0/H"); } }

    public HotRolledSquareHollowSection SHS60x4H { get { return new HotRolledSquareHollowSection(.060, .004, .006, .004, "SHS60x4.0/H"); } }

    public HotRolledSquareHollowSection SHS60x5H { get { return new HotRolledSquareHollowSection(.060, .005, .0075, .005, "SHS60x5.0/H"); } }

    public HotRolledSquareHollowSection SHS70x3H { get { return new HotRolledSquareHollowSection(.070, .003, .0045, .003, "SHS70x3.0/H"); } }

    public HotRolledSquareHollowSection SHS70x4H { get { return new HotRolledSquareHollowSection(.070, .004, .006, .004, "SHS70x4.0/H"); } }

    public HotRolledSquareHollowSection SHS70x5H { get { return new HotRolledSquareHollowSection(.070, .005, .0075, .005, "SHS70x5.0/H"); } }

    public HotRolledSquareHollowSection SHS80x3H { get { return new HotRolledSquareHollowSection(.080, .003, .0045, .003, "SHS80x3.0/H"); } }

    public HotRolledSquareHollowSection SHS80x4H { get { return new HotRolledSquareHollowSection(.080, .004, .006, .004, "SHS80x4.0/H"); } }

    public HotRolledSquareHollowSection SHS80x5H { get { return new HotRolledSquareHollowSection(.080, .005, .0075, .005, "SHS80x5.0/H"); } }

    /// <summary>
    /// SHS80 is the first side offered in a 6.0 thickness; the thicknesses available differ from
    /// side to side, so the sizes do not form a regular grid.
    /// </summary>
    public HotRolledSquareHollowSection SHS80x6H { get { return new HotRolledSquareHollowSection(.080, .006, .009, .006, "SHS80x6.0/H"); } }

    public HotRolledSquareHollowSection SHS90x4H { get { return new HotRolledSquareHollowSection(.090, .004, .006, .004, "SHS90x4.0/H"); } }

    public HotRolledSquareHollowSection SHS90x5H { get { return new HotRolledSquareHollowSection(.090, .005, .0075, .005, "SHS90x5.0/H"); } }

    public HotRolledSquareHollowSection SHS90x6H { get { return new HotRolledSquareHollowSection(.090, .006, .009, .006, "SHS90x6.0/H"); } }

    public HotRolledSquareHollowSection SHS90x8H { get { return new HotRolledSquareHollowSection(.090, .008, .012, .008, "SHS90x8.0/H"); } }

    public HotRolledSquareHollowSection SHS100x4H { get { return new HotRolledSquareHollowSection(.100, .004, .006, .004, "SHS100x4.0/H"); } }

    public HotRolledSquareHollowSection SHS100x5H { get { return new HotRolledSquareHollowSection(.100, .005, .0075, .005, "SHS100x5.0/H"); } }

    public HotRolledSquareHollowSection SHS100x6H { get { return new HotRolledSquareHollowSection(.100, .006, .009, .006, "SHS100x6.0/H"); } }

    public HotRolledSquareHollowSection SHS100x8H { get { return new HotRolledSquareHollowSection(.100, .008, .012, .008, "SHS100x8.0/H"); } }

    public HotRolledSquareHollowSection SHS100x10H { get { return new HotRolledSquareHollowSection(.100, .010, .015, .010, "SHS100x10.0/H"); } }

    public HotRolledSquareHollowSection SHS120x5H { get { return new HotRolledSquareHollowSection(.120, .005, .0075, .005, "SHS120x5.0/H"); } }

    public HotRolledSquareHollowSection SHS120x6H { get { return new HotRolledSquareHollowSection(.120, .006, .009, .006, "SHS120x6.0/H"); } }

    public HotRolledSquareHollowSection SHS120x8H { get { return new HotRolledSquareHollowSection(.120, .008, .012, .008, "SHS120x8.0/H"); } }

    public HotRolledSquareHollowSection SHS120x10H { get { return new HotRolledSquareHollowSection(.120, .010, .015, .010, "SHS120x10.0/H"); } }

    public HotRolledSquareHollowSection SHS140x5H { get { return new HotRolledSquareHollowSection(.140, .005, .0075, .005, "SHS140x5.0/H"); } }

    public HotRolledSquareHollowSection SHS140x6H { get { return new HotRolledSquareHollowSection(.140, .006, .009, .006, "SHS140x6.0/H"); } }

    public HotRolledSquareHollowSection SHS140x8H { get { return new HotRolledSquareHollowSection(.140, .008, .012, .008, "SHS140x8.0/H"); } }

    public HotRolledSquareHollowSection SHS140x10H { get { return new HotRolledSquareHollowSection(.140, .010, .015, .010, "SHS140x10.0/H"); } }

    public HotRolledSquareHollowSection SHS150x5H { get { return new HotRolledSquareHollowSection(.150, .005, .0075, .005, "SHS150x5.0/H"); } }

    public HotRolledSquareHollowSection SHS150x6H { get { return new HotRolledSquareHollowSection(.150, .006, .009, .006, "SHS150x6.0/H"); } }

    public HotRolledSquareHollowSection SHS150x8H { get { return new HotRolledSquareHollowSection(.150, .008, .012, .008, "SHS150x8.0/H"); } }

    public HotRolledSquareHollowSection SHS150x10H { get { return new HotRolledSquareHollowSection(.150, .010, .015, .010, "SHS150x10.0/H"); } }

    /// <summary>
    /// Fractional thicknesses use an underscore in the property name, because a decimal point
    /// cannot appear in a C# identifier, while the label keeps the point. Here 12.5 becomes .0125,
    /// and 1.5 × .0125 gives the third argument .01875.
    /// </summary>
    public HotRolledSquareHollowSection SHS150x12_5H { get { return new HotRolledSquareHollowSection(.150, .0125, .01875, .0125, "SHS150x12.5/H"); } }

    public HotRolledSquareHollowSection SHS150x16H { get { return new HotRolledSquareHollowSection(.150, .016, .024, .016, "SHS150x16.0/H"); } }

    public HotRolledSquareHollowSection SHS160x5H { get { return new HotRolledSquareHollowSection(.160, .005, .0075, .005, "SHS160x5.0/H"); } }

    public HotRolledSquareHollowSection SHS160x6H { get { return new HotRolledSquareHollowSection(.160, .006, .009, .006, "SHS160x6.0/H"); } }

    public HotRolledSquareHollowSection SHS160x8H { get { return new HotRolledSquareHollowSection(.160, .008, .012, .008, "SHS160x8.0/H"); } }

    public HotRolledSquareHollowSection SHS160x10H { get { return new HotRolledSquareHollowSection(.160, .010, .015, .010, "SHS160x10.0/H"); } }

    public HotRolledSquareHollowSection SHS180x5H { get { return new HotRolledSquareHollowSection(.180, .005, .0075, .005, "SHS180x5.0/H"); } }

    /// <summary>
    /// The 6.3 thickness follows the same rule: .0063 × 1.5 = .00945, .0063 is repeated as the
    /// fourth argument, and the label keeps 6.3 as written with no decimal added.
    /// </summary>
    public HotRolledSquareHollowSection SHS180x6_3H { get { return new HotRolledSquareHollowSection(.180, .0063, .00945, .0063, "SHS180x6.3/H"); } }

    public HotRolledSquareHollowSection SHS180x8H { get { return new HotRolledSquareHollowSection(.180, .008, .012, .008, "SHS180x8.0/H"); } }

    public HotRolledSquareHollowSection SHS180x10H { get { return new HotRolledSquareHollowSection(.180, .010, .015, .010, "SHS180x10.0/H"); } }

    public HotRolledSquareHollowSection SHS200x5H { get { return new HotRolledSquareHollowSection(.200, .005, .0075, .005, "SHS200x5.0/H"); } }

    public HotRolledSquareHollowSection SHS200x6_3H { get { return new HotRolledSquareHollowSection(.200, .0063, .00945, .0063, "SHS200x6.3/H"); } }

    public HotRolledSquareHollowSection SHS200x8H { get { return new HotRolledSquareHollowSection(.200, .008, .012, .008, "SHS200x8.0/H"); } }

    public HotRolledSquareHollowSection SHS200x10H { get { return new HotRolledSquareHollowSection(.200, .010, .015, .010, "SHS200x10.0/H"); } }

    public HotRolledSquareHollowSection SHS200x12_5H { get { return new HotRolledSquareHollowSection(.200, .0125, .01875, .0125, "SHS200x12.5/H"); } }

    public HotRolledSquareHollowSection SHS200x16H { get { return new HotRolledSquareHollowSection(.200, .016, .024, .016, "SHS200x16.0/H"); } }

    public HotRolledSquareHollowSection SHS250x6_3H { get { return new HotRolledSquareHollowSection(.250, .0063, .00945, .0063, "SHS250x6.3/H"); } }

    public HotRolledSquareHollowSection SHS250x8H { get { return new HotRolledSquareHollowSection(.250, .008, .012, .008, "SHS250x8.0/H"); } }

    public HotRolledSquareHollowSection SHS250x10H { get { return new HotRolledSquareHollowSection(.250, .010, .015, .010, "SHS250x10.0/H"); } }

    public HotRolledSquareHollowSection SHS250x12_5H { get { return new HotRolledSquareHollowSection(.250, .0125, .01875, .0125, "SHS250x12.5/H"); } }

    /// <summary>
    /// Sizes above 250 are sparse: side 300 has only the 10.0 thickness and side 400 only 20.0, so
    /// a lookup by side alone finds a single entry for each.
    /// </summary>
    public HotRolledSquareHollowSection SHS300x10H { get { return new HotRolledSquareHollowSection(.300, .010, .015, .010, "SHS300x10.0/H"); } }

    /// <summary>
    /// This is the largest and last entry: .400 side, .020 thickness, and .030 as 1.5 × .020. Any
    /// property added after it reaches callers of All only if it is also listed there.
    /// </summary>
    public HotRolledSquareHollowSection SHS400x20H { get { return new HotRolledSquareHollowSection(.400, .020, .030, .020, "SHS400x20.0/H"); } }

}

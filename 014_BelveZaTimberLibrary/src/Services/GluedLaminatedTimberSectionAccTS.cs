/*
 * Builds a fixed catalogue of rectangular glued laminated timber cross-sections, with one
 * read-only property for each width and depth pair, each holding a RectangularTimberSection
 * created from dimensions in metres. All 168 section objects are built by the property
 * initialisers when an instance of the class is created, and each getter then returns that same
 * object for as long as the instance lives. The class has no lookup by size and no enumeration, so
 * callers choose a section by its property name. Widths run from 185 mm down to 65 mm, and the
 * deepest section offered drops by 200 mm with each narrower width.
 */
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.Library.Services;

/// <summary>
/// 胶合木截面库 - 存储各种标准胶合木矩形截面
/// 属性名中的尺寸以毫米表示，截面尺寸以米传入
/// </summary>
public class GluedLaminatedTimberSectionAccTS
{
    #region 宽度 185 mm

    /// <summary>
    /// In every initialiser the first argument matches the first number in the property name, which
    /// is the width given by the region heading, and the second argument matches the second number.
    /// Each millimetre value is divided by 1000, so GL185x100 passes 0.185 and 0.1. Keeping this
    /// order matters, because swapping the arguments would quietly create a wide, shallow section
    /// under a name that promises a narrow, deep one.
    /// </summary>
    public ITimberSection GL185x100 { get; } = new RectangularTimberSection(0.185, 0.1);
    /// <summary>
    /// Depths rise in thirds of 100 mm, written to the nearest whole millimetre: 100, 133, 167,
    /// 200. The steps therefore go 33, 34, 33, and every third entry lands on a round hundred. The
    /// section receives the rounded value, 0.133 m rather than 0.1333 m, so anything derived from
    /// this depth starts from exactly 133 mm.
    /// </summary>
    public ITimberSection GL185x133 { get; } = new RectangularTimberSection(0.185, 0.133);
    public ITimberSection GL185x167 { get; } = new RectangularTimberSection(0.185, 0.167);
    /// <summary>
    /// Property names must be unique within the class, so a second GL185x200 would not compile.
    /// Nothing in the initialiser ties the name to the numbers passed, though, so a new entry has
    /// to be checked by hand: the name's digits divided by 1000 must equal both arguments.
    /// </summary>
    public ITimberSection GL185x200 { get; } = new RectangularTimberSection(0.185, 0.2);
    public ITimberSection GL185x233 { get; } = new RectangularTimberSection(0.185, 0.233);
    public ITimberSection GL185x267 { get; } = new RectangularTimberSection(0.185, 0.267);
    public ITimberSection GL185x300 { get; } = new RectangularTimberSection(0.185, 0.3);
    public ITimberSection GL185x333 { get; } = new RectangularTimberSection(0.185, 0.333);
    public ITimberSection GL185x367 { get; } = new RectangularTimberSection(0.185, 0.367);
    public ITimberSection GL185x400 { get; } = new RectangularTimberSection(0.185, 0.4);
    public ITimberSection GL185x433 { get; } = new RectangularTimberSection(0.185, 0.433);
    public ITimberSection GL185x467 { get; } = new RectangularTimberSection(0.185, 0.467);
    /// <summary>
    /// Each library instance holds its own objects, because every initialiser calls new. GL185x500
    /// read twice from the same instance gives the same object, but read from two separate
    /// instances it gives two distinct objects with equal dimensions.
    /// </summary>
    public ITimberSection GL185x500 { get; } = new RectangularTimberSection(0.185, 0.5);
    public ITimberSection GL185x533 { get; } = new RectangularTimberSection(0.185, 0.533);
    public ITimberSection GL185x567 { get; } = new RectangularTimberSection(0.185, 0.567);
    public ITimberSection GL185x600 { get; } = new RectangularTimberSection(0.185, 0.6);
    public ITimberSection GL185x633 { get; } = new RectangularTimberSection(0.185, 0.633);
    public ITimberSection GL185x667 { get; } = new RectangularTimberSection(0.185, 0.667);
    public ITimberSection GL185x700 { get; } = new RectangularTimberSection(0.185, 0.7);
    public ITimberSection GL185x733 { get; } = new RectangularTimberSection(0.185, 0.733);
    public ITimberSection GL185x767 { get; } = new RectangularTimberSection(0.185, 0.767);
    public ITimberSection GL185x800 { get; } = new RectangularTimberSection(0.185, 0.8);
    public ITimberSection GL185x833 { get; } = new RectangularTimberSection(0.185, 0.833);
    public ITimberSection GL185x867 { get; } = new RectangularTimberSection(0.185, 0.867);
    public ITimberSection GL185x900 { get; } = new RectangularTimberSection(0.185, 0.9);
    public ITimberSection GL185x933 { get; } = new RectangularTimberSection(0.185, 0.933);
    public ITimberSection GL185x967 { get; } = new RectangularTimberSection(0.185, 0.967);
    /// <summary>
    /// From this entry on the depth passes one metre, so the second argument gains a whole-number
    /// part while the name grows to four digits. For example, GL185x1033 passes 1.033. The literal
    /// 1.0 is the same double as 1, so this entry is 1000 mm deep.
    /// </summary>
    public ITimberSection GL185x1000 { get; } = new RectangularTimberSection(0.185, 1.0);
    public ITimberSection GL185x1033 { get; } = new RectangularTimberSection(0.185, 1.033);
    public ITimberSection GL185x1067 { get; } = new RectangularTimberSection(0.185, 1.067);
    public ITimberSection GL185x1100 { get; } = new RectangularTimberSection(0.185, 1.1);
    public ITimberSection GL185x1133 { get; } = new RectangularTimberSection(0.185, 1.133);
    public ITimberSection GL185x1167 { get; } = new RectangularTimberSection(0.185, 1.167);
    public ITimberSection GL185x1200 { get; } = new RectangularTimberSection(0.185, 1.2);
    public ITimberSection GL185x1233 { get; } = new RectangularTimberSection(0.185, 1.233);
    public ITimberSection GL185x1267 { get; } = new RectangularTimberSection(0.185, 1.267);
    public ITimberSection GL185x1300 { get; } = new RectangularTimberSection(0.185, 1.3);
    public ITimberSection GL185x1333 { get; } = new RectangularTimberSection(0.185, 1.333);
    public ITimberSection GL185x1367 { get; } = new RectangularTimberSection(0.185, 1.367);
    public ITimberSection GL185x1400 { get; } = new RectangularTimberSection(0.185, 1.4);
    public ITimberSection GL185x1433 { get; } = new RectangularTimberSection(0.185, 1.433);
    public ITimberSection GL185x1467 { get; } = new RectangularTimberSection(0.185, 1.467);
    /// <summary>
    /// At 1.5 m this is the deepest section in the whole catalogue. That makes the 185 mm series
    /// the longest, with 43 entries running from 100 to 1500 mm.
    /// </summary>
    public ITimberSection GL185x1500 { get; } = new RectangularTimberSection(0.185, 1.5);

    #endregion

    #region 其他宽度

    /// <summary>
    /// The narrower widths follow the same depth sequence from 100 mm, in the same 33, 34, 33
    /// steps, but each stops sooner. The 160 mm series passes 0.16 in every initialiser and has 37
    /// entries, ending 200 mm short of the 185 mm series.
    /// </summary>
    public ITimberSection GL160x100 { get; } = new RectangularTimberSection(0.16, 0.1);
    public ITimberSection GL160x133 { get; } = new RectangularTimberSection(0.16, 0.133);
    public ITimberSection GL160x167 { get; } = new RectangularTimberSection(0.16, 0.167);
    public ITimberSection GL160x200 { get; } = new RectangularTimberSection(0.16, 0.2);
    public ITimberSection GL160x233 { get; } = new RectangularTimberSection(0.16, 0.233);
    public ITimberSection GL160x267 { get; } = new RectangularTimberSection(0.16, 0.267);
    public ITimberSection GL160x300 { get; } = new RectangularTimberSection(0.16, 0.3);
    public ITimberSection GL160x333 { get; } = new RectangularTimberSection(0.16, 0.333);
    public ITimberSection GL160x367 { get; } = new RectangularTimberSection(0.16, 0.367);
    public ITimberSection GL160x400 { get; } = new RectangularTimberSection(0.16, 0.4);
    public ITimberSection GL160x433 { get; } = new RectangularTimberSection(0.16, 0.433);
    public ITimberSection GL160x467 { get; } = new RectangularTimberSection(0.16, 0.467);
    public ITimberSection GL160x500 { get; } = new RectangularTimberSection(0.16, 0.5);
    public ITimberSection GL160x533 { get; } = new RectangularTimberSection(0.16, 0.533);
    public ITimberSection GL160x567 { get; } = new RectangularTimberSection(0.16, 0.567);
    /// <summary>
    /// Depth literals here are the same as in the 185 mm series, so a given depth suffix always
    /// maps to the same second argument whatever the width. For example, the suffix 600 always
    /// passes 0.6.
    /// </summary>
    public ITimberSection GL160x600 { get; } = new RectangularTimberSection(0.16, 0.6);
    public ITimberSection GL160x633 { get; } = new RectangularTimberSection(0.16, 0.633);
    public ITimberSection GL160x667 { get; } = new RectangularTimberSection(0.16, 0.667);
    public ITimberSection GL160x700 { get; } = new RectangularTimberSection(0.16, 0.7);
    public ITimberSection GL160x733 { get; } = new RectangularTimberSection(0.16, 0.733);
    public ITimberSection GL160x767 { get; } = new RectangularTimberSection(0.16, 0.767);
    public ITimberSection GL160x800 { get; } = new RectangularTimberSection(0.16, 0.8);
    public ITimberSection GL160x833 { get; } = new RectangularTimberSection(0.16, 0.833);
    public ITimberSection GL160x867 { get; } = new RectangularTimberSection(0.16, 0.867);
    public ITimberSection GL160x900 { get; } = new RectangularTimberSection(0.16, 0.9);
    public ITimberSection GL160x933 { get; } = new RectangularTimberSection(0.16, 0.933);
    public ITimberSection GL160x967 { get; } = new RectangularTimberSection(0.16, 0.967);
    public ITimberSection GL160x1000 { get; } = new RectangularTimberSection(0.16, 1.0);
    public ITimberSection GL160x1033 { get; } = new RectangularTimberSection(0.16, 1.033);
    public ITimberSection GL160x1067 { get; } = new RectangularTimberSection(0.16, 1.067);
    public ITimberSection GL160x1100 { get; } = new RectangularTimberSection(0.16, 1.1);
    public ITimberSection GL160x1133 { get; } = new RectangularTimberSection(0.16, 1.133);
    public ITimberSection GL160x1167 { get; } = new RectangularTimberSection(0.16, 1.167);
    public ITimberSection GL160x1200 { get; } = new RectangularTimberSection(0.16, 1.2);
    public ITimberSection GL160x1233 { get; } = new RectangularTimberSection(0.16, 1.233);
    public ITimberSection GL160x1267 { get; } = new RectangularTimberSection(0.16, 1.267);
    /// <summary>
    /// This is the last 160 mm entry, so the catalogue has no GL160 property deeper than 1300 mm. A
    /// caller that needs one has to construct its own RectangularTimberSection.
    /// </summary>
    public ITimberSection GL160x1300 { get; } = new RectangularTimberSection(0.16, 1.3);

    /// <summary>
    /// The 140 mm series passes 0.14 as the first argument throughout and has 31 entries, running
    /// from 100 to 1100 mm.
    /// </summary>
    public ITimberSection GL140x100 { get; } = new RectangularTimberSection(0.14, 0.1);
    public ITimberSection GL140x133 { get; } = new RectangularTimberSection(0.14, 0.133);
    public ITimberSection GL140x167 { get; } = new RectangularTimberSection(0.14, 0.167);
    public ITimberSection GL140x200 { get; } = new RectangularTimberSection(0.14, 0.2);
    public ITimberSection GL140x233 { get; } = new RectangularTimberSection(0.14, 0.233);
    public ITimberSection GL140x267 { get; } = new RectangularTimberSection(0.14, 0.267);
    public ITimberSection GL140x300 { get; } = new RectangularTimberSection(0.14, 0.3);
    public ITimberSection GL140x333 { get; } = new RectangularTimberSection(0.14, 0.333);
    public ITimberSection GL140x367 { get; } = new RectangularTimberSection(0.14, 0.367);
    public ITimberSection GL140x400 { get; } = new RectangularTimberSection(0.14, 0.4);
    public ITimberSection GL140x433 { get; } = new RectangularTimberSection(0.14, 0.433);
    public ITimberSection GL140x467 { get; } = new RectangularTimberSection(0.14, 0.467);
    public ITimberSection GL140x500 { get; } = new RectangularTimberSection(0.14, 0.5);
    public ITimberSection GL140x533 { get; } = new RectangularTimberSection(0.14, 0.533);
    public ITimberSection GL140x567 { get; } = new RectangularTimberSection(0.14, 0.567);
    public ITimberSection GL140x600 { get; } = new RectangularTimberSection(0.14, 0.6);
    public ITimberSection GL140x633 { get; } = new RectangularTimberSection(0.14, 0.633);
    public ITimberSection GL140x667 { get; } = new RectangularTimberSection(0.14, 0.667);
    public ITimberSection GL140x700 { get; } = new RectangularTimberSection(0.14, 0.7);
    public ITimberSection GL140x733 { get; } = new RectangularTimberSection(0.14, 0.733);
    public ITimberSection GL140x767 { get; } = new RectangularTimberSection(0.14, 0.767);
    public ITimberSection GL140x800 { get; } = new RectangularTimberSection(0.14, 0.8);
    public ITimberSection GL140x833 { get; } = new RectangularTimberSection(0.14, 0.833);
    public ITimberSection GL140x867 { get; } = new RectangularTimberSection(0.14, 0.867);
    public ITimberSection GL140x900 { get; } = new RectangularTimberSection(0.14, 0.9);
    public ITimberSection GL140x933 { get; } = new RectangularTimberSection(0.14, 0.933);
    public ITimberSection GL140x967 { get; } = new RectangularTimberSection(0.14, 0.967);
    public ITimberSection GL140x1000 { get; } = new RectangularTimberSection(0.14, 1.0);
    public ITimberSection GL140x1033 { get; } = new RectangularTimberSection(0.14, 1.033);
    public ITimberSection GL140x1067 { get; } = new RectangularTimberSection(0.14, 1.067);
    /// <summary>
    /// This ends the 140 mm series at 1.1 m, again 200 mm below the limit of the next wider series.
    /// </summary>
    public ITimberSection GL140x1100 { get; } = new RectangularTimberSection(0.14, 1.1);

    /// <summary>
    /// The 115 mm series passes 0.115 throughout and has 25 entries, running from 100 to 900 mm.
    /// The deepest entry is nearly eight times the width.
    /// </summary>
    public ITimberSection GL115x100 { get; } = new RectangularTimberSection(0.115, 0.1);
    public ITimberSection GL115x133 { get; } = new RectangularTimberSection(0.115, 0.133);
    public ITimberSection GL115x167 { get; } = new RectangularTimberSection(0.115, 0.167);
    public ITimberSection GL115x200 { get; } = new RectangularTimberSection(0.115, 0.2);
    public ITimberSection GL115x233 { get; } = new RectangularTimberSection(0.115, 0.233);
    public ITimberSection GL115x267 { get; } = new RectangularTimberSection(0.115, 0.267);
    public ITimberSection GL115x300 { get; } = new RectangularTimberSection(0.115, 0.3);
    public ITimberSection GL115x333 { get; } = new RectangularTimberSection(0.115, 0.333);
    public ITimberSection GL115x367 { get; } = new RectangularTimberSection(0.115, 0.367);
    public ITimberSection GL115x400 { get; } = new RectangularTimberSection(0.115, 0.4);
    public ITimberSection GL115x433 { get; } = new RectangularTimberSection(0.115, 0.433);
    public ITimberSection GL115x467 { get; } = new RectangularTimberSection(0.115, 0.467);
    public ITimberSection GL115x500 { get; } = new RectangularTimberSection(0.115, 0.5);
    public ITimberSection GL115x533 { get; } = new RectangularTimberSection(0.115, 0.533);
    public ITimberSection GL115x567 { get; } = new RectangularTimberSection(0.115, 0.567);
    public ITimberSection GL115x600 { get; } = new RectangularTimberSection(0.115, 0.6);
    public ITimberSection GL115x633 { get; } = new RectangularTimberSection(0.115, 0.633);
    public ITimberSection GL115x667 { get; } = new RectangularTimberSection(0.115, 0.667);
    public ITimberSection GL115x700 { get; } = new RectangularTimberSection(0.115, 0.7);
    public ITimberSection GL115x733 { get; } = new RectangularTimberSection(0.115, 0.733);
    public ITimberSection GL115x767 { get; } = new RectangularTimberSection(0.115, 0.767);
    public ITimberSection GL115x800 { get; } = new RectangularTimberSection(0.115, 0.8);
    public ITimberSection GL115x833 { get; } = new RectangularTimberSection(0.115, 0.833);
    public ITimberSection GL115x867 { get; } = new RectangularTimberSection(0.115, 0.867);
    /// <summary>
    /// This is the last 115 mm entry. Depths from 933 mm upward exist only for the 140, 160 and 185
    /// mm widths.
    /// </summary>
    public ITimberSection GL115x900 { get; } = new RectangularTimberSection(0.115, 0.9);

    /// <summary>
    /// A two-digit millimetre width needs a zero straight after the decimal point: 90 mm is 0.09,
    /// not 0.9. Dropping that zero when adding an entry would make the width ten times too large.
    /// The series has 19 entries, running from 100 to 700 mm.
    /// </summary>
    public ITimberSection GL90x100 { get; } = new RectangularTimberSection(0.09, 0.1);
    public ITimberSection GL90x133 { get; } = new RectangularTimberSection(0.09, 0.133);
    public ITimberSection GL90x167 { get; } = new RectangularTimberSection(0.09, 0.167);
    public ITimberSection GL90x200 { get; } = new RectangularTimberSection(0.09, 0.2);
    public ITimberSection GL90x233 { get; } = new RectangularTimberSection(0.09, 0.233);
    public ITimberSection GL90x267 { get; } = new RectangularTimberSection(0.09, 0.267);
    public ITimberSection GL90x300 { get; } = new RectangularTimberSection(0.09, 0.3);
    public ITimberSection GL90x333 { get; } = new RectangularTimberSection(0.09, 0.333);
    public ITimberSection GL90x367 { get; } = new RectangularTimberSection(0.09, 0.367);
    public ITimberSection GL90x400 { get; } = new RectangularTimberSection(0.09, 0.4);
    public ITimberSection GL90x433 { get; } = new RectangularTimberSection(0.09, 0.433);
    public ITimberSection GL90x467 { get; } = new RectangularTimberSection(0.09, 0.467);
    public ITimberSection GL90x500 { get; } = new RectangularTimberSection(0.09, 0.5);
    public ITimberSection GL90x533 { get; } = new RectangularTimberSection(0.09, 0.533);
    public ITimberSection GL90x567 { get; } = new RectangularTimberSection(0.09, 0.567);
    public ITimberSection GL90x600 { get; } = new RectangularTimberSection(0.09, 0.6);
    public ITimberSection GL90x633 { get; } = new RectangularTimberSection(0.09, 0.633);
    public ITimberSection GL90x667 { get; } = new RectangularTimberSection(0.09, 0.667);
    /// <summary>
    /// This ends the 90 mm series at 0.7 m, the same 200 mm step down from the 115 mm limit.
    /// </summary>
    public ITimberSection GL90x700 { get; } = new RectangularTimberSection(0.09, 0.7);

    /// <summary>
    /// The narrowest width, 65 mm, also needs the leading zero and is passed as 0.065. With 13
    /// entries from 100 to 500 mm, it is the shortest series.
    /// </summary>
    public ITimberSection GL65x100 { get; } = new RectangularTimberSection(0.065, 0.1);
    public ITimberSection GL65x133 { get; } = new RectangularTimberSection(0.065, 0.133);
    public ITimberSection GL65x167 { get; } = new RectangularTimberSection(0.065, 0.167);
    public ITimberSection GL65x200 { get; } = new RectangularTimberSection(0.065, 0.2);
    public ITimberSection GL65x233 { get; } = new RectangularTimberSection(0.065, 0.233);
    public ITimberSection GL65x267 { get; } = new RectangularTimberSection(0.065, 0.267);
    public ITimberSection GL65x300 { get; } = new RectangularTimberSection(0.065, 0.3);
    public ITimberSection GL65x333 { get; } = new RectangularTimberSection(0.065, 0.333);
    public ITimberSection GL65x367 { get; } = new RectangularTimberSection(0.065, 0.367);
    public ITimberSection GL65x400 { get; } = new RectangularTimberSection(0.065, 0.4);
    public ITimberSection GL65x433 { get; } = new RectangularTimberSection(0.065, 0.433);
    public ITimberSection GL65x467 { get; } = new RectangularTimberSection(0.065, 0.467);
    /// <summary>
    /// This is the last section in the catalogue. Across every width the shallowest depth offered
    /// is 100 mm, and the 100 mm entries are the only ones in which the depth (100 mm) can be
    /// smaller than the width.
    /// </summary>
    public ITimberSection GL65x500 { get; } = new RectangularTimberSection(0.065, 0.5);

    #endregion
}

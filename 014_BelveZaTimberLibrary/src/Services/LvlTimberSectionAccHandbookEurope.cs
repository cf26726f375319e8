/*
 * Provides a fixed catalogue of rectangular LVL cross-sections, each built once per instance of
 * the class from millimetre sizes converted to metres. Each property name follows the pattern
 * LVL{first}x{second}, and the two numbers are passed in that order to the
 * RectangularTimberSection constructor. Callers choose a section by reading the matching property.
 * Every property is get-only with an initializer, so repeated reads on one instance return the
 * same section object. Two instances hold separate, equal-sized objects.
 */
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.Library.Services;

public class LvlTimberSectionAccHandbookEurope
{
    /// <summary>
    /// The divisor is the double literal 1000.0 so the arithmetic is done in floating point:
    /// 27/1000 would be integer division and give 0. Here 27/1000.0 gives 0.027 and 200/1000.0
    /// gives 0.2, so both constructor arguments are in metres. The 27 family has only two sizes,
    /// 200 and 220.
    /// </summary>
    public ITimberSection LVL27x200 { get; } = new RectangularTimberSection(27/1000.0, 200 / 1000.0);
    public ITimberSection LVL27x220 { get; } = new RectangularTimberSection(27/1000.0, 220 / 1000.0);
    /// <summary>
    /// The 33 family has five sizes, 200 to 260. Spacing around the slash varies from line to line,
    /// but the arithmetic is the same in each case.
    /// </summary>
    public ITimberSection LVL33x200 { get; } = new RectangularTimberSection(33/1000.0, 200 / 1000.0);
    public ITimberSection LVL33x220 { get; } = new RectangularTimberSection(33/1000.0, 220 / 1000.0);
    public ITimberSection LVL33x225 { get; } = new RectangularTimberSection(33/1000.0, 225 / 1000.0);
    public ITimberSection LVL33x240 { get; } = new RectangularTimberSection(33/1000.0, 240 / 1000.0);
    public ITimberSection LVL33x260 { get; } = new RectangularTimberSection(33/1000.0, 260/ 1000.0);



    /// <summary>
    /// The 39 family has seven sizes, 200 to 360. It adds 300 and 360 to the series used by the
    /// thinner families.
    /// </summary>
    public ITimberSection LVL39x200 { get; } = new RectangularTimberSection(39/1000.0, 200 / 1000.0);
    public ITimberSection LVL39x220 { get; } = new RectangularTimberSection(39/1000.0, 220/ 1000.0);
    public ITimberSection LVL39x225 { get; } = new RectangularTimberSection(39/1000.0, 225/ 1000.0);
    public ITimberSection LVL39x240 { get; } = new RectangularTimberSection(39/1000.0, 240/ 1000.0);
    public ITimberSection LVL39x260 { get; } = new RectangularTimberSection(39/1000.0, 260/ 1000.0);
    public ITimberSection LVL39x300 { get; } = new RectangularTimberSection(39/1000.0, 300/ 1000.0);
    public ITimberSection LVL39x360 { get; } = new RectangularTimberSection(39/1000.0, 360/ 1000.0);

    /// <summary>
    /// From 42 onward each family also includes 400. The 42 family has eight sizes, 200 to 400.
    /// </summary>
    public ITimberSection LVL42x200 { get; } = new RectangularTimberSection(42/1000.0, 200 / 1000.0);
    public ITimberSection LVL42x220 { get; } = new RectangularTimberSection(42/1000.0, 220/ 1000.0);
    public ITimberSection LVL42x225 { get; } = new RectangularTimberSection(42/1000.0, 225/ 1000.0);
    public ITimberSection LVL42x240 { get; } = new RectangularTimberSection(42/1000.0, 240/ 1000.0);
    public ITimberSection LVL42x260 { get; } = new RectangularTimberSection(42/1000.0, 260/ 1000.0);
    public ITimberSection LVL42x300 { get; } = new RectangularTimberSection(42/1000.0, 300/ 1000.0);
    public ITimberSection LVL42x360 { get; } = new RectangularTimberSection(42/1000.0, 360/ 1000.0);
    public ITimberSection LVL42x400 { get; } = new RectangularTimberSection(42/1000.0, 400/ 1000.0);

    /// <summary>
    /// The 45 family repeats the same eight sizes, 200 to 400. For example, LVL45x400 is built from
    /// 0.045 and 0.4.
    /// </summary>
    public ITimberSection LVL45x200 { get; } = new RectangularTimberSection(45/1000.0, 200 / 1000.0);
    public ITimberSection LVL45x220 { get; } = new RectangularTimberSection(45/1000.0, 220/ 1000.0);
    public ITimberSection LVL45x225 { get; } = new RectangularTimberSection(45/1000.0, 225/ 1000.0);
    public ITimberSection LVL45x240 { get; } = new RectangularTimberSection(45/1000.0, 240/ 1000.0);
    public ITimberSection LVL45x260 { get; } = new RectangularTimberSection(45/1000.0, 260/ 1000.0);
    public ITimberSection LVL45x300 { get; } = new RectangularTimberSection(45/1000.0, 300/ 1000.0);
    public ITimberSection LVL45x360 { get; } = new RectangularTimberSection(45/1000.0, 360/ 1000.0);
    public ITimberSection LVL45x400 { get; } = new RectangularTimberSection(45/1000.0, 400/ 1000.0);

    /// <summary>
    /// The 48 family has the same eight sizes as 42 and 45.
    /// </summary>
    public ITimberSection LVL48x200 { get; } = new RectangularTimberSection(48/1000.0, 200 / 1000.0);
    public ITimberSection LVL48x220 { get; } = new RectangularTimberSection(48/1000.0, 220/ 1000.0);
    public ITimberSection LVL48x225 { get; } = new RectangularTimberSection(48/1000.0, 225/ 1000.0);
    public ITimberSection LVL48x240 { get; } = new RectangularTimberSection(48/1000.0, 240/ 1000.0);
    public ITimberSection LVL48x260 { get; } = new RectangularTimberSection(48/1000.0, 260/ 1000.0);
    public ITimberSection LVL48x300 { get; } = new RectangularTimberSection(48/1000.0, 300/ 1000.0);
    public ITimberSection LVL48x360 { get; } = new RectangularTimberSection(48/1000.0, 360/ 1000.0);
    public ITimberSection LVL48x400 { get; } = new RectangularTimberSection(48/1000.0, 400/ 1000.0);

    /// <summary>
    /// The 51 family has the same eight sizes, 200 to 400.
    /// </summary>
    public ITimberSection LVL51x200 { get; } = new RectangularTimberSection(51/1000.0, 200 / 1000.0);
    public ITimberSection LVL51x220 { get; } = new RectangularTimberSection(51/1000.0, 220/ 1000.0);
    public ITimberSection LVL51x225 { get; } = new RectangularTimberSection(51/1000.0, 225/ 1000.0);
    public ITimberSection LVL51x240 { get; } = new RectangularTimberSection(51/1000.0, 240/ 1000.0);
    public ITimberSection LVL51x260 { get; } = new RectangularTimberSection(51/1000.0, 260/ 1000.0);
    public ITimberSection LVL51x300 { get; } = new RectangularTimberSection(51/1000.0, 300/ 1000.0);
    public ITimberSection LVL51x360 { get; } = new RectangularTimberSection(51/1000.0, 360/ 1000.0);
    public ITimberSection LVL51x400 { get; } = new RectangularTimberSection(51/1000.0, 400/ 1000.0);


    /// <summary>
    /// The 57 family adds 450, giving nine sizes from 200 to 450.
    /// </summary>
    public ITimberSection LVL57x200 { get; } = new RectangularTimberSection(57/1000.0, 200 / 1000.0);
    public ITimberSection LVL57x220 { get; } = new RectangularTimberSection(57/1000.0, 220/ 1000.0);
    public ITimberSection LVL57x225 { get; } = new RectangularTimberSection(57/1000.0, 225/ 1000.0);
    public ITimberSection LVL57x240 { get; } = new RectangularTimberSection(57/1000.0, 240/ 1000.0);
    public ITimberSection LVL57x260 { get; } = new RectangularTimberSection(57/1000.0, 260/ 1000.0);
    public ITimberSection LVL57x300 { get; } = new RectangularTimberSection(57/1000.0, 300/ 1000.0);
    public ITimberSection LVL57x360 { get; } = new RectangularTimberSection(57/1000.0, 360/ 1000.0);
    public ITimberSection LVL57x400 { get; } = new RectangularTimberSection(57/1000.0, 400/ 1000.0);
    public ITimberSection LVL57x450 { get; } = new RectangularTimberSection(57/1000.0, 450/ 1000.0);


    /// <summary>
    /// The 63 family adds 500, giving ten sizes from 200 to 500.
    /// </summary>
    public ITimberSection LVL63x200 { get; } = new RectangularTimberSection(63/1000.0, 200 / 1000.0);
    public ITimberSection LVL63x220 { get; } = new RectangularTimberSection(63/1000.0, 220/ 1000.0);
    public ITimberSection LVL63x225 { get; } = new RectangularTimberSection(63/1000.0, 225/ 1000.0);
    public ITimberSection LVL63x240 { get; } = new RectangularTimberSection(63/1000.0, 240/ 1000.0);
    public ITimberSection LVL63x260 { get; } = new RectangularTimberSection(63/1000.0, 260/ 1000.0);
    public ITimberSection LVL63x300 { get; } = new RectangularTimberSection(63/1000.0, 300/ 1000.0);
    public ITimberSection LVL63x360 { get; } = new RectangularTimberSection(63/1000.0, 360/ 1000.0);
    public ITimberSection LVL63x400 { get; } = new RectangularTimberSection(63/1000.0, 400/ 1000.0);
    public ITimberSection LVL63x450 { get; } = new RectangularTimberSection(63/1000.0, 450/ 1000.0);
    public ITimberSection LVL63x500 { get; } = new RectangularTimberSection(63/1000.0, 500/ 1000.0);

/// <summary>
/// The 69 family has the same ten sizes as 63, 200 to 500. These lines are not indented, but they
/// are still members of the class.
/// </summary>
public ITimberSection LVL69x200 { get; } = new RectangularTimberSection(69/1000.0, 200 / 1000.0);
public ITimberSection LVL69x220 { get; } = new RectangularTimberSection(69/1000.0, 220/ 1000.0);
public ITimberSection LVL69x225 { get; } = new RectangularTimberSection(69/1000.0, 225/ 1000.0);
public ITimberSection LVL69x240 { get; } = new RectangularTimberSection(69/1000.0, 240/ 1000.0);
public ITimberSection LVL69x260 { get; } = new RectangularTimberSection(69/1000.0, 260/ 1000.0);
public ITimberSection LVL69x300 { get; } = new RectangularTimberSection(69/1000.0, 300/ 1000.0);
public ITimberSection LVL69x360 { get; } = new RectangularTimberSection(69/1000.0, 360/ 1000.0);
public ITimberSection LVL69x400 { get; } = new RectangularTimberSection(69/1000.0, 400/ 1000.0);
public ITimberSection LVL69x450 { get; } = new RectangularTimberSection(69/1000.0, 450/ 1000.0);
public ITimberSection LVL69x500 { get; } = new RectangularTimberSection(69/1000.0, 500/ 1000.0);


    /// <summary>
    /// The 75 family is the only one that reaches 600, giving eleven sizes. LVL75x600 is built from
    /// 0.075 and 0.6.
    /// </summary>
    public ITimberSection LVL75x200 { get; } = new RectangularTimberSection(75/1000.0, 200 / 1000.0);
    public ITimberSection LVL75x220 { get; } = new RectangularTimberSection(75/1000.0, 220/ 1000.0);
    public ITimberSection LVL75x225 { get; } = new RectangularTimberSection(75/1000.0, 225/ 1000.0);
    public ITimberSection LVL75x240 { get; } = new RectangularTimberSection(75/1000.0, 240/ 1000.0);
    public ITimberSection LVL75x260 { get; } = new RectangularTimberSection(75/1000.0, 260/ 1000.0);
    public ITimberSection LVL75x300 { get; } = new RectangularTimberSection(75/1000.0, 300/ 1000.0);
    public ITimberSection LVL75x360 { get; } = new RectangularTimberSection(75/1000.0, 360/ 1000.0);
    public ITimberSection LVL75x400 { get; } = new RectangularTimberSection(75/1000.0, 400/ 1000.0);
    public ITimberSection LVL75x450 { get; } = new RectangularTimberSection(75/1000.0, 450/ 1000.0);
    public ITimberSection LVL75x500 { get; } = new RectangularTimberSection(75/1000.0, 500/ 1000.0);
    public ITimberSection LVL75x600 { get; } = new RectangularTimberSection(75/1000.0, 600/ 1000.0);
}

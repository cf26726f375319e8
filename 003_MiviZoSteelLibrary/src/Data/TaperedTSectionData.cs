/*
 * Generates tapered T sections from the size and thickness numbers in their names rather than from
 * literal tables. Each property calls one of two private helpers, one for equal sides and one for
 * unequal. The helpers divide the inputs by 1000, derive the remaining dimensions from the
 * thickness and build the display name. All calls every property, so each read constructs new
 * sections.
 */
using System.Globalization;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.Library.Data;

public class TaperedTSectionData : ISectionData
{
    /// <summary>
    /// The culture is fixed to en-US, so the thickness in the name always prints with a point: 3.5
    /// becomes "3.5" even where the current culture writes "3,5".
    /// </summary>
    private CultureInfo EnglishCulture = new("en-US");

    internal TaperedTSectionData() { }

    /// <summary>
    /// Entries are ordered by the first number in the name, with unequal sections before equal ones
    /// that share it. This differs from the order in which the properties are declared.
    /// </summary>
    public List<ISection> All =>
    [
        T20x20x3,
        T25x25x3_5,
        T30x30x4,
        T35x35x4_5,
        T40x40x5,
        T45x45x5_5,
        T50x50x6,
        T60x30x5_5,
        T60x60x7,
        T70x35x6,
        T70x70x8,
        T80x40x7,
        T80x80x9,
        T90x90x10,
        T100x50x8_5,
        T100x100x11,
        T120x60x10,
        T120x120x13,
        T140x140x15
    ];

    public TaperedTSection T20x20x3 => GenereateFromEqualSidedTekniskStåbi(20, 3);
    public TaperedTSection T25x25x3_5 => GenereateFromEqualSidedTekniskStåbi(25, 3.5);
    public TaperedTSection T30x30x4 => GenereateFromEqualSidedTekniskStåbi(30, 4);
    public TaperedTSection T35x35x4_5 => GenereateFromEqualSidedTekniskStåbi(35, 4.5);
    public TaperedTSection T40x40x5 => GenereateFromEqualSidedTekniskStåbi(40, 5);
    public TaperedTSection T45x45x5_5 => GenereateFromEqualSidedTekniskStåbi(45, 5.5);
    public TaperedTSection T50x50x6 => GenereateFromEqualSidedTekniskStåbi(50, 6);
    public TaperedTSection T60x60x7 => GenereateFromEqualSidedTekniskStåbi(60, 7);
    public TaperedTSection T70x70x8 => GenereateFromEqualSidedTekniskStåbi(70, 8);
    public TaperedTSection T80x80x9 => GenereateFromEqualSidedTekniskStåbi(80, 9);
    public TaperedTSection T90x90x10 => GenereateFromEqualSidedTekniskStåbi(90, 10);
    public TaperedTSection T100x100x11 => GenereateFromEqualSidedTekniskStåbi(100, 11);
    public TaperedTSection T120x120x13 => GenereateFromEqualSidedTekniskStåbi(120, 13);
    public TaperedTSection T140x140x15 => GenereateFromEqualSidedTekniskStåbi(140, 15);

    public TaperedTSection T60x30x5_5 => GenereateFromUnEqualSidedTekniskStåbi(60, 30, 5.5);
    public TaperedTSection T70x35x6 => GenereateFromUnEqualSidedTekniskStåbi(70, 35, 6);
    public TaperedTSection T80x40x7 => GenereateFromUnEqualSidedTekniskStåbi(80, 40, 7);
    public TaperedTSection T100x50x8_5 => GenereateFromUnEqualSidedTekniskStåbi(100, 50, 8.5);
    public TaperedTSection T120x60x10 => GenereateFromUnEqualSidedTekniskStåbi(120, 60, 10);


    /// <summary>
    /// Height equals width, the three thickness values all equal t, and the two tapered web values
    /// are t/2 and t/4. For example, (25, 3.5) gives 0.025, 0.025, 0.0035 three times, 0.00175 and
    /// 0.000875, with r1 and r2 both 0.020 and the name "T25x25x3.5".
    /// </summary>
    private TaperedTSection GenereateFromEqualSidedTekniskStåbi(double b, double t)
    {
        double b_m = b / 1000.0;
        double h = b / 1000.0;
        double tf = t / 1000.0;
        double tfRoot = t / 1000.0;
        double tw = t / 1000.0;
        double twMax = t / 2 / 1000.0;
        double twMin = t / 4 / 1000.0;
        double r1 = 0.020;
        double r2 = 0.020;

        return new(b_m, h, tf, tfRoot, tw, twMax, twMin, r1, r2,
            $"T{Math.Round(b)}x{Math.Round(b)}x{Math.Round(t, 1).ToString(EnglishCulture)}");
    }

    /// <summary>
    /// The first constructor argument comes from h and the second from b, while the name keeps b
    /// first. So (60, 30, 5.5) passes 0.030 then 0.060 and is named "T60x30x5.5". r2 is 0.04 here,
    /// against 0.020 in the equal-sided helper.
    /// </summary>
    private TaperedTSection GenereateFromUnEqualSidedTekniskStåbi(double b, double h, double t)
    {
        double b_m = h / 1000.0;
        double h_m = b / 1000.0;
        double tf = t / 1000.0;
        double tfRoot = t / 1000.0;
        double tw = t / 1000.0;
        double twMax = t / 2 / 1000.0;
        double twMin = t / 4 / 1000.0;
        double r1 = 0.020;
        double r2 = 0.04;

        return new(b_m, h_m, tf, tfRoot, tw, twMax, twMin, r1, r2,
            $"T{Math.Round(b)}x{Math.Round(h)}x{Math.Round(t, 1).ToString(EnglishCulture)}");
    }
}

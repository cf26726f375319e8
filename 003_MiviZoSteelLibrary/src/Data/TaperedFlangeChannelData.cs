/*
 * Supplies a fixed table of tapered-flange channel sections. Each named property constructs a new
 * TaperedFlangeChannel from eight numeric literals and the section name. All reads every property
 * in turn, so every access yields fresh objects, and a caller that changes one result affects no
 * other. Lengths are stored already divided by 1000 relative to the numbers in the name, so UPN80
 * starts with 0.080.
 */
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.Library.Data;

public class TaperedFlangeChannelData : ISectionData
{
    /// <summary>
    /// The constructor is internal, so only code in this assembly creates the table. The class
    /// holds no state, so any number of instances give the same values.
    /// </summary>
    internal TaperedFlangeChannelData() { }

    /// <summary>
    /// Entries are kept in ascending order of the first argument. Where two entries share the first
    /// number, the narrower variant such as UPN30x15 comes before the plain UPN30. A new property
    /// is not reachable through All unless it is also added to this list, and this order is what
    /// callers iterating All see.
    /// </summary>
    public List<ISection> All =>
    [
        UPN30x15,
        UPN30,
        UPN40x20,
        UPN40,
        UPN50x25,
        UPN50,
        UPN60,
        UPN65,
        UPN80,
        UPN100,
        UPN120,
        UPN140,
        UPN160,
        UPN180,
        UPN200,
        UPN220,
        UPN240,
        UPN260,
        UPN280,
        UPN300,
        UPN320,
        UPN350,
        UPN380,
        UPN400,
    ];

    /// <summary>
    /// For names with two numbers, both go into the first two arguments divided by 1000, so 30x15
    /// gives 0.030 and 0.015. In every entry of this table the fourth and fifth arguments are
    /// equal.
    /// </summary>
    public TaperedFlangeChannel UPN30x15 =>
        new(
            0.030,
            0.015,
            0.004,
            0.0045,
            0.0045,
            0.0045 / 2,
            0.0075,
            0.080,
            "UPN30x15"
        );

    /// <summary>
    /// 0.007 / 2 is a constant expression that the compiler folds to 0.0035. The seventh argument
    /// here is half the second, 0.033 / 2 = 0.0165, and that relation holds for each entry up to
    /// UPN300.
    /// </summary>
    public TaperedFlangeChannel UPN30 =>
        new(
            0.030,
            0.033,
            0.005,
            0.007,
            0.007,
            0.007 / 2,
            0.0165,
            0.080,
            "UPN30"
        );

    /// <summary>
    /// Not every sixth argument is the fifth halved. Here 0.0025 is passed where half of 0.0055
    /// would be 0.00275, so changing the fifth value does not carry into the sixth.
    /// </summary>
    public TaperedFlangeChannel UPN40x20 =>
        new(
            0.040,
            0.020,
            0.005,
            0.0055,
            0.0055,
            0.0025,
            0.01,
            0.080,
            "UPN40x20"
        );

    public TaperedFlangeChannel UPN40 =>
        new(
            0.040,
            0.035,
            0.005,
            0.007,
            0.007,
            0.007 / 2,
            0.0175,
            0.080,
            "UPN40"
        );

    public TaperedFlangeChannel UPN50x25 =>
        new(
            0.050,
            0.025,
            0.005,
            0.006,
            0.006,
            0.006 / 2,
            0.0125,
            0.080,
            "UPN50x25"
        );

    public TaperedFlangeChannel UPN50 =>
        new(
            0.050,
            0.038,
            0.005,
            0.007,
            0.007,
            0.007 / 2,
            0.019,
            0.080,
            "UPN50"
        );

    public TaperedFlangeChannel UPN60 =>
        new(
            0.060,
            0.030,
            0.006,
            0.006,
            0.006,
            0.006 / 2,
            0.015,
            0.080,
            "UPN60"
        );

    public TaperedFlangeChannel UPN65 =>
        new(
            0.065,
            0.042,
            0.0055,
            0.0075,
            0.0075,
            0.004,
            0.021,
            0.080,
            "UPN65"
        );

    public TaperedFlangeChannel UPN80 =>
        new(
            0.080,
            0.045,
            0.006,
            0.008,
            0.008,
            0.008 / 2,
            0.0225,
            0.080,
            "UPN80"
        );

    public TaperedFlangeChannel UPN100 =>
        new(
            0.100,
            0.050,
            0.006,
            0.0085,
            0.0085,
            0.0045,
            0.025,
            0.080,
            "UPN100"
        );

    public TaperedFlangeChannel UPN120 =>
        new(
            0.120,
            0.055,
            0.007,
            0.009,
            0.009,
            0.009 / 2,
            0.0275,
            0.080,
            "UPN120"
        );

    public TaperedFlangeChannel UPN140 =>
        new(
            0.140,
            0.060,
            0.007,
            0.010,
            0.010,
            0.010 / 2,
            0.030,
            0.080,
            "UPN140"
        );

    public TaperedFlangeChannel UPN160 =>
        new(
            0.160,
            0.065,
            0.0075,
            0.0105,
            0.0105,
            0.0055,
            0.0325,
            0.080,
            "UPN160"
        );

    public TaperedFlangeChannel UPN180 =>
        new(
            0.180,
            0.070,
            0.008,
            0.011,
            0.011,
            0.011 / 2,
            0.035,
            0.080,
            "UPN180"
        );

    public TaperedFlangeChannel UPN200 =>
        new(
            0.200,
            0.075,
            0.0085,
            0.0115,
            0.0115,
            0.006,
            0.0375,
            0.080,
            "UPN200"
        );

    public TaperedFlangeChannel UPN220 =>
        new(
            0.220,
            0.080,
            0.009,
            0.0125,
            0.0125,
            0.0065,
            0.040,
            0.080,
            "UPN220"
        );

    public TaperedFlangeChannel UPN240 =>
        new(
            0.240,
            0.085,
            0.0095,
            0.0130,
            0.0130,
            0.0130 / 2,
            0.0425,
            0.080,
            "UPN240"
        );

    public TaperedFlangeChannel UPN260 =>
        new(
            0.260,
            0.090,
            0.0100,
            0.0140,
            0.0140,
            0.0140 / 2,
            0.045,
            0.080,
            "UPN260"
        );

    public TaperedFlangeChannel UPN280 =>
        new(
            0.280,
            0.095,
            0.0100,
            0.0150,
            0.0150,
            0.0150 / 2,
            0.0475,
            0.080,
            "UPN280"
        );

    public TaperedFlangeChannel UPN300 =>
        new(
            0.300,
            0.100,
            0.0100,
            0.0160,
            0.0160,
            0.0160 / 2,
            0.050,
            0.080,
            "UPN300"
        );

    /// <summary>
    /// From this entry on, the eighth argument is 0.050 instead of 0.080. The seventh is no longer
    /// half the second: 0.100 / 2 = 0.050, but 0.0430 is passed.
    /// </summary>
    public TaperedFlangeChannel UPN320 =>
        new(
            0.320,
            0.100,
            0.014,
            0.0175,
            0.0175,
            0.0088,
            0.0430,
            0.050,
            "UPN320"
        );

    public TaperedFlangeChannel UPN350 =>
        new(
            0.350,
            0.100,
            0.0140,
            0.0160,
            0.0160,
            0.0160 / 2,
            0.0430,
            0.050,
            "UPN350"
        );

    public TaperedFlangeChannel UPN380 =>
        new(
            0.380,
            0.102,
            0.0135,
            0.0160,
            0.0160,
            0.0160 / 2,
            0.04425,
            0.050,
            "UPN380"
        );

    /// <summary>
    /// This is the largest entry, so a larger size belongs after it in All to keep the ascending
    /// order.
    /// </summary>
    public TaperedFlangeChannel UPN400 =>
        new(
            0.400,
            0.110,
            0.0140,
            0.0180,
            0.0180,
            0.0180 / 2,
            0.048,
            0.050,
            "UPN400"
        );
}

using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.Library.Data;

public class TaperedFlangeISectionData : ISectionData
{
    /// <summary>
    /// The constructor is internal, so only this assembly can create instances. The class keeps no
    /// state.
    /// </summary>
    internal TaperedFlangeISectionData() { }

    /// <summary>
    /// There are twenty-three entries in ascending order of the first argument, from IPN80 to
    /// IPN600. A property left out of this list is invisible to callers that iterate All.
    /// </summary>
    public List<ISection> All =>
    [
        IPN80,
        IPN100,
        IPN120,
        IPN140,
        IPN160,
        IPN180,
        IPN200,
        IPN220,
        IPN240,
        IPN260,
        IPN280,
        IPN300,
        IPN320,
        IPN340,
        IPN360,
        IPN380,
        IPN400,
        IPN425,
        IPN450,
        IPN475,
        IPN500,
        IPN550,
        IPN600,
    ];

    /// <summary>
    /// The third and fifth arguments are equal in every entry of this table, 0.0039 here. Editing
    /// one without the other breaks a pattern that every entry shares.
    /// </summary>
    public TaperedFlangeISection IPN80 =>
        new(
            0.080,
            0.042,
            0.0039,
            0.005900000000000001,
            0.0039,
            0.0023,
            0.0105,
            0.140,
            "IPN80"
        );

    /// <summary>
    /// In most entries the seventh argument is a quarter of the second, here 0.050 / 4 = 0.0125.
    /// </summary>
    public TaperedFlangeISection IPN100 =>
        new(
            0.100,
            0.050,
            0.0045,
            0.0068,
            0.0045,
            0.0027,
            0.0125,
            0.140,
            "IPN100"
        );

    public TaperedFlangeISection IPN120 =>
        new(
            0.120,
            0.058,
            0.0050999999999999995,
            0.0077,
            0.0050999999999999995,
            0.0031,
            0.0145,
            0.140,
            "IPN120"
        );

    public TaperedFlangeISection IPN140 =>
        new(
            0.140,
            0.066,
            0.0057,
            0.0086,
            0.0057,
            0.0034,
            0.0165,
            0.140,
            "IPN140"
        );

    public TaperedFlangeISection IPN160 =>
        new(
            0.160,
            0.074,
            0.0063,
            0.0095,
            0.0063,
            0.0038,
            0.0185,
            0.140,
            "IPN160"
        );

    /// <summary>
    /// The sixth argument is close to 0.6 times the third: 0.0069 × 0.6 = 0.00414, and
    /// 0.0040999999999999995 is passed.
    /// </summary>
    public TaperedFlangeISection IPN180 =>
        new(
            0.180,
            0.082,
            0.006900000000000001,
            0.0104,
            0.006900000000000001,
            0.0040999999999999995,
            0.0205,
            0.140,
            "IPN180"
        );

    public TaperedFlangeISection IPN200 =>
        new(
            0.200,
            0.090,
            0.0075,
            0.011300000000000001,
            0.0075,
            0.0045,
            0.0225,
            0.140,
            "IPN200"
        );

    public TaperedFlangeISection IPN220 =>
        new(
            0.220,
            0.098,
            0.0081,
            0.012199999999999999,
            0.0081,
            0.004900000000000001,
            0.0245,
            0.140,
            "IPN220"
        );

    public TaperedFlangeISection IPN240 =>
        new(
            0.240,
            0.106,
            0.0087,
            0.013099999999999999,
            0.0087,
            0.0052,
            0.0265,
            0.140,
            "IPN240"
        );

    public TaperedFlangeISection IPN260 =>
        new(
            0.260,
            0.113,
            0.0094,
            0.0141,
            0.0094,
            0.0056,
            0.02825,
            0.140,
            "IPN260"
        );

    public TaperedFlangeISection IPN280 =>
        new(
            0.280,
            0.119,
            0.0101,
            0.0152,
            0.0101,
            0.0060999999999999995,
            0.02975,
            0.140,
            "IPN280"
        );

    /// <summary>
    /// 0.031250 equals 0.03125, since trailing zeros in a double literal change nothing. It is also
    /// 0.125 / 4.
    /// </summary>
    public TaperedFlangeISection IPN300 =>
        new(
            0.300,
            0.125,
            0.0108,
            0.0162,
            0.0108,
            0.0065,
            0.031250,
            0.140,
            "IPN300"
        );

    public TaperedFlangeISection IPN320 =>
        new(
            0.320,
            0.131,
            0.0115,
            0.0173,
            0.0115,
            0.006900000000000001,
            0.032750,
            0.140,
            "IPN320"
        );

    public TaperedFlangeISection IPN340 =>
        new(
            0.340,
            0.137,
            0.012199999999999999,
            0.0183,
            0.012199999999999999,
            0.0073,
            0.034240,
            0.140,
            "IPN340"
        );

    public TaperedFlangeISection IPN360 =>
        new(
            0.360,
            0.143,
            0.0130,
            0.0195,
            0.0130,
            0.0078,
            0.035750,
            0.140,
            "IPN360"
        );

    public TaperedFlangeISection IPN380 =>
        new(
            0.380,
            0.149,
            0.013699999999999999,
            0.0205,
            0.013699999999999999,
            0.008199999999999999,
            0.037250,
            0.140,
            "IPN380"
        );

    public TaperedFlangeISection IPN400 =>
        new(
            0.400,
            0.155,
            0.0144,
            0.0216,
            0.0144,
            0.0086,
            0.038750,
            0.140,
            "IPN400"
        );

    /// <summary>
    /// Unlike most entries, the sixth argument carries the full product 0.0153 × 0.6 = 0.00918,
    /// written as 0.009179999999999999. IPN475 does the same with 0.0171 × 0.6 = 0.01026.
    /// </summary>
    public TaperedFlangeISection IPN425 =>
        new(
            0.425,
            0.163,
            0.015300000000000001,
            0.0230,
            0.015300000000000001,
            0.009179999999999999,
            0.040750,
            0.140,
            "IPN425"
        );

    public TaperedFlangeISection IPN450 =>
        new(
            0.450,
            0.170,
            0.0162,
            0.024300000000000002,
            0.0162,
            0.009699999999999999,
            0.042500,
            0.140,
            "IPN450"
        );

    public TaperedFlangeISection IPN475 =>
        new(
            0.475,
            0.178,
            0.0171,
            0.0256,
            0.0171,
            0.01026,
            0.044500,
            0.140,
            "IPN475"
        );

    public TaperedFlangeISection IPN500 =>
        new(
            0.500,
            0.185,
            0.0180,
            0.0270,
            0.0180,
            0.0108,
            0.046250,
            0.140,
            "IPN500"
        );

    /// <summary>
    /// Here the sixth argument 0.011800000000000001 is not 0.6 × 0.0190 = 0.0114. The 0.6 relation
    /// is only approximate, so it cannot be used to regenerate entries.
    /// </summary>
    public TaperedFlangeISection IPN550 =>
        new(
            0.550,
            0.200,
            0.0190,
            0.0300,
            0.0190,
            0.011800000000000001,
            0.050,
            0.140,
            "IPN550"
        );

    /// <summary>
    /// This is the largest entry and the last in All, so a larger size goes after it to keep the
    /// order.
    /// </summary>
    public TaperedFlangeISection IPN600 =>
        new(
            0.600,
            0.215,
            0.0216,
            0.0324,
            0.0216,
            0.0130,
            0.053750,
            0.140,
            "IPN600"
        );
}

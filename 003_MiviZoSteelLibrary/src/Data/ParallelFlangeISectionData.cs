/*
 * Supplies a fixed catalogue of steel section profiles in the IPE and HE A, B and M series. Each
 * profile is a property that builds a new ParallelFlangeISection from five numeric values and a
 * name taken from the property itself. The All property gathers those properties into one list, so
 * callers can either pick a single profile or go through every profile via the ISectionData
 * contract. Nothing is cached or shared between reads: each property access builds fresh objects,
 * and All rebuilds its whole list of 90 entries every time it is read.
 */
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.Library.Data;

/// <summary>
/// Holds no fields and no state, so all instances behave alike and can be read from any thread
/// without coordination.
/// </summary>
public class ParallelFlangeISectionData : ISectionData
{
    /// <summary>
    /// Internal, so code outside this assembly can only reach the catalogue through an instance
    /// created inside the library.
    /// </summary>
    internal ParallelFlangeISectionData()
    {
    }

    /// <summary>
    /// The collection expression builds a new List on every read, calling each profile property
    /// once, which gives 90 fresh objects per call: 18 IPE, then 24 each of HE A, HE B and HE M.
    /// Callers may add to or remove from the returned list without affecting later reads. The order
    /// is fixed by this literal, ascending within each series. A profile property added below is
    /// not enumerated here unless it is also listed. Each element must be assignable to ISection,
    /// since the list is typed that way while the properties return ParallelFlangeISection.
    /// </summary>
    public List<ISection> All =>
    [
        IPE80,
        IPE100,
        IPE120,
        IPE140,
        IPE160,
        IPE180,
        IPE200,
        IPE220,
        IPE240,
        IPE270,
        IPE300,
        IPE330,
        IPE360,
        IPE400,
        IPE450,
        IPE500,
        IPE550,
        IPE600,
        HE100A,
        HE120A,
        HE140A,
        HE160A,
        HE180A,
        HE200A,
        HE220A,
        HE240A,
        HE260A,
        HE280A,
        HE300A,
        HE320A,
        HE340A,
        HE360A,
        HE400A,
        HE450A,
        HE500A,
        HE550A,
        HE600A,
        HE650A,
        HE700A,
        HE800A,
        HE900A,
        HE1000A,
        HE100B,
        HE120B,
        HE140B,
        HE160B,
        HE180B,
        HE200B,
        HE220B,
        HE240B,
        HE260B,
        HE280B,
        HE300B,
        HE320B,
        HE340B,
        HE360B,
        HE400B,
        HE450B,
        HE500B,
        HE550B,
        HE600B,
        HE650B,
        HE700B,
        HE800B,
        HE900B,
        HE1000B,
        HE100M,
        HE120M,
        HE140M,
        HE160M,
        HE180M,
        HE200M,
        HE220M,
        HE240M,
        HE260M,
        HE280M,
        HE300M,
        HE320M,
        HE340M,
        HE360M,
        HE400M,
        HE450M,
        HE500M,
        HE550M,
        HE600M,
        HE650M,
        HE700M,
        HE800M,
        HE900M,
        HE1000M
    ];

    #region IPE profiles

    /// <summary>
    /// For every IPE entry the first value is the number in the name divided by 1000. For example,
    /// IPE80 gets 0.080 and IPE600 gets 0.6. nameof passes the property's own identifier as the
    /// name, so renaming a property also renames the section it produces.
    /// </summary>
    public ParallelFlangeISection IPE80 => new(0.080, 0.046, 0.0038, 0.0052, 0.005, name: nameof(IPE80));
    public ParallelFlangeISection IPE100 => new(0.1, 0.055, 0.0041, 0.0057, 0.007, name: nameof(IPE100));
    public ParallelFlangeISection IPE120 => new (0.12, 0.064, 0.0044, 0.0063, 0.007, name: nameof(IPE120));
    public ParallelFlangeISection IPE140 => new(0.14, 0.073, 0.0047, 0.0069, 0.007, name: nameof(IPE140));
    public ParallelFlangeISection IPE160 => new (0.16, 0.082, 0.005, 0.0074, 0.009, name: nameof(IPE160));
    public ParallelFlangeISection IPE180 => new (0.18, 0.091, 0.0053, 0.008, 0.009, name: nameof(IPE180));
    public ParallelFlangeISection IPE200 => new (0.2, 0.1, 0.0056, 0.0085, 0.012, name: nameof(IPE200));
    public ParallelFlangeISection IPE220 => new (0.22, 0.11, 0.0059, 0.0092, 0.012, name: nameof(IPE220));
    public ParallelFlangeISection IPE240 => new (0.24, 0.12, 0.0062, 0.0098, 0.015, name: nameof(IPE240));
    public ParallelFlangeISection IPE270 => new (0.27, 0.135, 0.0066, 0.0102, 0.015, name: nameof(IPE270));
    public ParallelFlangeISection IPE300 => new (0.3, 0.15, 0.0071, 0.0107, 0.015, name: nameof(IPE300));
    public ParallelFlangeISection IPE330 => new (0.33, 0.16, 0.0075, 0.0115, 0.018, name: nameof(IPE330));
    public ParallelFlangeISection IPE360 => new (0.36, 0.17, 0.008, 0.0127, 0.018, name: nameof(IPE360));
    public ParallelFlangeISection IPE400 => new (0.4, 0.18, 0.0086, 0.0135, 0.021, name: nameof(IPE400));
    public ParallelFlangeISection IPE450 => new (0.45, 0.19, 0.0094, 0.0146, 0.021, name: nameof(IPE450));
    public ParallelFlangeISection IPE500 => new (0.5, 0.2, 0.0102, 0.016, 0.021, name: nameof(IPE500));
    public ParallelFlangeISection IPE550 => new (0.55, 0.21, 0.0111, 0.0172, 0.024, name: nameof(IPE550));
    /// <summary>
    /// IPE600 closes the IPE group. The fifth value steps up through 0.005, 0.007, 0.009, 0.012,
    /// 0.015, 0.018, 0.021 and 0.024 across the series and never decreases.
    /// </summary>
    public ParallelFlangeISection IPE600 => new (0.6, 0.22, 0.012, 0.019, 0.024, name: nameof(IPE600));

    #endregion

    #region HE series profiles

    /// <summary>
    /// In the HE A series the first value is below the name's number. For example, HE100A gets
    /// 0.096 rather than 0.100, so that value cannot be derived from the name.
    /// </summary>
    public ParallelFlangeISection HE100A =>
        new(0.096, 0.100, 0.0050, 0.0080, 0.012, name: nameof(HE100A));

    public ParallelFlangeISection HE120A =>
        new(0.114, 0.120, 0.0050, 0.0080, 0.012, name: nameof(HE120A));

    public ParallelFlangeISection HE140A =>
        new(0.133, 0.140, 0.0055, 0.0085, 0.012, name: nameof(HE140A));

    public ParallelFlangeISection HE160A =>
        new(0.152, 0.160, 0.0060, 0.0090, 0.015, name: nameof(HE160A));

    public ParallelFlangeISection HE180A =>
        new(0.171, 0.180, 0.0060, 0.0095, 0.015, name: nameof(HE180A));

    public ParallelFlangeISection HE200A =>
        new(0.190, 0.200, 0.0065, 0.0100, 0.018, name: nameof(HE200A));

    public ParallelFlangeISection HE220A =>
        new(0.210, 0.220, 0.0070, 0.0110, 0.018, name: nameof(HE220A));

    public ParallelFlangeISection HE240A =>
        new(0.230, 0.240, 0.0075, 0.0120, 0.021, name: nameof(HE240A));

    public ParallelFlangeISection HE260A =>
        new(0.250, 0.260, 0.0075, 0.0125, 0.024, name: nameof(HE260A));

    public ParallelFlangeISection HE280A =>
        new(0.270, 0.280, 0.0080, 0.0130, 0.024, name: nameof(HE280A));

    public ParallelFlangeISection HE300A =>
        new(0.290, 0.300, 0.0085, 0.0140, 0.027, name: nameof(HE300A));

    /// <summary>
    /// From HE300A upward the second value stays at 0.300 while the first keeps growing. HE320A is
    /// the first A entry whose first value (0.310) exceeds its second.
    /// </summary>
    public ParallelFlangeISection HE320A =>
        new(0.310, 0.300, 0.0090, 0.0155, 0.027, name: nameof(HE320A));

    public ParallelFlangeISection HE340A =>
        new(0.330, 0.300, 0.0095, 0.0165, 0.027, name: nameof(HE340A));

    public ParallelFlangeISection HE360A =>
        new(0.350, 0.300, 0.0100, 0.0175, 0.027, name: nameof(HE360A));

    public ParallelFlangeISection HE400A =>
        new(0.390, 0.300, 0.0110, 0.0190, 0.027, name: nameof(HE400A));

    public ParallelFlangeISection HE450A =>
        new(0.440, 0.300, 0.0115, 0.0210, 0.027, name: nameof(HE450A));

    public ParallelFlangeISection HE500A =>
        new(0.490, 0.300, 0.0120, 0.0230, 0.027, name: nameof(HE500A));

    public ParallelFlangeISection HE550A =>
        new(0.540, 0.300, 0.0125, 0.0240, 0.027, name: nameof(HE550A));

    public ParallelFlangeISection HE600A =>
        new(0.590, 0.300, 0.0130, 0.0250, 0.027, name: nameof(HE600A));

    public ParallelFlangeISection HE650A =>
        new(0.640, 0.300, 0.0135, 0.0260, 0.027, name: nameof(HE650A));

    public ParallelFlangeISection HE700A =>
        new(0.690, 0.300, 0.0145, 0.0270, 0.027, name: nameof(HE700A));

    public ParallelFlangeISection HE800A =>
        new(0.790, 0.300, 0.0150, 0.0280, 0.030, name: nameof(HE800A));

    public ParallelFlangeISection HE900A =>
        new(0.890, 0.300, 0.0160, 0.0300, 0.030, name: nameof(HE900A));

    /// <summary>
    /// HE1000A closes the A group. From HE800A onward the fifth value is 0.030; before that it
    /// climbs from 0.012 to 0.027.
    /// </summary>
    public ParallelFlangeISection HE1000A =>
        new(0.990, 0.300, 0.0165, 0.0310, 0.030, name: nameof(HE1000A));

    /// <summary>
    /// For the HE B entries the first value equals the name's number over 1000. For example, HE100B
    /// gets 0.100. Up to HE300B the second value matches the first, giving square outer
    /// proportions.
    /// </summary>
    public ParallelFlangeISection HE100B =>
        new(0.100, 0.100, 0.0060, 0.0100, 0.012, name: nameof(HE100B));

    public ParallelFlangeISection HE120B =>
        new(0.120, 0.120, 0.0065, 0.0110, 0.012, name: nameof(HE120B));

    public ParallelFlangeISection HE140B =>
        new(0.140, 0.140, 0.0070, 0.0120, 0.012, name: nameof(HE140B));

    public ParallelFlangeISection HE160B =>
        new(0.160, 0.160, 0.0080, 0.0130, 0.015, name: nameof(HE160B));

    public ParallelFlangeISection HE180B =>
        new(0.180, 0.180, 0.0085, 0.0140, 0.015, name: nameof(HE180B));

    public ParallelFlangeISection HE200B =>
        new(0.200, 0.200, 0.0090, 0.0150, 0.018, name: nameof(HE200B));

    public ParallelFlangeISection HE220B =>
        new(0.220, 0.220, 0.0095, 0.0160, 0.018, name: nameof(HE220B));

    public ParallelFlangeISection HE240B =>
        new(0.240, 0.240, 0.0100, 0.0170, 0.021, name: nameof(HE240B));

    public ParallelFlangeISection HE260B =>
        new(0.260, 0.260, 0.0100, 0.0175, 0.024, name: nameof(HE260B));

    public ParallelFlangeISection HE280B =>
        new(0.280, 0.280, 0.0105, 0.0180, 0.024, name: nameof(HE280B));

    /// <summary>
    /// HE300B is the last B entry whose first and second values are equal. Later entries keep the
    /// second value at 0.300.
    /// </summary>
    public ParallelFlangeISection HE300B =>
        new(0.300, 0.300, 0.0110, 0.0190, 0.027, name: nameof(HE300B));

    public ParallelFlangeISection HE320B =>
        new(0.320, 0.300, 0.0115, 0.0205, 0.027, name: nameof(HE320B));

    public ParallelFlangeISection HE340B =>
        new(0.340, 0.300, 0.0120, 0.0215, 0.027, name: nameof(HE340B));

    public ParallelFlangeISection HE360B =>
        new(0.360, 0.300, 0.0125, 0.0225, 0.027, name: nameof(HE360B));

    public ParallelFlangeISection HE400B =>
        new(0.400, 0.300, 0.0135, 0.0240, 0.027, name: nameof(HE400B));

    public ParallelFlangeISection HE450B =>
        new(0.450, 0.300, 0.0140, 0.0260, 0.027, name: nameof(HE450B));

    public ParallelFlangeISection HE500B =>
        new(0.500, 0.300, 0.0145, 0.0280, 0.027, name: nameof(HE500B));

    public ParallelFlangeISection HE550B =>
        new(0.550, 0.300, 0.0150, 0.0290, 0.027, name: nameof(HE550B));

    public ParallelFlangeISection HE600B =>
        new(0.600, 0.300, 0.0155, 0.0300, 0.027, name: nameof(HE600B));

    public ParallelFlangeISection HE650B =>
        new(0.650, 0.300, 0.0160, 0.0310, 0.027, name: nameof(HE650B));

    public ParallelFlangeISection HE700B =>
        new(0.700, 0.300, 0.0170, 0.0320, 0.027, name: nameof(HE700B));

    public ParallelFlangeISection HE800B =>
        new(0.800, 0.300, 0.0175, 0.0330, 0.030, name: nameof(HE800B));

    public ParallelFlangeISection HE900B =>
        new(0.900, 0.300, 0.0185, 0.0350, 0.030, name: nameof(HE900B));

    /// <summary>
    /// HE1000B closes the B group. Its first value of 1.000 is the largest in the B group, while
    /// the M group's largest is 1.008.
    /// </summary>
    public ParallelFlangeISection HE1000B =>
        new(1.000, 0.300, 0.0190, 0.0360, 0.030, name: nameof(HE1000B));

    /// <summary>
    /// In the HE M series the first value is above the name's number, for example 0.120 for HE100M.
    /// The second value also differs from the A and B members of the same size: HE100M gets 0.106
    /// against 0.100 for HE100A and HE100B.
    /// </summary>
    public ParallelFlangeISection HE100M =>
        new(0.120, 0.106, 0.0120, 0.0200, 0.012, name: nameof(HE100M));

    public ParallelFlangeISection HE120M =>
        new(0.140, 0.126, 0.0125, 0.0210, 0.012, name: nameof(HE120M));

    public ParallelFlangeISection HE140M =>
        new(0.160, 0.146, 0.0130, 0.0220, 0.012, name: nameof(HE140M));

    public ParallelFlangeISection HE160M =>
        new(0.180, 0.166, 0.0140, 0.0230, 0.015, name: nameof(HE160M));

    public ParallelFlangeISection HE180M =>
        new(0.200, 0.186, 0.0145, 0.0240, 0.015, name: nameof(HE180M));

    public ParallelFlangeISection HE200M =>
        new(0.220, 0.206, 0.0150, 0.0250, 0.018, name: nameof(HE200M));

    public ParallelFlangeISection HE220M =>
        new(0.240, 0.226, 0.0155, 0.0260, 0.018, name: nameof(HE220M));

    /// <summary>
    /// HE240M jumps more than its neighbours. The third value goes from 0.0155 to 0.0180 and the
    /// fourth from 0.0260 to 0.0320, so a change to a nearby entry should not assume even steps
    /// here.
    /// </summary>
    public ParallelFlangeISection HE240M =>
        new(0.270, 0.248, 0.0180, 0.0320, 0.021, name: nameof(HE240M));

    public ParallelFlangeISection HE260M =>
        new(0.290, 0.268, 0.0180, 0.0325, 0.024, name: nameof(HE260M));

    public ParallelFlangeISection HE280M =>
        new(0.310, 0.288, 0.0185, 0.0330, 0.024, name: nameof(HE280M));

    /// <summary>
    /// From HE300M onward the third value is fixed at 0.0210, and from HE320M the fourth is fixed
    /// at 0.0400. From HE320M on, the second value shrinks slightly, from 0.309 down to 0.302, as
    /// the first grows.
    /// </summary>
    public ParallelFlangeISection HE300M =>
        new(0.340, 0.310, 0.0210, 0.0390, 0.027, name: nameof(HE300M));

    public ParallelFlangeISection HE320M =>
        new(0.359, 0.309, 0.0210, 0.0400, 0.027, name: nameof(HE320M));

    public ParallelFlangeISection HE340M =>
        new(0.377, 0.309, 0.0210, 0.0400, 0.027, name: nameof(HE340M));

    public ParallelFlangeISection HE360M =>
        new(0.395, 0.308, 0.0210, 0.0400, 0.027, name: nameof(HE360M));

    public ParallelFlangeISection HE400M =>
        new(0.432, 0.307, 0.0210, 0.0400, 0.027, name: nameof(HE400M));

    public ParallelFlangeISection HE450M =>
        new(0.478, 0.307, 0.0210, 0.0400, 0.027, name: nameof(HE450M));

    public ParallelFlangeISection HE500M =>
        new(0.524, 0.306, 0.0210, 0.0400, 0.027, name: nameof(HE500M));

    public ParallelFlangeISection HE550M =>
        new(0.572, 0.306, 0.0210, 0.0400, 0.027, name: nameof(HE550M));

    public ParallelFlangeISection HE600M =>
        new(0.620, 0.305, 0.0210, 0.0400, 0.027, name: nameof(HE600M));

    public ParallelFlangeISection HE650M =>
        new(0.668, 0.305, 0.0210, 0.0400, 0.027, name: nameof(HE650M));

    public ParallelFlangeISection HE700M =>
        new(0.716, 0.304, 0.0210, 0.0400, 0.027, name: nameof(HE700M));

    public ParallelFlangeISection HE800M =>
        new(0.814, 0.303, 0.0210, 0.0400, 0.030, name: nameof(HE800M));

    public ParallelFlangeISection HE900M =>
        new(0.910, 0.302, 0.0210, 0.0400, 0.030, name: nameof(HE900M));

    /// <summary>
    /// HE1000M is the last entry in the class and also the last element of All. Its first value,
    /// 1.008, is the largest of all 90 profiles.
    /// </summary>
    public ParallelFlangeISection HE1000M =>
        new(1.008, 0.302, 0.0210, 0.0400, 0.030, name: nameof(HE1000M));

    #endregion
}

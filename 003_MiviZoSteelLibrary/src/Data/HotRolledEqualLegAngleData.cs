/*
 * Serves a fixed catalogue of hot-rolled equal-leg angle sections as ISection objects, each built
 * on demand from literal numbers and a label. Every named property constructs a new
 * HotRolledEqualLegAngle from six numbers and a name string. All gathers those same properties
 * into a fresh list, so nothing is cached and no state is shared between calls or callers. Code
 * outside the assembly cannot create this class itself and must get an instance from code inside
 * it. A section added here needs both a property and an entry in All, or All will silently leave
 * it out.
 */
using System.Collections.Generic;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.Library.Data
{
    /// <summary>
    /// Fulfils ISectionData through All, while the typed properties let callers take one section
    /// directly instead of searching the list by name.
    /// </summary>
    public class HotRolledEqualLegAngleData : ISectionData
    {
        /// <summary>
        /// Internal, so only code within this assembly can create the catalogue; there are no
        /// fields to set up because every value is built inside the property getters.
        /// </summary>
        internal HotRolledEqualLegAngleData()
        {
        }

        /// <summary>
        /// Rebuilds the list and all 100 section objects on every read, so two reads return
        /// different lists and different instances. Cache the result if it is used in a loop, and
        /// don't compare entries by reference. Entries run by leg size, then thickness, in the same
        /// order as the declarations below. Adding to or removing from a returned list does not
        /// change later reads.
        /// </summary>
        public List<ISection> All =>
            new List<ISection>
            {
                L20x20x3,L20x20x4,L25x25x3,L25x25x4,L25x25x5,L30x30x3,L30x30x4,L30x30x5,L30x30x6,L35x35x3,L35x35x4,L35x35x5,L35x35x6,
                L40x40x3,L40x40x4,L40x40x5,L40x40x6,L40x40x7,L40x40x8,L45x45x4,L45x45x5,L45x45x6,L45x45x7,L45x45x8,L50x50x4,L50x50x5,L50x50x6,L50x50x7,L50x50x8,L50x50x9,L50x50x10,
                L55x55x5,L55x55x6,L55x55x7,L55x55x8,L55x55x10,L60x60x5,L60x60x6,L60x60x8,L60x60x10,L65x65x6,L65x65x7,L65x65x8,L65x65x9,L65x65x11,
                L70x70x6,L70x70x7,L70x70x9,L70x70x11,L75x75x6,L75x75x7,L75x75x8,L75x75x10,L75x75x12,L80x80x7,L80x80x8,L80x80x10,L80x80x12,L80x80x14,
                L90x90x8,L90x90x9,L90x90x11,L90x90x13,L90x90x16,L100x100x8,L100x100x10,L100x100x12,L100x100x14,L100x100x16,L100x100x20,L110x110x10,L110x110x12,L110x110x14,
                L120x120x11,L120x120x12,L120x120x13,L120x120x15,L130x130x12,L130x130x14,L130x130x16,L140x140x13,L140x140x15,L150x150x12,L150x150x14,L150x150x15,L150x150x16,L150x150x18,L150x150x20,
                L160x160x15,L160x160x17,L160x160x19,L180x180x16,L180x180x18,L180x180x20,L180x180x22,L200x200x16,L200x200x18,L200x200x20,L200x200x24,L200x200x28
            };

        /// <summary>
        /// The first two numbers are the leg and thickness from the label, in metres: for L20x20x3,
        /// 20 mm becomes 0.020 and 3 mm becomes 0.003. The fourth number is half the third in every
        /// entry (0.00175 is half of 0.0035), and the fifth and sixth are 0 throughout, so keep
        /// those patterns when adding a size. Each read of this property builds a new instance.
        /// </summary>
        public HotRolledEqualLegAngle L20x20x3 => new(0.020, 0.003, 0.0035, 0.00175, 0, 0, "L20x20x3");
        public HotRolledEqualLegAngle L20x20x4 => new(0.020, 0.004, 0.0035, 0.00175, 0, 0, "L20x20x4");
        public HotRolledEqualLegAngle L25x25x3 => new(0.025, 0.003, 0.0035, 0.00175, 0, 0, "L25x25x3");
        public HotRolledEqualLegAngle L25x25x4 => new(0.025, 0.004, 0.0035, 0.00175, 0, 0, "L25x25x4");
        public HotRolledEqualLegAngle L25x25x5 => new(0.025, 0.005, 0.0035, 0.00175, 0, 0, "L25x25x5");
        /// <summary>
        /// From the 30 mm legs the third value steps up to 0.005, and within any one leg size it
        /// stays the same for every thickness. Only the second argument and the label vary across a
        /// group such as L30x30x3 to L30x30x6.
        /// </summary>
        public HotRolledEqualLegAngle L30x30x3 => new(0.030, 0.003, 0.005, 0.0025, 0, 0, "L30x30x3");
        public HotRolledEqualLegAngle L30x30x4 => new(0.030, 0.004, 0.005, 0.0025, 0, 0, "L30x30x4");
        public HotRolledEqualLegAngle L30x30x5 => new(0.030, 0.005, 0.005, 0.0025, 0, 0, "L30x30x5");
        public HotRolledEqualLegAngle L30x30x6 => new(0.030, 0.006, 0.005, 0.0025, 0, 0, "L30x30x6");
        public HotRolledEqualLegAngle L35x35x3 => new(0.035, 0.003, 0.005, 0.0025, 0, 0, "L35x35x3");
        public HotRolledEqualLegAngle L35x35x4 => new(0.035, 0.004, 0.005, 0.0025, 0, 0, "L35x35x4");
        public HotRolledEqualLegAngle L35x35x5 => new(0.035, 0.005, 0.005, 0.0025, 0, 0, "L35x35x5");
        public HotRolledEqualLegAngle L35x35x6 => new(0.035, 0.006, 0.005, 0.0025, 0, 0, "L35x35x6");
        public HotRolledEqualLegAngle L40x40x3 => new(0.040, 0.003, 0.006, 0.003, 0, 0, "L40x40x3");
        public HotRolledEqualLegAngle L40x40x4 => new(0.040, 0.004, 0.006, 0.003, 0, 0, "L40x40x4");
        public HotRolledEqualLegAngle L40x40x5 => new(0.040, 0.005, 0.006, 0.003, 0, 0, "L40x40x5");
        public HotRolledEqualLegAngle L40x40x6 => new(0.040, 0.006, 0.006, 0.003, 0, 0, "L40x40x6");
        public HotRolledEqualLegAngle L40x40x7 => new(0.040, 0.007, 0.006, 0.003, 0, 0, "L40x40x7");
        public HotRolledEqualLegAngle L40x40x8 => new(0.040, 0.008, 0.006, 0.003, 0, 0, "L40x40x8");
        public HotRolledEqualLegAngle L45x45x4 => new(0.045, 0.004, 0.007, 0.0035, 0, 0, "L45x45x4");
        public HotRolledEqualLegAngle L45x45x5 => new(0.045, 0.005, 0.007, 0.0035, 0, 0, "L45x45x5");
        public HotRolledEqualLegAngle L45x45x6 => new(0.045, 0.006, 0.007, 0.0035, 0, 0, "L45x45x6");
        public HotRolledEqualLegAngle L45x45x7 => new(0.045, 0.007, 0.007, 0.0035, 0, 0, "L45x45x7");
        public HotRolledEqualLegAngle L45x45x8 => new(0.045, 0.008, 0.007, 0.0035, 0, 0, "L45x45x8");
        public HotRolledEqualLegAngle L50x50x4 => new(0.050, 0.004, 0.007, 0.0035, 0, 0, "L50x50x4");
        public HotRolledEqualLegAngle L50x50x5 => new(0.050, 0.005, 0.007, 0.0035, 0, 0, "L50x50x5");
        public HotRolledEqualLegAngle L50x50x6 => new(0.050, 0.006, 0.007, 0.0035, 0, 0, "L50x50x6");
        public HotRolledEqualLegAngle L50x50x7 => new(0.050, 0.007, 0.007, 0.0035, 0, 0, "L50x50x7");
        public HotRolledEqualLegAngle L50x50x8 => new(0.050, 0.008, 0.007, 0.0035, 0, 0, "L50x50x8");
        public HotRolledEqualLegAngle L50x50x9 => new(0.050, 0.009, 0.007, 0.0035, 0, 0, "L50x50x9");
        /// <summary>
        /// L50x50x10 has a thickness of 0.010 on legs of 0.050, a ratio of one fifth. The label is
        /// passed separately from the numbers, so editing one without the other leaves a section
        /// whose name disagrees with its size.
        /// </summary>
        public HotRolledEqualLegAngle L50x50x10 => new(0.050, 0.010, 0.007, 0.0035, 0, 0, "L50x50x10");
        public HotRolledEqualLegAngle L55x55x5 => new(0.055, 0.005, 0.008, 0.004, 0, 0, "L55x55x5");
        public HotRolledEqualLegAngle L55x55x6 => new(0.055, 0.006, 0.008, 0.004, 0, 0, "L55x55x6");
        public HotRolledEqualLegAngle L55x55x7 => new(0.055, 0.007, 0.008, 0.004, 0, 0, "L55x55x7");
        public HotRolledEqualLegAngle L55x55x8 => new(0.055, 0.008, 0.008, 0.004, 0, 0, "L55x55x8");
        public HotRolledEqualLegAngle L55x55x10 => new(0.055, 0.010, 0.008, 0.004, 0, 0, "L55x55x10");
        public HotRolledEqualLegAngle L60x60x5 => new(0.060, 0.005, 0.008, 0.004, 0, 0, "L60x60x5");
        public HotRolledEqualLegAngle L60x60x6 => new(0.060, 0.006, 0.008, 0.004, 0, 0, "L60x60x6");
        public HotRolledEqualLegAngle L60x60x8 => new(0.060, 0.008, 0.008, 0.004, 0, 0, "L60x60x8");
        public HotRolledEqualLegAngle L60x60x10 => new(0.060, 0.010, 0.008, 0.004, 0, 0, "L60x60x10");
        public HotRolledEqualLegAngle L65x65x6 => new(0.065, 0.006, 0.009, 0.0045, 0, 0, "L65x65x6");
        public HotRolledEqualLegAngle L65x65x7 => new(0.065, 0.007, 0.009, 0.0045, 0, 0, "L65x65x7");
        public HotRolledEqualLegAngle L65x65x8 => new(0.065, 0.008, 0.009, 0.0045, 0, 0, "L65x65x8");
        public HotRolledEqualLegAngle L65x65x9 => new(0.065, 0.009, 0.009, 0.0045, 0, 0, "L65x65x9");
        public HotRolledEqualLegAngle L65x65x11 => new(0.065, 0.011, 0.009, 0.0045, 0, 0, "L65x65x11");
        public HotRolledEqualLegAngle L70x70x6 => new(0.070, 0.006, 0.009, 0.0045, 0, 0, "L70x70x6");
        public HotRolledEqualLegAngle L70x70x7 => new(0.070, 0.007, 0.009, 0.0045, 0, 0, "L70x70x7");
        public HotRolledEqualLegAngle L70x70x9 => new(0.070, 0.009, 0.009, 0.0045, 0, 0, "L70x70x9");
        public HotRolledEqualLegAngle L70x70x11 => new(0.070, 0.011, 0.009, 0.0045, 0, 0, "L70x70x11");
        public HotRolledEqualLegAngle L75x75x6 => new(0.075, 0.006, 0.009, 0.0045, 0, 0, "L75x75x6");
        public HotRolledEqualLegAngle L75x75x7 => new(0.075, 0.007, 0.009, 0.0045, 0, 0, "L75x75x7");
        public HotRolledEqualLegAngle L75x75x8 => new(0.075, 0.008, 0.009, 0.0045, 0, 0, "L75x75x8");
        public HotRolledEqualLegAngle L75x75x10 => new(0.075, 0.010, 0.009, 0.0045, 0, 0, "L75x75x10");
        public HotRolledEqualLegAngle L75x75x12 => new(0.075, 0.012, 0.009, 0.0045, 0, 0, "L75x75x12");
        public HotRolledEqualLegAngle L80x80x7 => new(0.080, 0.007, 0.010, 0.005, 0, 0, "L80x80x7");
        public HotRolledEqualLegAngle L80x80x8 => new(0.080, 0.008, 0.010, 0.005, 0, 0, "L80x80x8");
        public HotRolledEqualLegAngle L80x80x10 => new(0.080, 0.010, 0.010, 0.005, 0, 0, "L80x80x10");
        public HotRolledEqualLegAngle L80x80x12 => new(0.080, 0.012, 0.010, 0.005, 0, 0, "L80x80x12");
        public HotRolledEqualLegAngle L80x80x14 => new(0.080, 0.014, 0.010, 0.005, 0, 0, "L80x80x14");
        public HotRolledEqualLegAngle L90x90x8 => new(0.090, 0.008, 0.011, 0.0055, 0, 0, "L90x90x8");
        public HotRolledEqualLegAngle L90x90x9 => new(0.090, 0.009, 0.011, 0.0055, 0, 0, "L90x90x9");
        public HotRolledEqualLegAngle L90x90x11 => new(0.090, 0.011, 0.011, 0.0055, 0, 0, "L90x90x11");
        public HotRolledEqualLegAngle L90x90x13 => new(0.090, 0.013, 0.011, 0.0055, 0, 0, "L90x90x13");
        public HotRolledEqualLegAngle L90x90x16 => new(0.090, 0.016, 0.011, 0.0055, 0, 0, "L90x90x16");
        /// <summary>
        /// Three-digit leg sizes keep the same scheme: 100 mm becomes 0.100 and the label becomes
        /// L100x100x8. The third value is 0.012 and the fourth is its half, 0.006.
        /// </summary>
        public HotRolledEqualLegAngle L100x100x8 => new(0.100, 0.008, 0.012, 0.006, 0, 0, "L100x100x8");
        public HotRolledEqualLegAngle L100x100x10 => new(0.100, 0.010, 0.012, 0.006, 0, 0, "L100x100x10");
        public HotRolledEqualLegAngle L100x100x12 => new(0.100, 0.012, 0.012, 0.006, 0, 0, "L100x100x12");
        public HotRolledEqualLegAngle L100x100x14 => new(0.100, 0.014, 0.012, 0.006, 0, 0, "L100x100x14");
        public HotRolledEqualLegAngle L100x100x16 => new(0.100, 0.016, 0.012, 0.006, 0, 0, "L100x100x16");
        public HotRolledEqualLegAngle L100x100x20 => new(0.100, 0.020, 0.012, 0.006, 0, 0, "L100x100x20");
        /// <summary>
        /// L110 shares the third and fourth values with L100 (0.012 and 0.006), so these values do
        /// not rise with every leg size. Copy them from the neighbouring rows rather than deriving
        /// them from the leg.
        /// </summary>
        public HotRolledEqualLegAngle L110x110x10 => new(0.110, 0.010, 0.012, 0.006, 0, 0, "L110x110x10");
        public HotRolledEqualLegAngle L110x110x12 => new(0.110, 0.012, 0.012, 0.006, 0, 0, "L110x110x12");
        public HotRolledEqualLegAngle L110x110x14 => new(0.110, 0.014, 0.012, 0.006, 0, 0, "L110x110x14");
        public HotRolledEqualLegAngle L120x120x11 => new(0.120, 0.011, 0.013, 0.0065, 0, 0, "L120x120x11");
        public HotRolledEqualLegAngle L120x120x12 => new(0.120, 0.012, 0.013, 0.0065, 0, 0, "L120x120x12");
        public HotRolledEqualLegAngle L120x120x13 => new(0.120, 0.013, 0.013, 0.0065, 0, 0, "L120x120x13");
        public HotRolledEqualLegAngle L120x120x15 => new(0.120, 0.015, 0.013, 0.0065, 0, 0, "L120x120x15");
        public HotRolledEqualLegAngle L130x130x12 => new(0.130, 0.012, 0.014, 0.007, 0, 0, "L130x130x12");
        public HotRolledEqualLegAngle L130x130x14 => new(0.130, 0.014, 0.014, 0.007, 0, 0, "L130x130x14");
        public HotRolledEqualLegAngle L130x130x16 => new(0.130, 0.016, 0.014, 0.007, 0, 0, "L130x130x16");
        public HotRolledEqualLegAngle L140x140x13 => new(0.140, 0.013, 0.015, 0.0075, 0, 0, "L140x140x13");
        public HotRolledEqualLegAngle L140x140x15 => new(0.140, 0.015, 0.015, 0.0075, 0, 0, "L140x140x15");
        public HotRolledEqualLegAngle L150x150x12 => new(0.150, 0.012, 0.016, 0.008, 0, 0, "L150x150x12");
        public HotRolledEqualLegAngle L150x150x14 => new(0.150, 0.014, 0.016, 0.008, 0, 0, "L150x150x14");
        public HotRolledEqualLegAngle L150x150x15 => new(0.150, 0.015, 0.016, 0.008, 0, 0, "L150x150x15");
        public HotRolledEqualLegAngle L150x150x16 => new(0.150, 0.016, 0.016, 0.008, 0, 0, "L150x150x16");
        public HotRolledEqualLegAngle L150x150x18 => new(0.150, 0.018, 0.016, 0.008, 0, 0, "L150x150x18");
        public HotRolledEqualLegAngle L150x150x20 => new(0.150, 0.020, 0.016, 0.008, 0, 0, "L150x150x20");
        public HotRolledEqualLegAngle L160x160x15 => new(0.160, 0.015, 0.017, 0.0085, 0, 0, "L160x160x15");
        public HotRolledEqualLegAngle L160x160x17 => new(0.160, 0.017, 0.017, 0.0085, 0, 0, "L160x160x17");
        public HotRolledEqualLegAngle L160x160x19 => new(0.160, 0.019, 0.017, 0.0085, 0, 0, "L160x160x19");
        public HotRolledEqualLegAngle L180x180x16 => new(0.180, 0.016, 0.018, 0.009, 0, 0, "L180x180x16");
        public HotRolledEqualLegAngle L180x180x18 => new(0.180, 0.018, 0.018, 0.009, 0, 0, "L180x180x18");
        public HotRolledEqualLegAngle L180x180x20 => new(0.180, 0.020, 0.018, 0.009, 0, 0, "L180x180x20");
        public HotRolledEqualLegAngle L180x180x22 => new(0.180, 0.022, 0.018, 0.009, 0, 0, "L180x180x22");
        /// <summary>
        /// L200 repeats the 0.018 and 0.009 of L180 instead of stepping up, the same pattern in
        /// which neighbouring leg sizes may share these values.
        /// </summary>
        public HotRolledEqualLegAngle L200x200x16 => new(0.200, 0.016, 0.018, 0.009, 0, 0, "L200x200x16");
        public HotRolledEqualLegAngle L200x200x18 => new(0.200, 0.018, 0.018, 0.009, 0, 0, "L200x200x18");
        public HotRolledEqualLegAngle L200x200x20 => new(0.200, 0.020, 0.018, 0.009, 0, 0, "L200x200x20");
        public HotRolledEqualLegAngle L200x200x24 => new(0.200, 0.024, 0.018, 0.009, 0, 0, "L200x200x24");
        /// <summary>
        /// L200x200x28 has both the largest leg and the thickest section, and it is the last item
        /// in All. A larger size declared after it should also go at the end of the list to keep
        /// the ordering.
        /// </summary>
        public HotRolledEqualLegAngle L200x200x28 => new(0.200, 0.028, 0.018, 0.009, 0, 0, "L200x200x28");
    }
}

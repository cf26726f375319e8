/*
 * Provides a catalogue of rectangular glued-laminated cross-sections and a rule that picks a
 * material for a rectangular section from its width and height. Each catalogue entry is a get-only
 * property, built once per instance, that holds a RectangularTimberSection exposed through
 * ITimberSection. GetRecommendedMaterial compares the section's Width against 0.09 and its Height
 * against 0.18. It returns one of four materials read from a newly created TimberMaterialServices.
 * The two parts share no state, so a caller that wants a material for a catalogue entry reads the
 * property, casts it to RectangularTimberSection and passes it in.
 */
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.Library.Services
{
    /// <summary>
    /// Holds no mutable state, and every property is fixed at construction, so one instance can be
    /// reused for all lookups. Each new instance allocates its own full set of section objects
    /// rather than sharing them. Entries are grouped by their first constructor argument, and
    /// within a group the second argument mostly rises in steps of 0.045.
    /// </summary>
    public class GluedLaminatedTimberSectionAccLimtrahandbok
    {
        /// <summary>
        /// Sorts the section into one of four quadrants: narrow or wide by Width against 0.09, and
        /// low or high by Height against 0.18. Each quadrant maps to one material property. A null
        /// argument throws NullReferenceException when Width is read, before any material is
        /// chosen. The parameter is the concrete RectangularTimberSection, so the catalogue
        /// properties, typed as ITimberSection, must be cast before they can be passed here.
        /// </summary>
        public TimberMaterial GetRecommendedMaterial(RectangularTimberSection rectangularTimberSection)
        {
            // A new TimberMaterialServices is created on every call, and the chosen material is
            // read from one of its properties. The returned object therefore comes from that
            // service rather than from state kept by this class. Whether repeated calls yield the
            // same material instance depends on how TimberMaterialServices builds those
            // properties.
            TimberMaterialServices timberMaterialServices = new TimberMaterialServices();
            // Lower bounds are inclusive, so a value exactly equal to 0.09 or 0.18 counts as wide
            // or high. Worked cases: Width 0.056 and Height 0.135 is narrow and low, giving GL28h.
            // Width 0.090 and Height 0.090 is wide and low, giving GL30h, since 0.090 and 0.09 are
            // the same double. Width 0.042 and Height 0.180 gives GL28c, and Width 0.115 and
            // Height 0.450 gives GL30c. For finite numbers the four conditions cover every case,
            // so the final null is returned only when a comparison fails both ways, as with a NaN
            // floating-point dimension.
            if (rectangularTimberSection.Width < 0.09 && rectangularTimberSection.Height < 0.18) return timberMaterialServices.GL28h;
            else if (rectangularTimberSection.Width >= 0.09 && rectangularTimberSection.Height < 0.18) return timberMaterialServices.GL30h;
            else if (rectangularTimberSection.Width < 0.09 && rectangularTimberSection.Height >= 0.18) return timberMaterialServices.GL28c;
            else if (rectangularTimberSection.Width >= 0.09 && rectangularTimberSection.Height >= 0.18) return timberMaterialServices.GL30c;
            else return null;
        }
        /// <summary>
        /// Every catalogue entry follows one pattern: the property name carries both constructor
        /// arguments multiplied by 1000, so GL42x225 is built from (0.042, 0.225). Each getter
        /// returns the same object on every read of a given instance. This first group uses 0.042
        /// as the first argument, with second arguments from 0.090 to 0.405 in steps of 0.045.
        /// Reading the first argument as Width, all of these fall below the 0.09 threshold, so the
        /// recommender picks GL28h for the 0.090 and 0.135 entries and GL28c from 0.180 upward.
        /// </summary>
        public ITimberSection GL42x90 { get; } = new RectangularTimberSection(0.042, 0.090);
        public ITimberSection GL42x135 { get; } = new RectangularTimberSection(0.042, 0.135);
        public ITimberSection GL42x180 { get; } = new RectangularTimberSection(0.042, 0.180);
        public ITimberSection GL42x225 { get; } = new RectangularTimberSection(0.042, 0.225);
        public ITimberSection GL42x270 { get; } = new RectangularTimberSection(0.042, 0.270);
        public ITimberSection GL42x315 { get; } = new RectangularTimberSection(0.042, 0.315);
        public ITimberSection GL42x360 { get; } = new RectangularTimberSection(0.042, 0.360);
        public ITimberSection GL42x405 { get; } = new RectangularTimberSection(0.042, 0.405);


        /// <summary>
        /// Second group: the first argument is 0.056, and the second arguments run from 0.090 to
        /// 0.540 in steps of 0.045, three steps beyond the 0.042 group. With 0.056 read as Width
        /// these entries are still narrow, so the recommender splits them as before: GL28h below a
        /// height of 0.180, and GL28c at 0.180 and above.
        /// </summary>
        public ITimberSection GL56x90 { get; } = new RectangularTimberSection(0.056, 0.090);
        public ITimberSection GL56x135 { get; } = new RectangularTimberSection(0.056, 0.135);
        public ITimberSection GL56x180 { get; } = new RectangularTimberSection(0.056, 0.180);
        public ITimberSection GL56x225 { get; } = new RectangularTimberSection(0.056, 0.225);
        public ITimberSection GL56x270 { get; } = new RectangularTimberSection(0.056, 0.270);
        public ITimberSection GL56x315 { get; } = new RectangularTimberSection(0.056, 0.315);
        public ITimberSection GL56x360 { get; } = new RectangularTimberSection(0.056, 0.360);
        public ITimberSection GL56x405 { get; } = new RectangularTimberSection(0.056, 0.405);
        public ITimberSection GL56x450 { get; } = new RectangularTimberSection(0.056, 0.450);
        public ITimberSection GL56x495 { get; } = new RectangularTimberSection(0.056, 0.495);
        public ITimberSection GL56x540 { get; } = new RectangularTimberSection(0.056, 0.540);


        /// <summary>
        /// The first argument is 0.066, and the second arguments run from 0.09 to 0.63 in steps of
        /// 0.045. Some literals here are written with fewer digits (0.09, 0.18, 0.27) than in
        /// neighbouring groups. In C#, 0.18 and 0.180 denote the same double, so the height test
        /// against 0.18 treats GL66x180 exactly like GL56x180, and it counts as high.
        /// </summary>
        public ITimberSection GL66x90 { get; } = new RectangularTimberSection(0.066, 0.09);
        public ITimberSection GL66x135 { get; } = new RectangularTimberSection(0.066, 0.135);
        public ITimberSection GL66x180 { get; } = new RectangularTimberSection(0.066, 0.18);
        public ITimberSection GL66x225 { get; } = new RectangularTimberSection(0.066, 0.225);
        public ITimberSection GL66x270 { get; } = new RectangularTimberSection(0.066, 0.27);
        public ITimberSection GL66x315 { get; } = new RectangularTimberSection(0.066, 0.315);
        public ITimberSection GL66x360 { get; } = new RectangularTimberSection(0.066, 0.36);
        public ITimberSection GL66x405 { get; } = new RectangularTimberSection(0.066, 0.405);
        public ITimberSection GL66x450 { get; } = new RectangularTimberSection(0.066, 0.45);
        public ITimberSection GL66x495 { get; } = new RectangularTimberSection(0.066, 0.495);
        public ITimberSection GL66x540 { get; } = new RectangularTimberSection(0.066, 0.54);
        public ITimberSection GL66x585 { get; } = new RectangularTimberSection(0.066, 0.585);
        public ITimberSection GL66x630 { get; } = new RectangularTimberSection(0.066, 0.63);


        /// <summary>
        /// The first argument is 0.078, and the second arguments run from 0.09 to 0.765 in steps of
        /// 0.045. When the first argument is read as Width, this is the largest group still below
        /// the 0.09 threshold. It is therefore the last group whose entries map to GL28h or GL28c.
        /// No blank line separates it from the 0.090 group that follows.
        /// </summary>
        public ITimberSection GL78x90 { get; } = new RectangularTimberSection(0.078, 0.09);
        public ITimberSection GL78x135 { get; } = new RectangularTimberSection(0.078, 0.135);
        public ITimberSection GL78x180 { get; } = new RectangularTimberSection(0.078, 0.180);
        public ITimberSection GL78x225 { get; } = new RectangularTimberSection(0.078, 0.225);
        public ITimberSection GL78x270 { get; } = new RectangularTimberSection(0.078, 0.270);
        public ITimberSection GL78x315 { get; } = new RectangularTimberSection(0.078, 0.315);
        public ITimberSection GL78x360 { get; } = new RectangularTimberSection(0.078, 0.360);
        public ITimberSection GL78x405 { get; } = new RectangularTimberSection(0.078, 0.405);
        public ITimberSection GL78x450 { get; } = new RectangularTimberSection(0.078, 0.450);
        public ITimberSection GL78x495 { get; } = new RectangularTimberSection(0.078, 0.495);
        public ITimberSection GL78x540 { get; } = new RectangularTimberSection(0.078, 0.540);
        public ITimberSection GL78x585 { get; } = new RectangularTimberSection(0.078, 0.585);
        public ITimberSection GL78x630 { get; } = new RectangularTimberSection(0.078, 0.630);
        public ITimberSection GL78x675 { get; } = new RectangularTimberSection(0.078, 0.675);
        public ITimberSection GL78x720 { get; } = new RectangularTimberSection(0.078, 0.720);
        public ITimberSection GL78x765 { get; } = new RectangularTimberSection(0.078, 0.765);
        /// <summary>
        /// The first argument is 0.090, and the second arguments run from 0.090 to 0.900 in steps
        /// of 0.045. This value equals the width threshold, and that comparison is &gt;=, so these
        /// are the narrowest entries that map to the GL30 materials. GL90x90 and GL90x135 give
        /// GL30h, while GL90x180 through GL90x900 give GL30c. If the threshold or the comparison
        /// changed to &gt;, this whole group would move to GL28.
        /// </summary>
        public ITimberSection GL90x90 { get; } = new RectangularTimberSection(0.090, 0.090);
        public ITimberSection GL90x135 { get; } = new RectangularTimberSection(0.090, 0.135);
        public ITimberSection GL90x180 { get; } = new RectangularTimberSection(0.090, 0.180);
        public ITimberSection GL90x225 { get; } = new RectangularTimberSection(0.090, 0.225);
        public ITimberSection GL90x270 { get; } = new RectangularTimberSection(0.090, 0.270);
        public ITimberSection GL90x315 { get; } = new RectangularTimberSection(0.090, 0.315);
        public ITimberSection GL90x360 { get; } = new RectangularTimberSection(0.090, 0.360);
        public ITimberSection GL90x405 { get; } = new RectangularTimberSection(0.090, 0.405);
        public ITimberSection GL90x450 { get; } = new RectangularTimberSection(0.090, 0.450);
        public ITimberSection GL90x495 { get; } = new RectangularTimberSection(0.090, 0.495);
        public ITimberSection GL90x540 { get; } = new RectangularTimberSection(0.090, 0.540);
        public ITimberSection GL90x585 { get; } = new RectangularTimberSection(0.090, 0.585);
        public ITimberSection GL90x630 { get; } = new RectangularTimberSection(0.090, 0.630);
        public ITimberSection GL90x675 { get; } = new RectangularTimberSection(0.090, 0.675);
        public ITimberSection GL90x720 { get; } = new RectangularTimberSection(0.090, 0.720);
        public ITimberSection GL90x765 { get; } = new RectangularTimberSection(0.090, 0.765);
        public ITimberSection GL90x810 { get; } = new RectangularTimberSection(0.090, 0.810);
        public ITimberSection GL90x855 { get; } = new RectangularTimberSection(0.090, 0.855);
        public ITimberSection GL90x900 { get; } = new RectangularTimberSection(0.090, 0.900);
        /// <summary>
        /// The first argument is 0.115. The second arguments run 0.090, 0.115, then 0.135 to 1.125
        /// in steps of 0.045, so the inserted 0.115 breaks the constant step used in the earlier
        /// groups. GL115x90, GL115x115 and GL115x135 have second arguments below 0.18 and map to
        /// GL30h. The rest map to GL30c.
        /// </summary>
        public ITimberSection GL115x90 { get; } = new RectangularTimberSection(0.115, 0.090);
        public ITimberSection GL115x115 { get; } = new RectangularTimberSection(0.115, 0.115);
        public ITimberSection GL115x135 { get; } = new RectangularTimberSection(0.115, 0.135);
        public ITimberSection GL115x180 { get; } = new RectangularTimberSection(0.115, 0.180);
        public ITimberSection GL115x225 { get; } = new RectangularTimberSection(0.115, 0.225);
        public ITimberSection GL115x270 { get; } = new RectangularTimberSection(0.115, 0.270);
        public ITimberSection GL115x315 { get; } = new RectangularTimberSection(0.115, 0.315);
        public ITimberSection GL115x360 { get; } = new RectangularTimberSection(0.115, 0.360);
        public ITimberSection GL115x405 { get; } = new RectangularTimberSection(0.115, 0.405);
        public ITimberSection GL115x450 { get; } = new RectangularTimberSection(0.115, 0.450);
        public ITimberSection GL115x495 { get; } = new RectangularTimberSection(0.115, 0.495);
        public ITimberSection GL115x540 { get; } = new RectangularTimberSection(0.115, 0.540);
        public ITimberSection GL115x585 { get; } = new RectangularTimberSection(0.115, 0.585);
        public ITimberSection GL115x630 { get; } = new RectangularTimberSection(0.115, 0.630);
        public ITimberSection GL115x675 { get; } = new RectangularTimberSection(0.115, 0.675);
        public ITimberSection GL115x720 { get; } = new RectangularTimberSection(0.115, 0.720);
        public ITimberSection GL115x765 { get; } = new RectangularTimberSection(0.115, 0.765);
        public ITimberSection GL115x810 { get; } = new RectangularTimberSection(0.115, 0.810);
        public ITimberSection GL115x855 { get; } = new RectangularTimberSection(0.115, 0.855);
        public ITimberSection GL115x900 { get; } = new RectangularTimberSection(0.115, 0.900);
        public ITimberSection GL115x945 { get; } = new RectangularTimberSection(0.115, 0.945);
        public ITimberSection GL115x990 { get; } = new RectangularTimberSection(0.115, 0.990);
        public ITimberSection GL115x1035 { get; } = new RectangularTimberSection(0.115, 1.035);
        public ITimberSection GL115x1080 { get; } = new RectangularTimberSection(0.115, 1.080);
        public ITimberSection GL115x1125 { get; } = new RectangularTimberSection(0.115, 1.125);
        /// <summary>
        /// The first argument is 0.140. The second arguments run 0.090, 0.115, 0.135, 0.140, then
        /// 0.180 to 1.350 in steps of 0.045. The square GL140x140 sits between 0.135 and 0.180, so
        /// the step is not constant here. Its second argument is still below 0.18, so it maps to
        /// GL30h along with the three entries before it. Everything from GL140x180 onward maps to
        /// GL30c.
        /// </summary>
        public ITimberSection GL140x90 { get; } = new RectangularTimberSection(0.140, 0.090);
        public ITimberSection GL140x115 { get; } = new RectangularTimberSection(0.140, 0.115);
        public ITimberSection GL140x135 { get; } = new RectangularTimberSection(0.140, 0.135);
        public ITimberSection GL140x140 { get; } = new RectangularTimberSection(0.140, 0.140);
        public ITimberSection GL140x180 { get; } = new RectangularTimberSection(0.140, 0.180);
        public ITimberSection GL140x225 { get; } = new RectangularTimberSection(0.140, 0.225);
        public ITimberSection GL140x270 { get; } = new RectangularTimberSection(0.140, 0.270);
        public ITimberSection GL140x315 { get; } = new RectangularTimberSection(0.140, 0.315);
        public ITimberSection GL140x360 { get; } = new RectangularTimberSection(0.140, 0.360);
        public ITimberSection GL140x405 { get; } = new RectangularTimberSection(0.140, 0.405);
        public ITimberSection GL140x450 { get; } = new RectangularTimberSection(0.140, 0.450);
        public ITimberSection GL140x495 { get; } = new RectangularTimberSection(0.140, 0.495);
        public ITimberSection GL140x540 { get; } = new RectangularTimberSection(0.140, 0.540);
        public ITimberSection GL140x585 { get; } = new RectangularTimberSection(0.140, 0.585);
        public ITimberSection GL140x630 { get; } = new RectangularTimberSection(0.140, 0.630);
        public ITimberSection GL140x675 { get; } = new RectangularTimberSection(0.140, 0.675);
        public ITimberSection GL140x720 { get; } = new RectangularTimberSection(0.140, 0.720);
        public ITimberSection GL140x765 { get; } = new RectangularTimberSection(0.140, 0.765);
        public ITimberSection GL140x810 { get; } = new RectangularTimberSection(0.140, 0.810);
        public ITimberSection GL140x855 { get; } = new RectangularTimberSection(0.140, 0.855);
        public ITimberSection GL140x900 { get; } = new RectangularTimberSection(0.140, 0.900);
        public ITimberSection GL140x945 { get; } = new RectangularTimberSection(0.140, 0.945);
        public ITimberSection GL140x990 { get; } = new RectangularTimberSection(0.140, 0.990);
        public ITimberSection GL140x1035 { get; } = new RectangularTimberSection(0.140, 1.035);
        public ITimberSection GL140x1080 { get; } = new RectangularTimberSection(0.140, 1.080);
        public ITimberSection GL140x1125 { get; } = new RectangularTimberSection(0.140, 1.125);
        public ITimberSection GL140x1170 { get; } = new RectangularTimberSection(0.140, 1.170);
        public ITimberSection GL140x1215 { get; } = new RectangularTimberSection(0.140, 1.215);
        public ITimberSection GL140x1260 { get; } = new RectangularTimberSection(0.140, 1.260);
        public ITimberSection GL140x1305 { get; } = new RectangularTimberSection(0.140, 1.305);
        public ITimberSection GL140x1350 { get; } = new RectangularTimberSection(0.140, 1.350);
        /// <summary>
        /// Only two entries use 0.160 as the first argument: the square GL160x160 and GL160x180.
        /// They fall on either side of the height threshold. GL160x160 gives GL30h because 0.160 is
        /// below 0.18, and GL160x180 gives GL30c because 0.180 is not below 0.18.
        /// </summary>
        public ITimberSection GL160x160 { get; } = new RectangularTimberSection(0.160, 0.160);
        public ITimberSection GL160x180 { get; } = new RectangularTimberSection(0.160, 0.180);
        /// <summary>
        /// The first argument is 0.165. The second arguments run 0.090, 0.115, 0.135, 0.165, then
        /// 0.180 to 1.620 in steps of 0.045. This matches the layout of the 0.140 group, with the
        /// square entry at 0.165 instead. The four entries below 0.18 map to GL30h, and everything
        /// from GL165x180 onward maps to GL30c.
        /// </summary>
        public ITimberSection GL165x90 { get; } = new RectangularTimberSection(0.165, 0.090);
        public ITimberSection GL165x115 { get; } = new RectangularTimberSection(0.165, 0.115);
        public ITimberSection GL165x135 { get; } = new RectangularTimberSection(0.165, 0.135);
        public ITimberSection GL165x165 { get; } = new RectangularTimberSection(0.165, 0.165);
        public ITimberSection GL165x180 { get; } = new RectangularTimberSection(0.165, 0.180);
        public ITimberSection GL165x225 { get; } = new RectangularTimberSection(0.165, 0.225);
        public ITimberSection GL165x270 { get; } = new RectangularTimberSection(0.165, 0.270);
        public ITimberSection GL165x315 { get; } = new RectangularTimberSection(0.165, 0.315);
        public ITimberSection GL165x360 { get; } = new RectangularTimberSection(0.165, 0.360);
        public ITimberSection GL165x405 { get; } = new RectangularTimberSection(0.165, 0.405);
        public ITimberSection GL165x450 { get; } = new RectangularTimberSection(0.165, 0.450);
        public ITimberSection GL165x495 { get; } = new RectangularTimberSection(0.165, 0.495);
        public ITimberSection GL165x540 { get; } = new RectangularTimberSection(0.165, 0.540);
        public ITimberSection GL165x585 { get; } = new RectangularTimberSection(0.165, 0.585);
        public ITimberSection GL165x630 { get; } = new RectangularTimberSection(0.165, 0.630);
        public ITimberSection GL165x675 { get; } = new RectangularTimberSection(0.165, 0.675);
        public ITimberSection GL165x720 { get; } = new RectangularTimberSection(0.165, 0.720);
        public ITimberSection GL165x765 { get; } = new RectangularTimberSection(0.165, 0.765);
        public ITimberSection GL165x810 { get; } = new RectangularTimberSection(0.165, 0.810);
        public ITimberSection GL165x855 { get; } = new RectangularTimberSection(0.165, 0.855);
        public ITimberSection GL165x900 { get; } = new RectangularTimberSection(0.165, 0.900);
        public ITimberSection GL165x945 { get; } = new RectangularTimberSection(0.165, 0.945);
        public ITimberSection GL165x990 { get; } = new RectangularTimberSection(0.165, 0.990);
        public ITimberSection GL165x1035 { get; } = new RectangularTimberSection(0.165, 1.035);
        public ITimberSection GL165x1080 { get; } = new RectangularTimberSection(0.165, 1.080);
        public ITimberSection GL165x1125 { get; } = new RectangularTimberSection(0.165, 1.125);
        public ITimberSection GL165x1170 { get; } = new RectangularTimberSection(0.165, 1.170);
        public ITimberSection GL165x1215 { get; } = new RectangularTimberSection(0.165, 1.215);
        public ITimberSection GL165x1260 { get; } = new RectangularTimberSection(0.165, 1.260);
        public ITimberSection GL165x1305 { get; } = new RectangularTimberSection(0.165, 1.305);
        public ITimberSection GL165x1350 { get; } = new RectangularTimberSection(0.165, 1.350);
        public ITimberSection GL165x1395 { get; } = new RectangularTimberSection(0.165, 1.395);
        public ITimberSection GL165x1440 { get; } = new RectangularTimberSection(0.165, 1.440);
        public ITimberSection GL165x1485 { get; } = new RectangularTimberSection(0.165, 1.485);
        public ITimberSection GL165x1530 { get; } = new RectangularTimberSection(0.165, 1.530);
        public ITimberSection GL165x1575 { get; } = new RectangularTimberSection(0.165, 1.575);
        public ITimberSection GL165x1620 { get; } = new RectangularTimberSection(0.165, 1.620);
        /// <summary>
        /// The first argument is 0.190. The second arguments run 0.090, 0.115, 0.135, then 0.180 to
        /// 1.620 in steps of 0.045. Unlike the 0.140 and 0.165 groups, this group has no square
        /// entry. The three entries below 0.18 map to GL30h, and the others map to GL30c.
        /// </summary>
        public ITimberSection GL190x90 { get; } = new RectangularTimberSection(0.190, 0.090);
        public ITimberSection GL190x115 { get; } = new RectangularTimberSection(0.190, 0.115);
        public ITimberSection GL190x135 { get; } = new RectangularTimberSection(0.190, 0.135);
        public ITimberSection GL190x180 { get; } = new RectangularTimberSection(0.190, 0.180);
        public ITimberSection GL190x225 { get; } = new RectangularTimberSection(0.190, 0.225);
        public ITimberSection GL190x270 { get; } = new RectangularTimberSection(0.190, 0.270);
        public ITimberSection GL190x315 { get; } = new RectangularTimberSection(0.190, 0.315);
        public ITimberSection GL190x360 { get; } = new RectangularTimberSection(0.190, 0.360);
        public ITimberSection GL190x405 { get; } = new RectangularTimberSection(0.190, 0.405);
        public ITimberSection GL190x450 { get; } = new RectangularTimberSection(0.190, 0.450);
        public ITimberSection GL190x495 { get; } = new RectangularTimberSection(0.190, 0.495);
        public ITimberSection GL190x540 { get; } = new RectangularTimberSection(0.190, 0.540);
        public ITimberSection GL190x585 { get; } = new RectangularTimberSection(0.190, 0.585);
        public ITimberSection GL190x630 { get; } = new RectangularTimberSection(0.190, 0.630);
        public ITimberSection GL190x675 { get; } = new RectangularTimberSection(0.190, 0.675);
        public ITimberSection GL190x720 { get; } = new RectangularTimberSection(0.190, 0.720);
        public ITimberSection GL190x765 { get; } = new RectangularTimberSection(0.190, 0.765);
        public ITimberSection GL190x810 { get; } = new RectangularTimberSection(0.190, 0.810);
        public ITimberSection GL190x855 { get; } = new RectangularTimberSection(0.190, 0.855);
        public ITimberSection GL190x900 { get; } = new RectangularTimberSection(0.190, 0.900);
        public ITimberSection GL190x945 { get; } = new RectangularTimberSection(0.190, 0.945);
        public ITimberSection GL190x990 { get; } = new RectangularTimberSection(0.190, 0.990);
        public ITimberSection GL190x1035 { get; } = new RectangularTimberSection(0.190, 1.035);
        public ITimberSection GL190x1080 { get; } = new RectangularTimberSection(0.190, 1.080);
        public ITimberSection GL190x1125 { get; } = new RectangularTimberSection(0.190, 1.125);
        public ITimberSection GL190x1170 { get; } = new RectangularTimberSection(0.190, 1.170);
        public ITimberSection GL190x1215 { get; } = new RectangularTimberSection(0.190, 1.215);
        public ITimberSection GL190x1260 { get; } = new RectangularTimberSection(0.190, 1.260);
        public ITimberSection GL190x1305 { get; } = new RectangularTimberSection(0.190, 1.305);
        public ITimberSection GL190x1350 { get; } = new RectangularTimberSection(0.190, 1.350);
        public ITimberSection GL190x1395 { get; } = new RectangularTimberSection(0.190, 1.395);
        public ITimberSection GL190x1440 { get; } = new RectangularTimberSection(0.190, 1.440);
        public ITimberSection GL190x1485 { get; } = new RectangularTimberSection(0.190, 1.485);
        public ITimberSection GL190x1530 { get; } = new RectangularTimberSection(0.190, 1.530);
        public ITimberSection GL190x1575 { get; } = new RectangularTimberSection(0.190, 1.575);
        public ITimberSection GL190x1620 { get; } = new RectangularTimberSection(0.190, 1.620);
        /// <summary>
        /// The first argument is 0.215, the largest in the catalogue, and the second arguments
        /// match the 0.190 group, from 0.09 to 1.620. Together with the 0.165 and 0.190 groups,
        /// this group reaches the largest second argument, 1.620. GL215x90, GL215x115 and GL215x135
        /// map to GL30h, and the rest map to GL30c.
        /// </summary>
        public ITimberSection GL215x90 { get; } = new RectangularTimberSection(0.215, 0.09);
        public ITimberSection GL215x115 { get; } = new RectangularTimberSection(0.215, 0.115);
        public ITimberSection GL215x135 { get; } = new RectangularTimberSection(0.215, 0.135);
        public ITimberSection GL215x180 { get; } = new RectangularTimberSection(0.215, 0.180);
        public ITimberSection GL215x225 { get; } = new RectangularTimberSection(0.215, 0.225);
        public ITimberSection GL215x270 { get; } = new RectangularTimberSection(0.215, 0.270);
        public ITimberSection GL215x315 { get; } = new RectangularTimberSection(0.215, 0.315);
        public ITimberSection GL215x360 { get; } = new RectangularTimberSection(0.215, 0.360);
        public ITimberSection GL215x405 { get; } = new RectangularTimberSection(0.215, 0.405);
        public ITimberSection GL215x450 { get; } = new RectangularTimberSection(0.215, 0.450);
        public ITimberSection GL215x495 { get; } = new RectangularTimberSection(0.215, 0.495);
        public ITimberSection GL215x540 { get; } = new RectangularTimberSection(0.215, 0.540);
        public ITimberSection GL215x585 { get; } = new RectangularTimberSection(0.215, 0.585);
        public ITimberSection GL215x630 { get; } = new RectangularTimberSection(0.215, 0.630);
        public ITimberSection GL215x675 { get; } = new RectangularTimberSection(0.215, 0.675);
        public ITimberSection GL215x720 { get; } = new RectangularTimberSection(0.215, 0.720);
        public ITimberSection GL215x765 { get; } = new RectangularTimberSection(0.215, 0.765);
        public ITimberSection GL215x810 { get; } = new RectangularTimberSection(0.215, 0.810);
        public ITimberSection GL215x855 { get; } = new RectangularTimberSection(0.215, 0.855);
        public ITimberSection GL215x900 { get; } = new RectangularTimberSection(0.215, 0.900);
        public ITimberSection GL215x945 { get; } = new RectangularTimberSection(0.215, 0.945);
        public ITimberSection GL215x990 { get; } = new RectangularTimberSection(0.215, 0.990);
        public ITimberSection GL215x1035 { get; } = new RectangularTimberSection(0.215, 1.035);
        public ITimberSection GL215x1080 { get; } = new RectangularTimberSection(0.215, 1.080);
        public ITimberSection GL215x1125 { get; } = new RectangularTimberSection(0.215, 1.125);
        public ITimberSection GL215x1170 { get; } = new RectangularTimberSection(0.215, 1.170);
        public ITimberSection GL215x1215 { get; } = new RectangularTimberSection(0.215, 1.215);
        public ITimberSection GL215x1260 { get; } = new RectangularTimberSection(0.215, 1.260);
        public ITimberSection GL215x1305 { get; } = new RectangularTimberSection(0.215, 1.305);
        public ITimberSection GL215x1350 { get; } = new RectangularTimberSection(0.215, 1.350);
        public ITimberSection GL215x1395 { get; } = new RectangularTimberSection(0.215, 1.395);
        public ITimberSection GL215x1440 { get; } = new RectangularTimberSection(0.215, 1.440);
        public ITimberSection GL215x1485 { get; } = new RectangularTimberSection(0.215, 1.485);
        public ITimberSection GL215x1530 { get; } = new RectangularTimberSection(0.215, 1.530);
        public ITimberSection GL215x1575 { get; } = new RectangularTimberSection(0.215, 1.575);
        public ITimberSection GL215x1620 { get; } = new RectangularTimberSection(0.215, 1.620);
    }
}

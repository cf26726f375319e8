/*
 * A read-only row describing the support conditions at one location: one string each for
 * elongation, weak and strong deflection, weak and strong rotation, warping and torsion. The
 * conditions are stored only as text, and this class neither checks nor interprets them. The seven
 * string parameters share one type, so swapping two of them still compiles and silently mislabels
 * a column.
 */
namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels
{
    public class SupportTableRowModel
    {
        public SupportTableRowModel(
            double location,
            string elongationSupport,
            string weakDeflectionSupport,
            string strongDeflectionSupport,
            string weakRotationSupport,
            string strongRotationSupport,
            string warpingSupport,
            string torsionSupport)
        {
            Location = location;
            ElongationSupport = elongationSupport;
            WeakDeflectionSupport = weakDeflectionSupport;
            StrongDeflectionSupport = strongDeflectionSupport;
            WeakRotationSupport = weakRotationSupport;
            StrongRotationSupport = strongRotationSupport;
            WarpingSupport = warpingSupport;
            TorsionSupport = torsionSupport;
        }

        internal double Location { get; }
        internal string ElongationSupport { get; }
        internal string WeakDeflectionSupport { get; }
        internal string StrongDeflectionSupport { get; }
        internal string WeakRotationSupport { get; }
        internal string StrongRotationSupport { get; }
        internal string WarpingSupport { get; }
        internal string TorsionSupport { get; }
    }
}

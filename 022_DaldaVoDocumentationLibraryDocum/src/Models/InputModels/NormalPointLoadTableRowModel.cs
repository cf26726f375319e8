/*
 * A read-only row for one normal point load of a load case: its location, the load value, and its
 * eccentricities about the strong and weak axes. The getters are internal.
 */
namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels
{
    public class NormalPointLoadTableRowModel
    {
        public NormalPointLoadTableRowModel(
            double location,
            double normalLoad,
            double strongAxisEccentricity,
            double weakAxisEccentricity,
            string loadCase)
        {
            Location = location;
            NormalLoad = normalLoad;
            StrongAxisEccentricity = strongAxisEccentricity;
            WeakAxisEccentricity = weakAxisEccentricity;
            LoadCase = loadCase;
        }

        internal double Location { get; }
        internal double NormalLoad { get; }
        internal double StrongAxisEccentricity { get; }
        internal double WeakAxisEccentricity { get; }
        internal string LoadCase { get; }
    }
}

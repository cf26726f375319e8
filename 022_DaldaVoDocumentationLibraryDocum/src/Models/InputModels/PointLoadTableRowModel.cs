/*
 * A read-only row for one point load of a load case at a given location. It has separate strong-
 * and weak-axis loads and moments. Unlike NormalPointLoadTableRowModel, it carries no normal load
 * or eccentricity.
 */
namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels
{
    public class PointLoadTableRowModel
    {
        public PointLoadTableRowModel(
            double location,
            double strongAxisLoad,
            double weakAxisLoad,
            double strongAxisMoment,
            double weakAxisMoment,
            string loadCase)
        {
            Location = location;
            StrongAxisLoad = strongAxisLoad;
            WeakAxisLoad = weakAxisLoad;
            StrongAxisMoment = strongAxisMoment;
            WeakAxisMoment = weakAxisMoment;
            LoadCase = loadCase;
        }

        internal double Location { get; }
        internal double StrongAxisLoad { get; }
        internal double WeakAxisLoad { get; }
        internal double StrongAxisMoment { get; }
        internal double WeakAxisMoment { get; }
        internal string LoadCase { get; }
    }
}

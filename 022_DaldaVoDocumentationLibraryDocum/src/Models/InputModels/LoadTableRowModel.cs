/*
 * A read-only row pairing a normal load value with the name of its load case, readable only within
 * this assembly.
 */
namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels
{
    public class LoadTableRowModel
    {
        public LoadTableRowModel(
            double normalLoad,
            string loadCase)
        {
            NormalLoad = normalLoad;
            LoadCase = loadCase;
        }

        internal double NormalLoad { get; }
        internal string LoadCase { get; }
    }
}

using BelveZa.Library.Models;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_4_2;

namespace BelveZa.Concrete.Library.Models
{
    /// <summary>
    /// Holds a design section together with the load combination it is checked under.
    /// </summary>
    public class BelveZaAndLoadCombinationModel
    {
        /// <summary>
        /// Both values are stored as given and cannot be changed afterwards.
        /// </summary>
        public BelveZaAndLoadCombinationModel(BelveZaer belveZaer, LoadCombination loadCombination)
        {
            BelveZaer = belveZaer;
            LoadCombination = loadCombination;
        }

        public BelveZaer BelveZaer { get; }
        public LoadCombination LoadCombination { get; }




    }

}

/*
 * Pairs a BelveZaer with a LoadCombination in one object whose two values are set once in the
 * constructor and only read afterwards.
 */
using BelveZa.Library.Models;

namespace BelveZa.Concrete.Library.Models
{
    public class BelveZaAndLoadCombinationModel
    {
        public BelveZaAndLoadCombinationModel(BelveZaer belveZaer, LoadCombination loadCombination)
        {
            BelveZaer = belveZaer;
            LoadCombination = loadCombination;
        }

        public BelveZaer BelveZaer { get; }
        public LoadCombination LoadCombination { get; }




    }

}

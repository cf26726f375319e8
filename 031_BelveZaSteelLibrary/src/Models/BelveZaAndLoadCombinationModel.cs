/*
 * Pairs one design run with the load combination it belongs to; both references are fixed at
 * construction.
 */
using BelveZa.Steel.Library.Models.Settings;
using BelveZa.Library.Models;

namespace BelveZa.Steel.Library.Models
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

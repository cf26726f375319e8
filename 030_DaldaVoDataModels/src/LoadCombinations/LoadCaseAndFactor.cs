/*
 * Pairs a load case name with an optional factor that stays null when it is unset.
 */
namespace DaldaVo.DataModels.LoadCombinations
{
    public class LoadCaseAndFactor
    {
        public string LoadCase { get; set; }

        public double? Factor { get; set; }
    }
}

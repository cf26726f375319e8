/*
 * Pairs a load case name with a numeric factor. Both are public and read-only.
 */
namespace DaldaVo.Documentation.Library.Documentation.Models
{
    public class LoadCaseAndFactorModel
    {
        public LoadCaseAndFactorModel(
            string loadCaseName,
            double factor)
        {
            LoadCaseName = loadCaseName;
            Factor = factor;
        }

        public string LoadCaseName { get; }
        public double Factor { get; }
    }
}

/*
 * Extends a Danish psi row with a dominating load case. Null marks the default row, which is used
 * when no row matches the dominating case asked for.
 */
using MeltaZo.Library.Enums;

namespace MeltaZo.Library.NationalAnnex.Denmark
{
    internal class TableA_1_1DKNAModel_SnowWind : TableA_1_1DKNAModel
    {
        internal TableA_1_1DKNAModel_SnowWind(
            LoadCaseType loadCaseCategory,
            double psi0,
            double psi1,
            double psi2,
            LoadCaseType? dominatingLoadCase
            )
            : base(loadCaseCategory, psi0, psi1, psi2)
        {
            DominatingLoadCase = dominatingLoadCase;
        }

        internal LoadCaseType? DominatingLoadCase { get; }
    }
}

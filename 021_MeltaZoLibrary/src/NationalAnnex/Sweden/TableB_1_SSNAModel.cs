/*
 * One row of the Swedish psi table, holding a load case category and its ψ0, ψ1 and ψ2 factors,
 * all set once in the constructor.
 */
using MeltaZo.Library.Enums;

namespace MeltaZo.Library.NationalAnnex.Sweden
{
    internal class TableB_1_SSNAModel
    {
        internal TableB_1_SSNAModel(LoadCaseType loadCaseCategory, double psi0, double psi1, double psi2)
        {
            LoadCaseCategory = loadCaseCategory;
            Psi0 = psi0;
            Psi1 = psi1;
            Psi2 = psi2;
        }

        internal LoadCaseType LoadCaseCategory { get; }
        internal double Psi0 { get; }
        internal double Psi1 { get; }
        internal double Psi2 { get; }

    }
}

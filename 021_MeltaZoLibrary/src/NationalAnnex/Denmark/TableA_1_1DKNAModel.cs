/*
 * One row of the Danish psi table: a load case category with its ψ0, ψ1 and ψ2 factors, all fixed
 * at construction.
 */
using MeltaZo.Library.Enums;

namespace MeltaZo.Library.NationalAnnex.Denmark
{
    internal class TableA_1_1DKNAModel
    {
        internal TableA_1_1DKNAModel(LoadCaseType loadCaseCategory, double psi0, double psi1, double psi2)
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

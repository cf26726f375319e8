/*
 * Eurocode variant; the Danish annex switches the concrete adapter's partial factors.
 */
namespace DaldaVo.Solver.Enums
{
    public enum DesignCode
    {
        EuroCode,
        EuroCodeWithDanishNationalAnnex,
        EuroCodeWithSwedishNationalAnnex
    }
}

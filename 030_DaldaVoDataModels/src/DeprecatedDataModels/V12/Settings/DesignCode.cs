/*
 * Design codes numbered from 1, so a default zero names no member.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Settings
{
    internal enum DesignCode
    {
        Eurocode = 1,
        EurocodeDKNA = 2,
        EurocodeSSNA = 3,
    }
}

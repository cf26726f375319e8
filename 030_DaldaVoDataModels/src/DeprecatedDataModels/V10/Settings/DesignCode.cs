/*
 * Design codes are numbered from 1, so a zero default matches no named member.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Settings
{
    internal enum DesignCode
    {
        Eurocode = 1,
        EurocodeDKNA = 2,
        EurocodeSSNA = 3,
    }
}

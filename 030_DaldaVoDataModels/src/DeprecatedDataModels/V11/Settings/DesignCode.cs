/*
 * Design codes start at 1; a zero value names no member.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Settings
{
    internal enum DesignCode
    {
        Eurocode = 1,
        EurocodeDKNA = 2,
        EurocodeSSNA = 3,
    }
}
